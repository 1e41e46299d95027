using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace ElviLin.Tests
{
    /// <summary>starts a program under Mono on 127.0.0.1 and stops it by its process id</summary>
    public class ServerProcess : IDisposable
    {
        readonly Process process;

        public ServerProcess(string strFileName, string strArguments, int port)
        {
            ProcessStartInfo psi = new ProcessStartInfo(strFileName, strArguments);
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(psi);
            // Up to 200 tries 100 ms apart, about 20 seconds; the first connection that succeeds
            // is closed at once and the constructor returns.
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) { return; }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // Kill the child before throwing, since a failed constructor leaves no object to
            // dispose.
            Dispose();
            throw new InvalidOperationException(strFileName + " did not listen on " + port);
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
        }
    }

    /// <summary>the SQL Server stand-in on a fresh database, at the port of the tests' config</summary>
    public class StandInServer : IDisposable
    {
        readonly TestEnv env = new TestEnv();
        readonly ServerProcess server;

        public StandInServer()
        {
            string strBin = Path.GetDirectoryName(typeof(StandInServer).Assembly.Location);
            server = new ServerProcess("mono", "\"" + Path.Combine(strBin, "SqlServerStandIn.exe") + "\" 51433 \""
                + env.File("ElviLin.db") + "\" \"" + Path.Combine(strBin, "ElviLin.sql") + "\"", 51433);
        }

        public void Dispose()
        {
            // The server stops before the folder holding its database file is deleted.
            server.Dispose();
            env.Dispose();
        }
    }

    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<StandInServer> { }
}
