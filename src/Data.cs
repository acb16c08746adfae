/*
 * Holds the six saved lists that the other scripts read through the static data field. Awake fills
 * each list from the PlayerPrefs key of the same name, parsed as JSON with LitJson, or else with
 * its first-run value. OnApplicationQuit writes all six back as JSON and saves.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved game that every script reads. Each list is loaded from PlayerPrefs as JSON in Awake, or
/// takes its first-run values, and is written back when the game quits.
/// </summary>
public class Data : MonoBehaviour
{
    public static Data data;

    public List<Data基础信息> list基础信息 = new List<Data基础信息>();
    public List<Data属性> list属性 = new List<Data属性>();
    public List<Data技能> list技能 = new List<Data技能>();
    public List<Data装备> list装备 = new List<Data装备>();
    public List<Data资质> list资质 = new List<Data资质>();
    public List<Data挑战> list挑战 = new List<Data挑战>();

    void Awake()
    {
        if (data == null)
        {
            data = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        list基础信息 = 读取("list基础信息", new List<Data基础信息> { new Data基础信息("待取名", 0, 0, 0) });
        list属性 = 读取("list属性", new List<Data属性> { new Data属性(0, 1, 10, 2, 1, 39) });
        list技能 = 读取("list技能", new List<Data技能> { new Data技能(0, 0, 0) });
        //装备:攻击0-1,生命2-3,防御4-5,1级白装
        list装备 = 读取("list装备", new List<Data装备> { new Data装备(1, 0, 2), new Data装备(1, 0, 2), new Data装备(1, 0, 10), new Data装备(1, 0, 10), new Data装备(1, 0, 1), new Data装备(1, 0, 1) });
        list资质 = 读取("list资质", new List<Data资质> { new Data资质(0, 0, 0) });

        // The challenge defaults are built in code: ten challengers in this order, each with the
        // title 降服 plus its name and the flag false. The first entry is therefore 呆狗瞪目 with the
        // title 降服呆狗瞪目.
        List<Data挑战> 挑战 = new List<Data挑战>();
        foreach (string 挑战者 in new string[] { "呆狗瞪目", "伏魔罗汉", "八臂哪吒", "二郎神君", "太上老君", "东皇太一", "斗战圣佛", "通天教主", "元始天尊", "如来佛祖" })
        {
            挑战.Add(new Data挑战(挑战者, "降服" + 挑战者, false));
        }
        list挑战 = 读取("list挑战", 挑战);
    }

    /// <summary>
    /// A stored key wins over 初始值 whatever list it holds. The defaults are used only when the key
    /// is absent.
    /// </summary>
    List<T> 读取<T>(string key, List<T> 初始值)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return JsonMapper.ToObject<List<T>>(PlayerPrefs.GetString(key));
        }
        return 初始值;
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetString("list基础信息", JsonMapper.ToJson(list基础信息));
        PlayerPrefs.SetString("list属性", JsonMapper.ToJson(list属性));
        PlayerPrefs.SetString("list技能", JsonMapper.ToJson(list技能));
        PlayerPrefs.SetString("list装备", JsonMapper.ToJson(list装备));
        PlayerPrefs.SetString("list资质", JsonMapper.ToJson(list资质));
        PlayerPrefs.SetString("list挑战", JsonMapper.ToJson(list挑战));
        PlayerPrefs.Save();
    }
}
