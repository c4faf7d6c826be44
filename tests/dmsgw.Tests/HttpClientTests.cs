/*
 * Checks the HTTP sender against a local HttpListener. The message and a file from the attach
 * folder must go out as one multipart POST, with text read and written in EUC-JP both ways. A
 * connection to a port where nothing listens must raise ConnectFailure.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using dmsgw.Transfer;
using dmsgw.Transfer.Net;
using Xunit;

namespace dmsgw.Tests
{
    public class HttpClientTests
    {
        private static readonly Encoding Euc = Encoding.GetEncoding("euc-jp");

        private static HttpSettings Settings(int port)
        {
            // ServerObject becomes the request path, /naccs, as the assert on the request line
            // shows.
            return new HttpSettings { ServerName = "127.0.0.1", ServerPort = port, ServerObject = "naccs", SendTimeout = 10, SelectProxy = 0 };
        }

        [Fact]
        public void SendsTheMessageAndAFileAndReadsTheReplyBack()
        {
            Assert.NotNull(TestEnv.Root);
            int port = NaccsStandIn.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            string request = null;
            // The server answers exactly one request. It records the method, path and content type
            // on the first line and the body, decoded as EUC-JP, after it.
            Task server = Task.Run(() =>
            {
                var context = listener.GetContext();
                using (var reader = new StreamReader(context.Request.InputStream, Euc))
                    request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.ContentType + "\n" + reader.ReadToEnd();
                byte[] reply = Euc.GetBytes("LOGON OK 受付");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });

            string folder = Path.Combine(TestEnv.Root, "attach-http");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "A001_doc.txt"), "file body");
            var send = new ComParameter { DataString = "電文ヘッダー", AttachFolder = folder };

            // HttpRequest returns only after the reply arrives. Waiting on the server task
            // afterwards makes sure request has been set before the asserts.
            ComParameter received = new NaccsHandler(null, Settings(port)).HttpRequest("TEST", send);
            server.Wait();
            listener.Stop();

            Assert.Equal("LOGON OK 受付", received.DataString);
            Assert.StartsWith("POST /naccs multipart/form-data; boundary=", request);
            Assert.Contains("name=\"data\"", request);
            Assert.Contains("電文ヘッダー", request);
            // The file part is expected to carry the attach folder file's own name.
            Assert.Contains("name=\"file\"; filename=\"A001_doc.txt\"", request);
            Assert.Contains("file body", request);
        }

        [Fact]
        public void ARefusedConnectionRaisesConnectFailure()
        {
            Assert.NotNull(TestEnv.Root);
            var send = new ComParameter { DataString = "電文" };
            // The port is free and nothing listens on it, so the connection is refused. The
            // handler must throw with a WebException cause and the status name ConnectFailure, the
            // name that CatalogueTests maps to E104.
            var ex = Assert.Throws<NaccsHandlerException>(() => new NaccsHandler(null, Settings(NaccsStandIn.FreePort())).HttpRequest("TEST", send));
            Assert.Equal(HttpCause.WebException, ex.RequestError);
            Assert.Equal("ConnectFailure", ex.StatusName);
        }
    }
}
