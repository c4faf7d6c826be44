// Stand-in for the NACCS server, which cannot be had here. It answers the two jobs the program
// sends over HTTP on 127.0.0.1: logon (#REP1) and document upload (DMS01, files attached), for one
// account given on its command line, and stores uploaded files in an inbox folder. Return codes:
// A0001 user ID or password, A0002 terminal name or access key, D0001 a named file not attached,
// D0002 a file's size differs from the body, D0003 no house number, D0004 no file, D0009 unknown job.
// An attachment holding the EICAR anti-virus test string gets the short reply HIGH SECURITY ALERT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using dmsgw.Transfer;

namespace NaccsServer
{
    public class Server
    {
        private static readonly Encoding Euc = Encoding.GetEncoding(NaccsData.EUCCodePage);
        private const string Eicar = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

        public string UserID { get; set; }
        public string Password { get; set; }
        public string TermName { get; set; }
        public string Accesskey { get; set; }
        public string Inbox { get; set; }

        /// <summary>Requests answered so far.</summary>
        public int Requests;

        private HttpListener Listener;

        /// <summary>Starts answering on http://127.0.0.1:port/ in the background.</summary>
        public void Start(int port)
        {
            Listener = new HttpListener();
            Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            Listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            Listener.Close();
        }

        private void Loop()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = Listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    byte[] reply = Euc.GetBytes(Answer(context.Request));
                    context.Response.ContentType = "text/plain; charset=EUC-JP";
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        /// <summary>Reads the message and the attached files, and answers the job.</summary>
        public string Answer(HttpListenerRequest request)
        {
            byte[] body;
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            string data;
            var files = new Dictionary<string, byte[]>();
            string type = request.ContentType ?? string.Empty;
            if (type.StartsWith("multipart/form-data"))
            {
                data = null;
                string boundary = type.Substring(type.IndexOf("boundary=") + 9).Trim('"');
                foreach (var part in Parts(body, Euc.GetBytes("--" + boundary)))
                {
                    int split = IndexOf(part, Euc.GetBytes("\r\n\r\n"), 0);
                    string headers = Euc.GetString(part, 0, split);
                    byte[] content = part.Skip(split + 4).ToArray();
                    string name = Attribute(headers, "name");
                    if (name == "data") data = Euc.GetString(content);
                    else if (name == "file") files[Attribute(headers, "filename")] = content;
                }
            }
            else
            {
                data = Euc.GetString(body);
            }
            Interlocked.Increment(ref Requests);
            Console.WriteLine("{0} {1} bytes, {2} file(s)", request.Url, body.Length, files.Count);
            var message = new NaccsData();
            message.DataString = data ?? string.Empty;
            if (message.Jobcode == "#REP1") return Logon(message);
            if (message.Jobcode == "DMS01") return Upload(message, files);
            return Reply(message, "D0009");
        }

        private string Logon(NaccsData message)
        {
            string code = AccountCheck(message);
            string[] lines = message.Body.Split(new[] { "\r\n" }, StringSplitOptions.None);
            if (code == null && (lines.Length < 3 || lines[0].TrimEnd() != TermName || lines[1].TrimEnd() != Accesskey))
                code = "A0002";
            return code == null ? "LOGON OK" : Reply(message, code);
        }

        private string Upload(NaccsData message, Dictionary<string, byte[]> files)
        {
            string code = AccountCheck(message);
            if (code != null) return Reply(message, code);
            // ten slots of three lines (name, size in KB, blank), then the house number
            string[] lines = message.Body.Split(new[] { "\r\n" }, StringSplitOptions.None);
            if (lines.Length < 31) return Reply(message, "D0003");
            var named = new List<string>();
            for (int i = 0; i < 10; i++)
            {
                string name = lines[i * 3].Trim();
                if (name.Length == 0) continue;
                byte[] content;
                if (!files.TryGetValue(name, out content)) return Reply(message, "D0001");
                double size = Math.Ceiling((double)content.Length * 100 / 1024) / 100;
                string expected = size > 9999.0 ? "9999" : size.ToString("F2");
                if (lines[i * 3 + 1].Trim() != expected) return Reply(message, "D0002");
                named.Add(name);
            }
            string houseNumber = lines[30].Trim();
            if (houseNumber.Length == 0) return Reply(message, "D0003");
            if (named.Count == 0) return Reply(message, "D0004");
            if (files.Values.Any(f => Encoding.ASCII.GetString(f).Contains(Eicar))) return "HIGH SECURITY ALERT";
            string folder = Path.Combine(Inbox, houseNumber);
            Directory.CreateDirectory(folder);
            foreach (string name in named)
                File.WriteAllBytes(Path.Combine(folder, name), files[name]);
            return Reply(message, "00000");
        }

        private string AccountCheck(NaccsData message)
        {
            if (message.UserID != UserID || message.Password != Password) return "A0001";
            if (message.Terminal != TermName) return "A0002";
            return null;
        }

        /// <summary>A reply: the request's header and a body starting with the 5-character return code.</summary>
        private static string Reply(NaccsData request, string code)
        {
            var reply = new NaccsData();
            reply.Header = request.Header;
            reply.Body = code;
            reply.RevisionLength();
            return reply.DataString;
        }

        private static string Attribute(string headers, string name)
        {
            string key = " " + name + "=\"";
            int start = headers.IndexOf(key);
            if (start < 0) return null;
            start += key.Length;
            return headers.Substring(start, headers.IndexOf('"', start) - start);
        }

        /// <summary>The parts between the boundaries, without the line breaks around them.</summary>
        private static IEnumerable<byte[]> Parts(byte[] body, byte[] boundary)
        {
            int start = IndexOf(body, boundary, 0);
            while (start >= 0)
            {
                start += boundary.Length + 2;
                int end = IndexOf(body, boundary, start);
                if (end < 0) yield break;
                yield return body.Skip(start).Take(end - 2 - start).ToArray();
                start = end;
            }
        }

        private static int IndexOf(byte[] data, byte[] find, int from)
        {
            for (int i = from; i <= data.Length - find.Length; i++)
            {
                int j = 0;
                while (j < find.Length && data[i + j] == find[j]) j++;
                if (j == find.Length) return i;
            }
            return -1;
        }
    }
}
