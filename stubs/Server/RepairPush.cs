// Stand-in for the maker's backend push channel: TCP on 127.0.0.1, frames of int32 main, int32 sub, int32 length, payload (little-endian).
using System.Net;
using System.Net.Sockets;

public class RepairPush
{
    readonly TcpListener listener;
    readonly List<TcpClient> clients = new List<TcpClient>();

    public RepairPush(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public void Start()
    {
        listener.Start();
        Task.Run(async () =>
        {
            try
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    lock (clients)
                        clients.Add(client);
                }
            }
            catch (Exception)
            {   // listener stopped
            }
        });
    }

    public void Stop()
    {
        listener.Stop();
        lock (clients)
        {
            clients.ForEach(c => c.Close());
            clients.Clear();
        }
    }

    /// <summary>Sends one command to every connected client; clients that fail are dropped.</summary>
    public void Send(int main, int sub, byte[] payload)
    {
        MemoryStream frame = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(frame);
        writer.Write(main);
        writer.Write(sub);
        writer.Write(payload.Length);
        writer.Write(payload);
        byte[] bytes = frame.ToArray();
        lock (clients)
        {
            clients.RemoveAll(c =>
            {
                try
                {
                    c.GetStream().Write(bytes, 0, bytes.Length);
                    return false;
                }
                catch (Exception)
                {
                    c.Close();
                    return true;
                }
            });
        }
    }
}
