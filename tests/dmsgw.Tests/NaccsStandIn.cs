/*
 * Starts one NaccsServer.Server on a free loopback port the first time Server is read, and points
 * the first configured connection at that port. On every read it writes the server's terminal,
 * access key and account into the user settings. Test parallelization is disabled for the
 * assembly, so the lazy start and these shared config instances are not touched concurrently.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using dmsgw.Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dmsgw.Tests
{
    /// <summary>
    /// The NACCS stand-in started once on a loopback port, with the program's settings pointed at
    /// it and its account.
    /// </summary>
    internal static class NaccsStandIn
    {
        public const string User = "USER0001";
        public const string Password = "PASS01";
        private static NaccsServer.Server _Server;

        /// <summary>
        /// Binding port 0 makes the OS choose an unused port, and the listener is stopped at once
        /// to leave that port free. Callers can also use it to get a port nobody listens on.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static NaccsServer.Server Server
        {
            get
            {
                if (_Server == null)
                {
                    string root = TestEnv.Root;
                    _Server = new NaccsServer.Server { UserID = User, Password = Password, TermName = "TERM01", Accesskey = "ACCESSKEY0000001", Inbox = Path.Combine(root, "inbox") };
                    int port = FreePort();
                    _Server.Start(port);
                    ApplicationConfig.CreateInstance().Connections[0].ServerPort = port;
                }
                var user = UserConfig.CreateInstance();
                user.NaccsInfo.ConectName = "MAIN";
                user.NaccsInfo.TermName = _Server.TermName;
                user.NaccsInfo.Accesskey = _Server.Accesskey;
                user.UserID = User;
                user.Password = Password;
                return _Server;
            }
        }
    }
}
