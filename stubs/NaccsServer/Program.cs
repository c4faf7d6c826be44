// Stand-in for the NACCS server (see Server.cs): the console program that starts it.
// mono NaccsServer.exe --port 18080 --user USER0001 --password PASS01 --terminal TERM01 --accesskey KEY --inbox DIR
using System;
using System.Threading;

namespace NaccsServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var server = new Server() { UserID = "", Password = "", TermName = "", Accesskey = "", Inbox = "inbox" };
            int port = 18080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--user": server.UserID = args[i + 1]; break;
                    case "--password": server.Password = args[i + 1]; break;
                    case "--terminal": server.TermName = args[i + 1]; break;
                    case "--accesskey": server.Accesskey = args[i + 1]; break;
                    case "--inbox": server.Inbox = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option {0}", args[i]); return 2;
                }
            }
            server.Start(port);
            Console.WriteLine("NACCS stand-in on http://127.0.0.1:{0}/ (user {1}, terminal {2}, inbox {3})", port, server.UserID, server.TermName, server.Inbox);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
