// Stand-in for the game's leaderboard server, which can't be had here: a console program on 127.0.0.1
// (port given as its argument, default SocketManager's 8888). For each line 名字|战斗力 it keeps that
// player's latest score and answers one line: a JSON array of the players, highest first, at most 50.
// A line it can't read is answered with the list as it is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class LeaderboardServer
{
    static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

    public static void Main(string[] args)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8888);
        listener.Start();
        Console.WriteLine("leaderboard server on " + listener.LocalEndpoint);
        Serve(listener);
    }

    /// <summary>Answers each client that the listener accepts on a thread of its own, until the listener stops.</summary>
    public static void Serve(TcpListener listener)
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Talk(client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
        }
    }

    static void Talk(TcpClient client)
    {
        using (client)
        {
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    writer.WriteLine(Answer(line));
                }
            }
            catch (IOException)
            {
            }
        }
    }

    static string Answer(string line)
    {
        string[] parts = line.Split('|');
        lock (scores)
        {
            if (parts.Length == 2 && parts[0].Length > 0 && int.TryParse(parts[1], out int score))
            {
                scores[parts[0]] = score;
            }
            return JsonSerializer.Serialize(scores.OrderByDescending(s => s.Value).Take(50).Select(s => new Dictionary<string, object> { ["名字"] = s.Key, ["分数"] = s.Value, ["是否有过记录"] = true }));
        }
    }
}
