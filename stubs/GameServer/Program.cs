// The stand-in for the game's server (not the real server). Usage:
//   GameServer [--host <address>] [--port <n>] [--data <folder>]
// It listens on host:port (default 127.0.0.1:29000) and takes log uploads over HTTP on port + 1. The
// data folder (default: the "data" folder found by walking up from the program) holds config/ and
// receives log/uploads/. It runs until Ctrl+C or until it is killed.
using System;
using System.IO;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        string host = "127.0.0.1";
        int port = 29000;
        string data = null;
        for (int i = 0; i < args.Length; i += 2)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            bool ok = value != null;
            if (ok && args[i] == "--host")
            {
                host = value;
            }
            else if (ok && args[i] == "--port")
            {
                // The log uploads take port + 1, so the port stays below 65535.
                ok = int.TryParse(value, out port) && port >= 0 && port < 65535;
            }
            else if (ok && args[i] == "--data")
            {
                data = value;
            }
            else
            {
                ok = false;
            }
            if (!ok)
            {
                Console.Error.WriteLine("usage: GameServer [--host <address>] [--port <n>] [--data <folder>]");
                return 2;
            }
        }
        if (data == null)
        {
            data = FindDataFolder();
            if (data == null)
            {
                Console.Error.WriteLine("GameServer: no data folder with config/ above {0}; give one with --data", AppContext.BaseDirectory);
                return 1;
            }
        }
        else if (!Directory.Exists(Path.Combine(data, "config")))
        {
            Console.Error.WriteLine("GameServer: {0} has no config/ folder", Path.GetFullPath(data));
            return 1;
        }

        ManualResetEvent done = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            done.Set();
        };
        GameServer server = new GameServer(data);
        server.Start(host, port);
        Console.WriteLine("GameServer (stand-in) listening on {0}:{1}, log uploads on http://{0}:{2}/, data {3}", host, server.Port, server.Port + 1, Path.GetFullPath(data));
        done.WaitOne();
        server.Stop();
        return 0;
    }

    // The first folder named data, holding config/, in the program's folder or above it.
    static string FindDataFolder()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string candidate = Path.Combine(dir.FullName, "data");
            if (Directory.Exists(Path.Combine(candidate, "config")))
            {
                return candidate;
            }
        }
        return null;
    }
}
