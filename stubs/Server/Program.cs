// Stand-in for the maker's backend: start command, e.g. dotnet run --project stubs/Server -- --port 5080 --socket-port 5081
public static class ServerProgram
{
    public static void Main(string[] args)
    {
        int port = 5080, socketPort = 5081;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port")
                port = int.Parse(args[i + 1]);
            else if (args[i] == "--socket-port")
                socketPort = int.Parse(args[i + 1]);
        }
        ServerApp.Start(port, socketPort).WaitForShutdown();
    }
}
