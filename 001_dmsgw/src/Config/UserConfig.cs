/*
 * Holds the user settings that are read from and written to XML with XmlSerializer: PDF split and
 * QR options, HTTP client-certificate choice, and terminal and connection identifiers. The types
 * nest as UserNaccs → UserHttp (through Http) → UserProxy (through Proxy). Each parent creates its
 * child in a field initializer, so a freshly built object has every child present. The field
 * initializers also act as defaults: when an element is missing from the XML, the initialized
 * value stays in place. For example, DPI stays 400 and the dimension values stay 6 and 3.
 */
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using dmsgw.Resource;
using dmsgw.Utils;
using dmsgwlog;

namespace dmsgw.Config
{
    /// <summary>
    /// PDF split settings. The QR area is stored once in _QRRectangle and reached through two
    /// properties: QRRectangleXml is the raw value that is serialized, and QRRectangle is the
    /// display form, which is marked XmlIgnore so it is never written.
    /// </summary>
    public class UserPDFSplit
    {
        /// <summary>
        /// QR領域
        /// QRRectangleXmlの実体。
        /// </summary>
        private string _QRRectangle = "0,0,0,0";

        /// <summary>
        /// サンプリングファイル名称
        /// </summary>
        private string _SamplingFile = string.Empty;

        /// <summary>
        /// DPI
        /// </summary>
        private int _DPI = 400;

        /// <summary>
        /// 移動平均有無
        /// </summary>
        private bool _Median = true;

        /// <summary>
        /// 移動
        /// </summary>
        private int _MedianDimension = 6;

        /// <summary>
        /// 平均
        /// </summary>
        private bool _Average = false;
        #region "プロパティ"
        /// <summary>
        ///  制限サイズ分割有無1 = 分割,0 = 非
        /// </summary>
        [XmlElement(ElementName = "SizeSplit")]
        public bool SizeSplit { get; set; }

        /// <summary>
        /// QR分割有無
        /// </summary>
        [XmlElement(ElementName = "QRSplit")]
        public bool QRSplit { get; set; }


        /// <summary>
        /// QR領域
        /// </summary>
        [XmlElement(ElementName = "QRRectangle")]
        public string QRRectangleXml
        {
            // Raw access with no translation. Whatever the XML holds is stored as is, so a file
            // that contains "0,0,0,0" reads back here as "0,0,0,0".
            get { return _QRRectangle; }
            set { _QRRectangle = value; }
        }

        /// <summary>
        /// サンプリングファイル名称
        /// </summary>
        [XmlElement(ElementName = "SamplingFile")]
        public string SamplingFile
        {
            get { return _SamplingFile; }
            set { _SamplingFile = value; }
        }

        /// <summary>
        /// DPI
        /// </summary>
        [XmlElement(ElementName = "DPI")]
        public int DPI
        {
            // Default of 400 applies whenever the DPI element is absent from the XML.
            get { return _DPI; }
            set { _DPI = value; }
        }

        /// <summary>
        /// 移動平均有無
        /// </summary>
        [XmlElement(ElementName = "Median")]
        public bool Median
        {
            get { return _Median; }
            set { _Median = value; }
        }

        /// <summary>
        /// 移動
        /// </summary>
        [XmlElement(ElementName = "MedianDimension")]
        public int MedianDimension
        {
            get { return _MedianDimension; }
            set { _MedianDimension = value; }
        }

        /// <summary>
        /// 平均有無
        /// </summary>
        [XmlElement(ElementName = "Average")]
        public bool Average
        {
            get { return _Average; }
            set { _Average = value; }
        }

        /// <summary>
        /// 平均
        /// </summary>
        [XmlElement(ElementName = "AverageDimension")]
        public int AverageDimension
        {
            // The backing field is declared below this property, but its initializer still runs at
            // construction, so the default is 3 before any XML value is applied.
            get { return _AverageDimension; }
            set { _AverageDimension = value; }
        }
        /// <summary>
        /// 移動平均
        /// </summary>
        private int _AverageDimension = 3;

