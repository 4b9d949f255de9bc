using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TFS_Admin_Tools_Front.Tests
{
    /// <summary>
    /// The stand-ins of stubs/ for all tests: a copy of the sample data in TFS_DATA, stubs/ first on
    /// the PATH for witadmin, and the TFS server on a free loopback port.
    /// </summary>
    public class StandIns : IDisposable
    {
        public string Data { get; }
        public string ServerUrl { get; }
        /// <summary>
        /// Nothing listens on this port once FreePort releases it, so connections to this URL are
        /// refused.
        /// </summary>
        public string DeadUrl { get; } = "http://localhost:" + FreePort() + "/tfs";
        private readonly Process server;

        public StandIns()
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary folder; if no ancestor holds stubs/tfs_server.py,
            // GetDirectoryName reaches null and Path.Combine throws.
            while (!File.Exists(Path.Combine(stubs, "stubs", "tfs_server.py")))
            {
                stubs = Path.GetDirectoryName(stubs);
            }
            stubs = Path.Combine(stubs, "stubs");
            // The tests upload into this data, so they get a fresh copy that Dispose deletes,
            // leaving the sample untouched.
            Data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            CopyFolder(Path.Combine(stubs, "tfs-data"), Data);
            Environment.SetEnvironmentVariable("TFS_DATA", Data);
            // Lets Log() show only entries written after this fixture started.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logges.txt"));
            // Set before any process starts so the server and every witadmin call inherit it.
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));

            // The port is released before python binds it, so another process could take it in
            // between.
            int port = FreePort();
            ServerUrl = "http://localhost:" + port + "/tfs";
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(stubs, "tfs_server.py") + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            // Keeps reading the redirected stderr so the server never blocks on a full pipe.
            server.BeginErrorReadLine();
            // Gives the server about 10 s (100 tries, 100 ms apart) to accept; after that the
            // SocketException escapes and the fixture fails.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        break;
                    }
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// The program's log, which the Logger writes in the program's folder.
        /// </summary>
        public static string Log()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logges.txt"));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }

        public void Dispose()
        {
            // The server has to exit before its data folder can be deleted.
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Data, true);
        }
    }

    /// <summary>
    /// xunit creates one StandIns for the whole collection, and tests in the collection run one at
    /// a time, so they never touch the shared data or log at once.
    /// </summary>
    [CollectionDefinition("StandIns")]
    public class StandInsCollection : ICollectionFixture<StandIns>
    {
    }
}
