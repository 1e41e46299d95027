using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace ElviLin.Tests
{
    /// <summary>
    /// Test harness: a temporary folder, paths to it relative to the program (as FileSys expects),
    /// and the test's own config. Loading System.Web installs Mono's web configuration system, which
    /// in xunit's secondary AppDomain cannot find the test config; the client one is put back.
    /// </summary>
    public sealed class TestEnv : IDisposable
    {
        static readonly object lockObj = new object();
        static bool bConfigReady;

        public readonly string Dir;

        public TestEnv()
        {
            lock (lockObj)
            {
                if (!bConfigReady)
                {
                    // the client system reads the test config; loading HttpRuntime then installs
                    // the web system, and the client one is put back
                    FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                    ConfigurationManager.AppSettings.Get("belreraAppName");
                    object clientSystem = field.GetValue(null);
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
                    field.SetValue(null, clientSystem);
                    bConfigReady = true;
                }
            }
            Dir = Path.Combine(Path.GetTempPath(), "elvilin_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
        }

        /// <summary>points a connection string of the config at another database</summary>
        public static void SetConnection(string strName, string strConnString)
        {
            FieldInfo readOnly = typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            ConnectionStringSettingsCollection settings = ConfigurationManager.ConnectionStrings;
            readOnly.SetValue(settings, false);
            settings.Remove(strName);
            settings.Add(new ConnectionStringSettings(strName, strConnString));
        }

        public string File(string name)
        {
            return Path.Combine(Dir, name);
        }

        /// <summary>the path of a file in the folder, relative to the program</summary>
        public string Rel(string name)
        {
            Uri from = new Uri(System.Windows.Forms.Application.StartupPath.TrimEnd('/') + "/");
            return Uri.UnescapeDataString(from.MakeRelativeUri(new Uri(File(name))).ToString());
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
