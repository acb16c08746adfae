/*
 * Keeps one TCP connection to the leaderboard server, opened at Start and reopened on the next
 * send after it drops. Each message is written as one line through a writer that flushes at once.
 * A background thread reads reply lines and keeps the latest in 所有玩家数据, which the main thread
 * reads; that cross-thread use is why the field is volatile.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Talks to the leaderboard server: each message goes as one UTF-8 line, and a background thread keeps
/// the latest reply line in 所有玩家数据.
/// </summary>
public class SocketManager : MonoBehaviour
{
    public static SocketManager 单例;

    public string ip = "127.0.0.1";
    public int port = 8888;

    public volatile string 所有玩家数据;

    private TcpClient client;
    private StreamWriter writer;

    void Awake()
    {
        if (单例 == null)
        {
            单例 = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        连接服务器();
    }

    void 连接服务器()
    {
        try
        {
            client = new TcpClient(ip, port);
            // The encoding writes no byte-order mark, so the server's first line starts with the
            // message itself.
            writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            new Thread(() => 接收消息(reader)) { IsBackground = true }.Start();
        }
        catch (SocketException e)
        {
            client = null;
            Debug.Log("SocketManager_连接服务器失败:" + e.Message);
        }
    }

    void 接收消息(StreamReader reader)
    {
        try
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Each line overwrites the one before, so only the newest reply is kept.
                所有玩家数据 = line;
            }
        }
        catch (IOException)
        {
        }
        // End of stream or a read error clears client, so the next send reconnects.
        client = null;
    }

    public void 向服务器发送消息(string 消息)
    {
        // The field is cleared before sending, so until this message's reply arrives readers see
        // an empty string rather than an older reply.
        所有玩家数据 = "";
        if (client == null)
        {
            连接服务器();
        }
        if (client != null)
        {
            try
            {
                writer.WriteLine(消息);
            }
            catch (IOException e)
            {
                client = null;
                Debug.Log("SocketManager_发送失败:" + e.Message);
            }
        }
    }

    void OnApplicationQuit()
    {
        if (client != null)
        {
            client.Close();
        }
    }
}
