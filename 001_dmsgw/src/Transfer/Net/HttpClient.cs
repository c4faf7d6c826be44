/*
 * Posts one NACCS message to the configured server, with the files of a folder attached when one
 * is given, and reports the outcome through events. Send checks the URI, proxy, certificate and
 * message on the caller's thread and returns an HttpResult code. Only on RequestAccept does it
 * start Exchange on a task. Exchange posts the body built by CreateBody, raises OnSent and then
 * OnReceived, or raises OnNetworkError through NetworkError. Abort and the task share Request and
 * Aborted.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// NACCSサーバーとのHTTP通信クライアント。
    /// Send は要求を検査して受け付け、送受信は別スレッドで行い結果をイベントで通知する。
    /// </summary>
    public class HttpClient : IHttpClient
    {
        /// <summary>
        /// These are raised on the worker task's thread, not on the thread that called Send.
        /// </summary>
        public event SentEventHandler OnSent;
        public event ReceivedEventHandler OnReceived;
        public event NetworkErrorEventHandler OnNetworkError;

        /// <summary>実行環境の設定</summary>
        protected HttpSettings Settings;

        /// <summary>通信トレース</summary>
        protected NetTrace Trace;

        /// <summary>
        /// Holds the request of the latest Exchange attempt; Abort can cancel only this one.
        /// </summary>
        private HttpWebRequest Request;
        /// <summary>
        /// Send resets it, and Abort sets it. Exchange's catch blocks read it to report a failure
        /// as UserCancel.
        /// </summary>
        private bool Aborted;

        /// <summary>
        /// Encodes the outgoing text and decodes replies; the content types label these bytes
        /// EUC-JP.
        /// </summary>
        private static readonly Encoding Euc = Encoding.GetEncoding(NaccsData.EUCCodePage);

        public HttpClient(HttpSettings settings)
        {
            Settings = settings;
            Trace = new NetTrace(settings);
        }

        /// <summary>
        /// 送信要求。検査に失敗した場合は HttpResult のエラー値、受け付けた場合は RequestAccept を返す。
        /// </summary>
        public int Send(object sender, string key, ComParameter senddata)
        {
            Uri uri;
            // The checks run in a fixed order (URI, proxy, certificate, message), so the first
            // failing check decides the code.
            if (!Uri.TryCreate(Settings.UriString, UriKind.Absolute, out uri) || string.IsNullOrEmpty(Settings.ServerName))
                return (int)HttpResult.UriError;

            IWebProxy proxy = null;
            // Any other SelectProxy value leaves proxy null, and a null Proxy on the request means
            // a direct connection.
            if (Settings.SelectProxy == (int)Config.UserProxy.Selections.internet)
            {
                proxy = WebRequest.GetSystemWebProxy();
            }
            else if (Settings.SelectProxy == (int)Config.UserProxy.Selections.users)
            {
                try
                {
                    // A host name that cannot form a URI throws here, and the catch reports
                    // ProxyAddressError.
                    WebProxy user = new WebProxy(Settings.ProxyServer, Settings.ProxyPort);
                    if (Settings.UseProxyAccount)
                        user.Credentials = new NetworkCredential(Settings.ProxyAccount, Settings.ProxyPassword);
                    proxy = user;
                }
                catch (Exception)
                {
                    return (int)HttpResult.ProxyAddressError;
                }
            }

            X509Certificate2 cert = null;
            if (Settings.UseHttps)
            {
                // Only HTTPS looks up a certificate; over HTTP cert stays null and none is
                // attached.
                cert = ClientCert.Select(Settings);
                if (cert == null) return (int)HttpResult.ClientCertNotFound;
            }

            // An empty message is caught only after the network settings pass, so a bad URI wins
            // over ProgramError.
            if (senddata == null || string.IsNullOrEmpty(senddata.DataString))
                return (int)HttpResult.ProgramError;

            // Reset before the task starts, so an Abort called before Send has no effect.
            Aborted = false;
            // Send returns without waiting, and the caller learns the result only from the events.
            Task.Factory.StartNew(() => Exchange(uri, proxy, cert, key, senddata), TaskCreationOptions.LongRunning);
            return (int)HttpResult.RequestAccept;
        }

        /// <summary>
        /// 送受信の実行（別スレッド）
        /// </summary>
        private void Exchange(Uri uri, IWebProxy proxy, X509Certificate2 cert, string key, ComParameter senddata)
        {
            // dns counts retries after name resolution failures. With DnsRetryCount 2, up to 3
            // attempts are made.
            for (int dns = 0; ; dns++)
            {
                try
                {
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
                    // Stored before any blocking call so that Abort can cancel the connect, write
                    // or read.
                    Request = req;
                    req.Method = "POST";
                    // Seconds to milliseconds, e.g. 60 gives 60000; the same limit applies to each
                    // stream read or write.
                    req.Timeout = Settings.SendTimeout * 1000;
                    req.ReadWriteTimeout = req.Timeout;
                    req.Proxy = proxy;
                    if (cert != null) req.ClientCertificates.Add(cert);

                    string contentType;
                    // Built again on each retry, so the attached files are read again.
                    byte[] body = CreateBody(senddata, out contentType);
                    req.ContentType = contentType;
                    req.ContentLength = body.Length;
                    Trace.WriteString(MethodBase.GetCurrentMethod(), NetTrace.Tracekind.HTTP, string.Format("POST {0} ({1} bytes)", uri, body.Length));
                    using (Stream stream = req.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                    // Raised once the body is written, before the reply. If the reply then fails,
                    // OnSent is followed by OnNetworkError.
                    OnSent?.Invoke(this, key);

                    // GetResponse throws WebException for error statuses, so those replies reach
                    // the catch below with the response kept in HttpExceptionEx.
                    using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                    using (StreamReader reader = new StreamReader(res.GetResponseStream(), Euc))
                    {
                        // Decoded with Euc whatever charset the response declares.
                        ComParameter receive = new ComParameter() { DataString = reader.ReadToEnd() };
                        Trace.WriteString(MethodBase.GetCurrentMethod(), NetTrace.Tracekind.HTTP, string.Format("{0} {1} ({2} chars)", (int)res.StatusCode, res.StatusDescription, receive.DataString.Length));
                        OnReceived?.Invoke(this, key, receive);
                    }
                    return;
                }
                catch (WebException ex)
                {
                    // Retries at once, with no delay, only on a name resolution failure that was
                    // not aborted and is under the limit.
                    if (!Aborted && ex.Status == WebExceptionStatus.NameResolutionFailure && dns < Settings.DnsRetryCount)
                        continue;
                    // Aborted is read at catch time, so any failure after Abort is reported as
                    // UserCancel.
                    NetworkError(key, new HttpExceptionEx(Aborted ? HttpCause.UserCancel : HttpCause.WebException, ex));
                    return;
                }
                catch (Exception ex)
                {
                    NetworkError(key, new HttpExceptionEx(Aborted ? HttpCause.UserCancel : HttpCause.Exception, ex));
                    return;
                }
            }
        }

        private void NetworkError(string key, HttpExceptionEx ex)
        {
            Trace.WriteString(MethodBase.GetCurrentMethod(), NetTrace.Tracekind.HTTP, string.Format("{0} {1}", ex.Cause, ex.Message));
            OnNetworkError?.Invoke(this, key, ex);
        }

        /// <summary>
        /// 送信本文。添付なしは電文（EUC-JP）のみ、添付ありは multipart/form-data
        /// （data: 電文、file: 添付フォルダの各ファイル）。
        /// </summary>
        private byte[] CreateBody(ComParameter senddata, out string contentType)
        {
            // No attach folder means the body is the encoded message alone.
            if (string.IsNullOrEmpty(senddata.AttachFolder))
            {
                contentType = "text/plain; charset=EUC-JP";
                return Euc.GetBytes(senddata.DataString);
            }
            string boundary = "----dmsgw" + DateTime.Now.Ticks.ToString("x");
            contentType = "multipart/form-data; boundary=" + boundary;
            using (MemoryStream ms = new MemoryStream())
            {
                WriteText(ms, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"data\"\r\nContent-Type: text/plain; charset=EUC-JP\r\n\r\n", boundary));
                WriteText(ms, senddata.DataString);
                // Only top-level files are sent. A missing folder throws, and Exchange's general
                // catch reports HttpCause.Exception.
                foreach (string file in Directory.GetFiles(senddata.AttachFolder))
                {
                    // The leading CRLF ends the previous part's content; the file name is written
                    // in EUC-JP.
                    WriteText(ms, string.Format("\r\n--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, Path.GetFileName(file)));
                    byte[] data = File.ReadAllBytes(file);
                    ms.Write(data, 0, data.Length);
                }
                // The closing boundary carries the trailing "--".
                WriteText(ms, string.Format("\r\n--{0}--\r\n", boundary));
                return ms.ToArray();
            }
        }

        private static void WriteText(Stream stream, string text)
        {
            byte[] data = Euc.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// 通信を中止する
        /// </summary>
        public void Abort()
        {
            // Set before the abort so that Exchange's catch sees it.
            Aborted = true;
            // Request is null until an Exchange has started.
            Request?.Abort();
        }

        /// <summary>
        /// 同じ設定のクライアントを生成する
        /// </summary>
        public object Clone()
        {
            // The new client shares the same HttpSettings object and gets its own NetTrace.
            return new HttpClient(Settings);
        }
    }
}
