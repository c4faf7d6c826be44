/*
 * Exercises the user and application settings. It saves and reloads the window position, the last
 * upload time and an encrypted proxy password. It writes XML and zip files given only a bare file
 * name, and turns a status XML into the status page through the configured XSLT. It also covers
 * the upload time window and the choice of connection and allowed extensions. The tests that
 * change shared config instances put the old values back in finally blocks, because CreateInstance
 * is expected to hand out the same objects again.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml.Xsl;
using dmsgw.Config;
using dmsgw.Resource;
using dmsgw.Utils;
using Xunit;

namespace dmsgw.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void WindowPositionAndLastUploadTimeAreSavedAndLoaded()
        {
            Assert.NotNull(TestEnv.Root);
            var config = UserConfig.CreateInstance();
            config.FormLocationConvert = new Point(120, 45);
            config.LastUploadTime = "2026/12/13 10:00:00";
            UserConfig.Save();

            // The file is read back with XmlUtil and not through the shared instance, so the
            // asserts check what was written to disk.
            var loaded = XmlUtil.LoadFromFile<UserConfig>(PathConfig.CreateInstance().UserConfigFile);
            Assert.Equal(new Point(120, 45), loaded.FormLocationConvert);
            Assert.Equal("2026/12/13 10:00:00", loaded.LastUploadTime);
        }

        [Fact]
        public void TheProxyPasswordIsSavedEncryptedAndReadBack()
        {
            Assert.NotNull(TestEnv.Root);
            var proxy = UserConfig.CreateInstance().NaccsInfo.Http.Proxy;
            try
            {
                proxy.ProxyPassword = "Secret99";
                UserConfig.Save();
                string file = PathConfig.CreateInstance().UserConfigFile;
                // The password must not appear as Base64 of its UTF-16 bytes. That shows the
                // stored form is more than a plain encoding.
                Assert.DoesNotContain(Convert.ToBase64String(Encoding.Unicode.GetBytes("Secret99")), File.ReadAllText(file));
                // Loading the file and reading ProxyPassword must give the plain text back.
                Assert.Equal("Secret99", XmlUtil.LoadFromFile<UserConfig>(file).NaccsInfo.Http.Proxy.ProxyPassword);
                // a settings file saved before the password was encrypted
                Assert.Equal("Old1", new UserProxy { EncryptPassword = Encoding.Unicode.GetBytes("Old1") }.ProxyPassword);
            }
            finally { proxy.ProxyPassword = string.Empty; }
        }

        [Fact]
        public void ABareFileNameIsWrittenInTheCurrentFolder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(TestEnv.Root, "bare")).FullName;
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            // Environment.CurrentDirectory is process-wide, so it is put back in the finally block
            // even if a save throws.
            string current = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                XmlUtil.SaveAsFile("bare.xml", new StatusInfo { Status = "正常運転中" });
                // The zip's base folder is the same folder, so the single entry is expected to be
                // named just "a.txt".
                ZipUtil.Create("bare.zip", folder, Path.Combine(folder, "a.txt"));
            }
            finally { Environment.CurrentDirectory = current; }
            // The files are checked by full path after the directory has been restored. This
            // proves the bare names were resolved against the folder that was current during the
            // save.
            Assert.Equal("正常運転中", XmlUtil.LoadFromFile<StatusInfo>(Path.Combine(folder, "bare.xml")).Status);
            using (var zip = ZipFile.OpenRead(Path.Combine(folder, "bare.zip")))
                Assert.Equal("a.txt", Assert.Single(zip.Entries).FullName);
        }

        [Fact]
        public void StatusInfoBecomesTheStatusPage()
        {
            string xml = Path.Combine(TestEnv.Root, "statusInfo.xml");
            StatusInfo.Save(xml, new StatusInfo { ConnectName = "NACCS 本番環境", TimeZone = "常時", Status = "正常運転中", UploadLastTime = "2026/12/13 10:00:00", UploadWaitCount = "3" });
            var transform = new XslCompiledTransform();
            transform.Load(PathConfig.CreateInstance().StatusStyleFile);
            var html = new StringWriter();
            transform.Transform(xml, null, html);
            // The wait count is expected inside its own table cell. The other values only need to
            // appear somewhere in the page.
            foreach (string value in new[] { "NACCS 本番環境", "常時", "正常運転中", "2026/12/13 10:00:00", "<td>3</td>" })
                Assert.Contains(value, html.ToString());
        }

        [Fact]
        public void UploadTimeWindowRules()
        {
            var action = UserConfig.CreateInstance().ActionInfo;
            DateTime now = DateTime.Now;
            try
            {
                // The time window only counts while Timezone is true, and the finally block turns
                // it off again.
                action.Timezone = true;
                // a window across midnight that holds now, and one that leaves it out
                action.Timestart = now.AddHours(-1).ToString("H:mm");
                // Say it is 10:30: the start is 9:30 and the end 8:30. A start later than the end
                // is expected to span midnight, so 10:30 falls inside. "H:mm" writes hours without
                // a leading zero.
                action.Timeend = now.AddHours(-2).ToString("H:mm");
                Assert.True(UserConfig.CreateInstance().IsUploadTime);
                action.Timestart = now.AddHours(1).ToString("H:mm");
                // At 10:30 this gives 11:30 to 9:30 across midnight, which leaves 10:30 out.
                action.Timeend = now.AddHours(-1).ToString("H:mm");
                Assert.False(UserConfig.CreateInstance().IsUploadTime);
                // "24:00" as the end must be accepted as the end of the day, so the whole day
                // counts.
                action.Timestart = "0:00";
                action.Timeend = "24:00";
                Assert.True(UserConfig.CreateInstance().IsUploadTime);
            }
            finally { action.Timezone = false; }
        }

        [Fact]
        public void ConnectionFallbacksAndExtensions()
        {
            // A new ApplicationConfig has no connections, so a lookup by name finds none and gives
            // null.
            var config = new ApplicationConfig();
            Assert.Null(config.SelectConnection("MAIN"));
            config.Connections.Add(new ApplicationServer { name = "TEST", display = "検証" });
            config.Connections.Add(new ApplicationServer { name = "MAIN", display = "本番" });
            // An empty name is expected to pick MAIN, even though TEST was added first.
            Assert.Equal("MAIN", config.SelectConnection(string.Empty).name);
            // An unknown name is expected to give TEST, the first entry added.
            Assert.Equal("TEST", config.SelectConnection("OTHER").name);
            // This lookup matches the display text, not the name.
            Assert.Equal("MAIN", config.SelectConnectionByName("本番").name);
            // A fresh config is expected to allow .PDF, matched without regard to case.
            Assert.True(config.ExistExt("a.PDF"));
            // Only the last extension counts.
            Assert.False(config.ExistExt("a.pdf.exe"));
            Assert.False(config.ExistExt("noextension"));
        }
    }
}
