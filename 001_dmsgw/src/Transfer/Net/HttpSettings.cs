/*
 * Holds the settings that HttpClient, ClientCert and NetTrace read. These cover the server
 * address, timeout, DNS retries, tracing, client certificate choice and proxy. HttpClient passes
 * this one object to its NetTrace and to its clones, so changes reach all of them.
 */
using dmsgwlog;

namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// HTTP通信の実行環境設定（ApplicationConfig.CreateHttpSettings が設定する）
    /// </summary>
    public class HttpSettings
    {
        /// <summary>送信タイムアウト（秒）</summary>
        public int SendTimeout { get; set; }

        /// <summary>名前解決失敗時のリトライ回数</summary>
        public int DnsRetryCount { get; set; }

        /// <summary>サーバー名</summary>
        public string ServerName { get; set; }

        /// <summary>サーバーオブジェクト（パス）</summary>
        public string ServerObject { get; set; }

        /// <summary>サーバーポート</summary>
        public int ServerPort { get; set; }

        /// <summary>HTTPSを使用する</summary>
        public bool UseHttps { get; set; }

        /// <summary>通信トレースを出力する</summary>
        public bool UseTrace { get; set; }

        /// <summary>通信トレースのロガー</summary>
        public LogUtil.LoggerName TraceLogger { get; set; }

        /// <summary>自動選択するクライアント証明書の発行者名</summary>
        public string CertificateIssuerName { get; set; }

        /// <summary>クライアント証明書を自動選択する</summary>
        public bool AutoCertificateSelect { get; set; }

        /// <summary>クライアント証明書ハッシュ（拇印）</summary>
        public string ClientCertificateHash { get; set; }

        /// <summary>プロキシー指定方法（UserProxy.Selections）</summary>
        public int SelectProxy { get; set; }

        /// <summary>プロキシーサーバー</summary>
        public string ProxyServer { get; set; }

        /// <summary>プロキシーポート</summary>
        public int ProxyPort { get; set; }

        /// <summary>プロキシー認証を使用する</summary>
        public bool UseProxyAccount { get; set; }

        /// <summary>プロキシー認証ユーザー</summary>
        public string ProxyAccount { get; set; }

        /// <summary>プロキシー認証パスワード</summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// 接続先URI 例: http://127.0.0.1:8080/naccs
        /// </summary>
        public string UriString
        {
            // Built on each read from the current values, so changes to the server fields take
            // effect on the next Send.
            get
            {
                return string.Format("{0}://{1}:{2}/{3}", UseHttps ? "https" : "http", ServerName, ServerPort, (ServerObject ?? string.Empty).TrimStart('/'));
            }
        }
    }
}
