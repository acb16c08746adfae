using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows up to 50 leaderboard rows from the JSON array in SocketManager.单例.所有玩家数据 and marks the
/// player's own row.
/// </summary>
public class 排行榜Panel : MonoBehaviour
{
    private bool is数据接收成功;
    private List<GameObject> list排行榜Item = new List<GameObject>();
    private List<Data排行榜> list排行榜 = new List<Data排行榜>();
    private int 当前位置 = -1;

    public GameObject item排行榜;
    public Transform layout排行榜;
    public Text text名字;

    private void Start()
    {
        // Creates a fixed pool of 50 hidden rows; a reply with more than 50 entries shows its first 50.
        for (int i = 0; i < 50; i++)
        {
            GameObject go = Instantiate(item排行榜, layout排行榜);
            go.SetActive(false);
            list排行榜Item.Add(go);
        }
    }

    private void Update()
    {
        // Parses only once per reply. The flag stays set until 刷新数据 clears it, so the same string
        // is not added to the list every frame.
        if (SocketManager.单例.所有玩家数据 != null && SocketManager.单例.所有玩家数据.Length > 0 && is数据接收成功 == false)
        {
            is数据接收成功 = true;

            JsonData jsondata = JsonMapper.ToObject(SocketManager.单例.所有玩家数据);
            //存储信息
            for (int i = 0; i < jsondata.Count; i++)
            {
                // Each element is re-serialised before typed mapping; the reader turns escaped
                // characters such as Chinese names back into plain text.
                Data排行榜 data = JsonMapper.ToObject<Data排行榜>(jsondata[i].ToJson());
                list排行榜.Add(data);
            }

            for (int i = 0; i < list排行榜.Count && i < list排行榜Item.Count; i++)
            {
                list排行榜Item[i].SetActive(true);
                list排行榜Item[i].transform.Find("名次").GetComponent<Text>().text = (i + 1) + "";
                list排行榜Item[i].transform.Find("名字").GetComponent<Text>().text = list排行榜[i].名字;
                list排行榜Item[i].transform.Find("分数").GetComponent<Text>().text = list排行榜[i].分数 + "";

                //找到自己当前的位置
                if (list排行榜[i].名字 == text名字.text)
                {
                    //之前变色的恢复
                    if (当前位置 != -1)
                    {
                        list排行榜Item[当前位置].transform.Find("名字").GetComponent<Text>().color = Color.black;
                    }

                    //当前变色
                    list排行榜Item[i].transform.Find("名字").GetComponent<Text>().color = Color.red;
                    当前位置 = i;
                }

                //绿色
                if (i <= 2)
                {
                    list排行榜Item[i].transform.Find("名字").GetComponent<Text>().color = Color.green;
                    list排行榜Item[i].transform.Find("分数").GetComponent<Text>().color = Color.green;
                }
            }
        }
    }

    /// <summary>
    /// Allows the next Update to re-read the data, and hides the rows of the previous reply.
    /// </summary>
    public void 刷新数据()
    {
        is数据接收成功 = false;
        list排行榜.Clear();
        foreach (GameObject go in list排行榜Item)
        {
            go.SetActive(false);
        }
    }
}
