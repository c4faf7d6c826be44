using System;
using System.IO;
using System.Linq;
using System.Reflection;
using dmsgw.Config;
using dmsgw.Utils;
using dmsgwlog;

namespace dmsgw.Tests
{
    /// <summary>
    /// Points PathConfig at a temporary program folder holding a copy of the shipped Settings
    /// (its ExecFolder comes from Application.StartupPath, the SDK's folder under the test host).
    /// </summary>
    internal static class TestEnv
    {
        private static readonly object Lock = new object();
        private static string _Root;

        /// <summary>the program's output folder (Settings, pdfsplitter)</summary>
        public static string OutputFolder => Path.GetDirectoryName(new Uri(typeof(PathConfig).Assembly.CodeBase).LocalPath);

        public static string Root
        {
            get
            {
                lock (Lock)
                {
                    if (_Root == null)
                    {
                        _Root = Path.Combine(Path.GetTempPath(), "dmsgw-tests-" + Guid.NewGuid().ToString("N"));
                        FileUtil.CopyFolderFile(Path.Combine(OutputFolder, "Settings"), Path.Combine(_Root, "Settings"), true);
                        typeof(PathConfig).GetField("ExecFolder", BindingFlags.NonPublic | BindingFlags.Instance)
                            .SetValue(PathConfig.CreateInstance(), _Root);
                        LogUtil.InitLogger(PathConfig.CreateInstance().LogConfigFile, PathConfig.CreateInstance().LogFolder);
                    }
                    return _Root;
                }
            }
        }

        /// <summary>the PDF splitter program beside the program, as PathConfig looks for it</summary>
        public static void Splitter()
        {
            string folder = Path.Combine(Root, "pdfsplitter");
            if (Directory.Exists(folder)) return;
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(OutputFolder).Where(f => f.EndsWith(".dll") || Path.GetFileName(f).StartsWith("pdfsplitter.exe")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        }
    }
}
