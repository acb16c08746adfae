/*
 * Keeps one shared set of game sound sources under a static instance and drives all of their
 * volumes from one slider. Start wires the slider listener and then loads the saved volume,
 * defaulting to 0.1. Each later slider move sets every source and saves the value under the same
 * key.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject.
    /// </summary>
    public static AudioManager am;

    public AudioSource audio背景音乐;
    public AudioSource audio常规按键音;
    public AudioSource audio升级;
    public AudioSource audio打造;
    public AudioSource audio哈哈;
    public AudioSource audio噢噢;
    public Slider audioSlider;

    void Awake()
    {
        if (am == null)
        {
            am = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        // The listener is added before 初始化音量 sets the slider, so a loaded value that differs from
        // the slider's current one also runs OnSlider音乐 and saves it again.
        audioSlider.onValueChanged.AddListener(OnSlider音乐);
        初始化音量();
    }

    void 初始化音量()
    {
        float current = 0.1f;
        if (PlayerPrefs.HasKey("音量"))
        {
            current = PlayerPrefs.GetFloat("音量");
        }

        audioSlider.value = current;

        //跳过滑动条的步骤直接更新-这里更新了滑动条0.1，触发了音量改变的委托，根据委托内容继续更新audio
        audio背景音乐.volume = audioSlider.value;
        audio常规按键音.volume = audioSlider.value;
        audio升级.volume = audioSlider.value;
        audio打造.volume = audioSlider.value;
        audio哈哈.volume = audioSlider.value;
        audio噢噢.volume = audioSlider.value;



    }


    //音频->播放按键音
    public void 常规按键音()
    {
        audio常规按键音.Play();
    }



    void OnSlider音乐(float value)
    {
        audio背景音乐.volume = value;
        audio常规按键音.volume = value;
        audio升级.volume = value;
        audio打造.volume = value;
        audio哈哈.volume = value;
        audio噢噢.volume = value;

        PlayerPrefs.SetFloat("音量", value);
        PlayerPrefs.Save();
    }
}