        /// <summary>
        /// Display view of the same field as QRRectangleXml. The sentinel "0,0,0,0" maps to the
        /// text "未選択" in both directions, so UI code can bind to this property without seeing the
        /// sentinel.
        /// </summary>
        [XmlIgnore]
        public string QRRectangle
        {
            get
            {
                // Null, empty and the all-zero sentinel all read as "未選択". Any other text, for
                // example "10,20,300,120", is returned unchanged.
                if (string.IsNullOrEmpty(_QRRectangle) || _QRRectangle == "0,0,0,0")
                {
                    return "未選択";
                }
                else
                {
                    return _QRRectangle;
                }
            }
            // The reverse mapping: null, empty or "未選択" is stored as "0,0,0,0", so the serialized
            // QRRectangleXml never contains the display text from this path.
            set { _QRRectangle = string.IsNullOrEmpty(value) || value == "未選択" ? "0,0,0,0" : value; }
        }
        #endregion
    }


    /// <summary>
    /// HTTP settings. It holds whether the client certificate is picked automatically, the
    /// certificate hash to use otherwise, and a nested UserProxy that is created at construction
    /// and serialized as the Proxy element.
    /// </summary>
    public class UserHttp
    {
        /// <summary>
        /// クライアント証明書自動選択
        /// </summary>
        private bool _AutoCertificateSelect = true;

        /// <summary>
        /// クライアント証明書ハッシュ
        /// </summary>
        private string _ClientCertificateHash;

        /// <summary>
        /// PROXY情報
        /// </summary>
        private UserProxy _ProxySettings = new UserProxy();

        #region "プロパティ"
        /// <summary>
        /// クライアント証明書自動選択
        /// </summary>
        [XmlElement(ElementName = "AutoCertificateSelect")]
        public bool AutoCertificateSelect
        {
            get { return _AutoCertificateSelect; }
            set { _AutoCertificateSelect = value; }
        }

        /// <summary>
        /// クライアント証明書ハッシュ
        /// </summary>
        [XmlElement(ElementName = "ClientCertificateHash")]
        public string ClientCertificateHash
        {
            get { return _ClientCertificateHash; }
            set { _ClientCertificateHash = value; }
        }

        /// <summary>
        /// PROXY情報
        /// </summary>
        [XmlElement(ElementName = "Proxy")]
        public UserProxy Proxy { get { return _ProxySettings; } set { _ProxySettings = value; } }
        #endregion
    }


    /// <summary>
    /// Top-level connection settings: terminal identifier, access key, connection identifier, a
    /// logging flag (true by default) and the nested Http settings. The string fields start as
    /// empty strings rather than null, so readers get "" when the XML lacks an element.
    /// </summary>
    public class UserNaccs
    {
        /// <summary>
        /// 端末識別
        /// </summary>
        private string _TermName = string.Empty;

        /// <summary>
        /// アクセスキー
        /// </summary>
        private string _Accesskey = string.Empty;

        /// <summary>
        /// 接続先識別
        /// </summary>
        private string _ConectName = string.Empty;

        /// <summary>
        /// ログ取得有無
        /// </summary>
        private bool _UseLog = true;

        /// <summary>
        /// 通信設定
        /// </summary>
        private UserHttp _HttpSettings = new UserHttp();


        #region "プロパティ"
        /// <summary>
        /// 端末識別
        /// </summary>
        [XmlElement(ElementName = "TermName")]
        public string TermName { get { return _TermName; } set { _TermName = value; } }
        /// <summary>
        /// アクセスキー
        /// </summary>
        [XmlElement(ElementName = "Accesskey")]
        public string Accesskey { get { return _Accesskey; } set { _Accesskey = value; } }
        /// <summary>
        /// 接続先識別
        /// </summary>
        [XmlElement(ElementName = "ConectName")]
        public string ConectName { get { return _ConectName; } set { _ConectName = value; } }
        /// <summary>
        /// ログ取得有無
        /// </summary>
        [XmlElement(ElementName = "UseLog")]
        public bool UseLog { get { return _UseLog; } set { _UseLog = value; } }
        /// <summary>
        /// 通信設定
        /// </summary>
        [XmlElement(ElementName = "Http")]
        public UserHttp Http { get { return _HttpSettings; } set { _HttpSettings = value; } }
        #endregion
    }
}
