/*
 * Holds the application-wide settings read from the XML settings file and turns them, together
 * with the per-user settings, into HTTP settings for the transfer layer. CreateInstance loads the
 * file once into a static instance that every later call shares, so edits to the file are not seen
 * until the process restarts. CreateHttpSettings picks a server entry through SelectConnection
 * using the user's chosen connection name, then copies timeout, server, trace, certificate and
 * proxy values. The upload helpers read the extension list and size limit kept in UploadInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using dmsgw.Utils;
using System.IO;

namespace dmsgw.Config
{
    /// <summary>
    /// One server entry in the Connections list. The name and display values come from XML
    /// attributes and the rest from child elements, and any element missing from the file keeps its
    /// field default, such as port 9999 and UseInternet true.
    /// </summary>
    public class ApplicationServer
    {
        private string _ConnectName = String.Empty;
        private string _DisplayName = String.Empty;
        private string _ServerName = String.Empty;
        private string _ObjectName = String.Empty;
        private int _ServerPort = (int)9999;
        private bool _UseInternet = true;
        
        [XmlAttribute(AttributeName = "name")]
        public string name
        {
            get{ return _ConnectName; }
            set{ _ConnectName = value; }
        }

        [XmlAttribute(AttributeName = "display")]
        public string display
        {
            get{ return _DisplayName; }
            set{ _DisplayName = value; }
        }

        [XmlElement(ElementName="ServerName")]
        public string ServerName
		{
			get{ return _ServerName; }
			set{ _ServerName = value; }
		}

		[XmlElement(ElementName = "ObjectName")]
		public string ObjectName
		{
			get{ return _ObjectName; }
			set{ _ObjectName = value; }
		}

		[XmlElement(ElementName = "ServerPort")]
        public int ServerPort
		{
			get{ return _ServerPort; }
			set{ _ServerPort = value; }
		}

		[XmlElement(ElementName = "UseInternet")]
        public bool UseInternet
		{
			get{ return _UseInternet; }
			set{ _UseInternet = value; }
		}

        /// <summary>
        /// Returns the display text rather than the connection name, so anything that renders this
        /// object as a string shows the value that SelectConnectionByName matches on.
        /// </summary>
        public override string ToString()
        {
            return this.display;
        }
    }

    public class ApplicationConfig
    {
        private static ApplicationConfig _Instance;
        private int _ConsoleLine = (int)1000;
        private int _AutoDeleteInterval = (int)1440;
        private int _SendTimeOut = (int)180;
        private int _RetryCount = default(int);
        private int _RetryInterval = (int)1000;
        private bool _DebugMode = default(bool);
        private string _FirstSelectConectName = "MAIN";
        private string _AutoSelectIssuerName = dmsgw.Transfer.Net.ClientCert.AutoSelectIssuerName;
        private List<ApplicationServer> _Connections = new List<ApplicationServer>();
        private ApplicationUpload _UploadInfo = new ApplicationUpload();

        /// <summary>
        /// Reads the file only on the first call, and uses the built-in field defaults when the
        /// file is absent. Unlike UserConfig.CreateInstance, a read or parse failure is not caught
        /// here; it reaches the caller and leaves _Instance null, so the next call tries the file
        /// again.
        /// </summary>
        public static ApplicationConfig CreateInstance()
        {
            if (_Instance == null)
            {
                var fileName = PathConfig.CreateInstance().ApplicationConfigFile;
                if (File.Exists(fileName))
                {
                    _Instance = XmlUtil.LoadFromFile<ApplicationConfig>(fileName);
                }
                else
                {
                    _Instance = new ApplicationConfig();
                }
            }
            return _Instance;
        }

        /// <summary>
        /// Builds a new HttpSettings on every call from the two cached singletons, so it reflects
        /// any in-memory change made to either config before the call.
        /// </summary>
        public static Transfer.Net.HttpSettings CreateHttpSettings()
        {
            Transfer.Net.HttpSettings httpSettings = new Transfer.Net.HttpSettings();

            ApplicationConfig appConf = dmsgw.Config.ApplicationConfig.CreateInstance();
            UserConfig userConf = dmsgw.Config.UserConfig.CreateInstance();

            httpSettings.SendTimeout = appConf.SendTimeOut;

            // DNS retries are fixed at zero here; this method does not pass on the RetryCount
            // setting.
            httpSettings.DnsRetryCount = 0;


            // SelectConnection returns null only when Connections is empty, so at least one Server
            // entry must be configured before this runs.
            ApplicationServer conn = appConf.SelectConnection(userConf.NaccsInfo.ConectName);
            httpSettings.ServerName = conn.ServerName;
            httpSettings.ServerObject = conn.ObjectName;
            httpSettings.ServerPort = conn.ServerPort;
            httpSettings.UseHttps = conn.UseInternet;

            httpSettings.UseTrace = userConf.NaccsInfo.UseLog;
            httpSettings.TraceLogger = dmsgwlog.LogUtil.LoggerName.Communication;

            httpSettings.CertificateIssuerName = appConf.AutoSelectIssuerName;
            httpSettings.AutoCertificateSelect = userConf.NaccsInfo.Http.AutoCertificateSelect;
            httpSettings.ClientCertificateHash = userConf.NaccsInfo.Http.ClientCertificateHash;
                        
            httpSettings.SelectProxy = userConf.NaccsInfo.Http.Proxy.SelectProxy; ;
            httpSettings.ProxyServer = userConf.NaccsInfo.Http.Proxy.ProxyServer;
            httpSettings.ProxyPort = userConf.NaccsInfo.Http.Proxy.ProxyPort;
            httpSettings.UseProxyAccount = userConf.NaccsInfo.Http.Proxy.UseProxyAuth;
            httpSettings.ProxyAccount = userConf.NaccsInfo.Http.Proxy.ProxyUserName;
            httpSettings.ProxyPassword = userConf.NaccsInfo.Http.Proxy.ProxyPassword;

            return httpSettings;
        }
        

        [XmlElement(ElementName = "ConsoleLine")]
        public int ConsoleLine
        {
            get { return _ConsoleLine; }
            set { _ConsoleLine = value; }
        }


        [XmlElement(ElementName = "AutoDeleteInterval")]
        public int AutoDeleteInterval
        {
            get { return _AutoDeleteInterval; }
            set { _AutoDeleteInterval = value; }
        }


        [XmlElement(ElementName = "SendTimeOut")]
        public int SendTimeOut
        {
            get { return _SendTimeOut; }
            set { _SendTimeOut = value; }
        }


        [XmlElement(ElementName = "RetryCount")]
        public int RetryCount
        {
            get { return _RetryCount; }
            set { _RetryCount = value; }
        }

        [XmlElement(ElementName = "RetryInterval")]
        public int RetryInterval
        {
            get { return _RetryInterval; }
            set { _RetryInterval = value; }
        }

        /// <summary>
        /// DebugMode, FirstSelectConectName and AutoSelectIssuerName carry no XML attribute, so
        /// XmlSerializer reads and writes them as elements named after the properties.
        /// </summary>
        public bool DebugMode
        {
            get { return _DebugMode; }
            set { _DebugMode = value; }
        }
        
        public string FirstSelectConectName
        {
            get { return _FirstSelectConectName; }
            set { _FirstSelectConectName = value; }
        }

        public string AutoSelectIssuerName
        {
            get { return _AutoSelectIssuerName; }
            set { _AutoSelectIssuerName = value; }
        }

        [XmlArrayItem("Server", typeof(ApplicationServer))]
        public List<ApplicationServer> Connections
        {
            get { return _Connections; }
            set { _Connections = value; }
        }

        [XmlElement("UploadInfo")]
        public ApplicationUpload UploadInfo
        {
            get { return _UploadInfo; }
            set { _UploadInfo = value; }
        }

        /// <summary>
        /// Resolves a connection by its name attribute. A null or empty name falls back to
        /// FirstSelectConectName, and an unknown name falls back to the first entry. Example: with
        /// entries MAIN and SUB, SelectConnection(null) looks up MAIN, and SelectConnection("X")
        /// also returns MAIN as Connections[0]. An empty list returns null. Matching is exact and
        /// case-sensitive.
        /// </summary>
        public ApplicationServer SelectConnection(string name)
        {
            var selname = String.IsNullOrEmpty(name) ? FirstSelectConectName : name;
            var setting = Connections.Where(p => p.name.Equals(selname)).FirstOrDefault();
            if(setting == null && Connections.Count > 0)
            {
                setting = Connections[0];
            }
            return setting;
        }


        /// <summary>
        /// Uses the same first-entry fallback as SelectConnection but matches the display text, and
        /// has no default name for a null or empty argument.
        /// </summary>
        public ApplicationServer SelectConnectionByName(string displayname)
        {
            var setting = Connections.Where(p => p.display.Equals(displayname)).FirstOrDefault();
            if (setting == null && Connections.Count > 0)
            {
                setting = Connections[0];
            }
            return setting;
        }

        /// <summary>
        /// Scales the configured limit by 1024 and then by 1000; the default UploadSizeLimit of 10
        /// gives 10 * 1024 * 1000 = 10,240,000 bytes.
        /// </summary>
        [XmlIgnore]
        public long UploadSizeLimitByte
        {
            get { return UploadInfo.UploadSizeLimit * 1024 * 1000; }
        }

        /// <summary>
        /// Strips the dot from the extension, then compares it with each comma-separated UploadExt
        /// entry, trimming spaces and ignoring case. Example: "Report.PDF" gives "PDF", which
        /// matches the "pdf" entry, so the result is true; "a.zip" finds no entry and returns
        /// false.
        /// </summary>
        public bool ExistExt(string fileName)
        {
            string ext = Path.GetExtension(fileName).Replace(".", "");

            string[] parts = UploadInfo.UploadExt.Split(',');

            var result = false;
            foreach (var s in parts)
            {
                if(s.Trim().Equals(ext, StringComparison.CurrentCultureIgnoreCase))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
