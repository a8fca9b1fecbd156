/*
 * Connects in the constructor, and again from AddEventListener whenever no connection is open.
 * Each connection starts a background thread that reads frames and posts each one to PPPRunner.
 * Dispatch and the close handler therefore run on the main thread, and listeners are looked up by
 * the value of their TCP_Command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// 服务器推送: 连到环境变量 CKGY_SOCKET ("host:port"), 后台线程读命令,
/// 在主线程调用监听者. 帧格式: int32 主命令, int32 子命令, int32 长度, 数据 (小端)
/// </summary>
public class SocketNetTools
{
    Dictionary<PPP.TCP_Command, List<Action<byte[]>>> dicListener = new Dictionary<PPP.TCP_Command, List<Action<byte[]>>>();
    TcpClient client;

    public SocketNetTools()
    {
        connect();
    }

    public void AddEventListener(PPP.TCP_Command cmd, Action<byte[]> act)
    {
        if (client == null)
            connect();  // 断开后再次注册时重连
        if (!dicListener.ContainsKey(cmd))
            dicListener[cmd] = new List<Action<byte[]>>();
        dicListener[cmd].Add(act);
    }

    void connect()
    {
        string strAddr = Environment.GetEnvironmentVariable("CKGY_SOCKET");
        if (string.IsNullOrEmpty(strAddr))
            return;
        try
        {
            // The string is split at its last colon, so "name:7000" gives host "name" and port
            // 7000.
            int index = strAddr.LastIndexOf(':');
            client = new TcpClient(strAddr.Substring(0, index), int.Parse(strAddr.Substring(index + 1)));
        }
        catch (Exception e)
        {
            Debug.LogWarning("SocketNetTools connect " + strAddr + " failed: " + e.Message);
            client = null;
            return;
        }
        // The local copy lets the close handler check whether client has been replaced by a newer
        // connection before clearing it.
        TcpClient tcp = client;
        PPPRunner runner = PPPRunner.Instance;   // 在主线程先建好运行器, 读线程只往它的队列里放
        Thread thread = new Thread(() => readLoop(tcp, runner));
        thread.IsBackground = true;
        thread.Start();
    }

    void readLoop(TcpClient tcp, PPPRunner runner)
    {
        try
        {
            BinaryReader reader = new BinaryReader(tcp.GetStream());
            while (true)
            {
                int main = reader.ReadInt32();
                int sub = reader.ReadInt32();
                // If the stream ends before a header int, ReadInt32 throws EndOfStreamException
                // and the loop ends; if it ends partway through the data, ReadBytes returns fewer
                // bytes.
                byte[] data = reader.ReadBytes(reader.ReadInt32());
                runner.Post(() => dispatch(main, sub, data));
            }
        }
        catch (Exception e)
        {
            runner.Post(() =>
            {
                Debug.LogWarning("SocketNetTools closed: " + e.Message);
                if (client == tcp)
                    client = null;
            });
        }
        tcp.Close();
    }

    // 主线程
    void dispatch(int main, int sub, byte[] data)
    {
        List<Action<byte[]>> list;
        if (!dicListener.TryGetValue(new PPP.TCP_Command(main, sub), out list))
            return;
        // 监听者所在的对象已销毁就去掉
        list.RemoveAll(act => act.Target is UnityEngine.Object && !(act.Target as UnityEngine.Object));
        // Iterating over a copy lets a listener register another listener for the same command
        // without breaking the loop.
        foreach (Action<byte[]> act in list.ToArray())
            act(data);
    }
}
