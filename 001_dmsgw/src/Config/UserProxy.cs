/*
 * Holds how the proxy is chosen and its server, port and credentials, serialized to XML. The
 * password is never written in plain form. ProxyPassword is excluded from serialization, and
 * EncryptPassword carries a Windows DPAPI-protected byte array under the ProxyPassword element
 * instead. Reading back restores the plain text into ProxyPassword.
 */
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using dmsgw.Utils;

namespace dmsgw.Config
{
    /// <summary>
    /// プロキシー設定情報
    /// </summary>
    public class UserProxy
    {
        /// <summary>
        /// The numeric values match the int stored in SelectProxy. That property is an int, not
        /// this enum, so comparisons elsewhere go by number: 0 for none, 1 for the system internet
        /// options (the field's default), 2 for the values held in this object.
        /// </summary>
        public enum Selections
        {
            /// <summary>使用しない</summary>
            notuse = 0,

            /// <summary>インターネットオプションから取得する</summary>
            internet = 1,

            /// <summary>本クラスに設定された情報を使用する</summary>
            users = 2
        }
        #region "メンバー変数"
        /// <summary>
        /// プロキシー指定方法
        /// </summary>
        private int _SelectProxy = 1;

        /// <summary>
        /// プロキシーサーバー
        /// </summary>
        private string _ProxyServer;

        /// <summary>
        /// ポート番号
        /// </summary>
        private int _ProxyPort = 8080;

        /// <summary>
        /// プロキシー認証
        /// </summary>
        private bool _UseProxyAuth = false;

        /// <summary>
        /// ユーザー名
        /// </summary>
        private string _ProxyUserName;

        /// <summary>
        /// パスワード
        /// </summary>
        private string _ProxyPassword;

        #endregion

        #region "プロパティ"
        /// <summary>
        /// プロキシ指定種別
        /// </summary>
        [XmlElement(ElementName = "SelectProxy")]
        public int SelectProxy { get { return _SelectProxy; } set { _SelectProxy = value; } }

        /// <summary>
        /// プロキシサーバー
        /// </summary>
        [XmlElement(ElementName = "ProxyServer")]
        public string ProxyServer { get { return _ProxyServer; } set { _ProxyServer = value; } }

        /// <summary>
        /// プロキシポート番号
        /// </summary>
        [XmlElement(ElementName = "ProxyPort")]
        public int ProxyPort { get { return _ProxyPort; } set { _ProxyPort = value; } }

        /// <summary>
        /// プロキシー認証
        /// </summary>
        [XmlElement(ElementName = "UseProxyAuth")]
        public bool UseProxyAuth { get { return _UseProxyAuth; } set { _UseProxyAuth = value; } }

        /// <summary>
        /// ユーザー名
        /// </summary>
        [XmlElement(ElementName = "ProxyUserName")]
        public string ProxyUserName { get { return _ProxyUserName; } set { _ProxyUserName = value; } }

        /// <summary>
        /// パスワード
        /// </summary>
        [XmlIgnore]
        public string ProxyPassword { get { return _ProxyPassword; } set { _ProxyPassword = value; } }

        /// <summary>
        /// Serialized form of the password. On write the getter encrypts the current ProxyPassword.
        /// On read the setter decrypts and fills ProxyPassword, so the plain property is only ever
        /// populated through this path when loading from XML.
        /// </summary>
        [XmlElement(ElementName = "ProxyPassword")]
        public byte[] EncryptPassword
        {
            get
            {
                // No password means no bytes to protect, so null is returned instead of an
                // encrypted empty string.
                if (ProxyPassword == null || ProxyPassword == "")
                { return null; }

                // The password is encoded as UTF-16 (Encoding.Unicode) and protected with
                // CurrentUser scope. Only the same Windows user account can unprotect the bytes
                // later.
                var password = ProtectedData.Protect(Encoding.Unicode.GetBytes(ProxyPassword), null, DataProtectionScope.CurrentUser);

                return password;

            }
            set
            {
                byte[] password;
                try
                {
                    // A value that Unprotect rejects raises CryptographicException and falls
                    // through to the catch.
                    password = ProtectedData.Unprotect(value, null, DataProtectionScope.CurrentUser);
                }
                catch (CryptographicException)
                {   //  暗号化前の形式で保存された値
                    // Rejected bytes are taken as the UTF-16 password itself. For example, the
                    // bytes of "ab" stored unencrypted still read back as "ab".
                    password = value;
                }
                // Decoding uses the same Unicode encoding as the getter, so a protect/unprotect
                // round trip returns the original text.
                this.ProxyPassword = Encoding.Unicode.GetString(password);
            }
        }
        #endregion

        /// <summary>
        /// プロキシーを使用する
        /// </summary>
        [XmlIgnore]
        public bool UseProxy { get { return SelectProxy == 0 ? false : true; } }
    }
}
