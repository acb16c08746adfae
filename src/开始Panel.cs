/*
 * Asks for a name on first use and otherwise shows the saved one read-only. An Update check shows
 * the start button only while the input has text. Clicking stores the name in
 * Data.data.list基础信息[0], sets text名字 to the name plus "大魔王", hides the panel and calls
 * GameManager.gm.初始化动态称号.
 */
using UnityEngine;
using UnityEngine.UI;

public class 开始Panel : MonoBehaviour
{
    public InputField input名字;
    public Button button开始修仙;
    public Text text开始修仙;
    public Text text名字;

    void Start()
    {
        button开始修仙.onClick.AddListener(OnButton开始修仙);

        // "待取名" marks an unset name; any other stored name locks the field and relabels the
        // button.
        if (Data.data.list基础信息[0].Name != "待取名")
        {
            input名字.interactable = false;
            input名字.text = Data.data.list基础信息[0].Name;
            text开始修仙.text = "继续修仙";
        }
    }

    private void Update()
    {
        if (input名字.text.Length > 0)
        {
            button开始修仙.gameObject.SetActive(true);
        }
        else
        {
            button开始修仙.gameObject.SetActive(false);
        }
    }

    private void OnButton开始修仙()
    {
        Data.data.list基础信息[0].Name = input名字.text;
        text名字.text = Data.data.list基础信息[0].Name + "大魔王";
        this.gameObject.SetActive(false);

        //初始化高成就称号
        GameManager.gm.初始化动态称号();
        //音效
        AudioManager.am.audio常规按键音.Play();
    }
}
