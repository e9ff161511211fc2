// Stand-in of the game's web server (school-server): an HttpListener on 127.0.0.1 answering the
// /sqlconnect/ endpoints the game scripts call (login.php, loginGPT.php, ExpVersion.php, webscript.php),
// every answer computed from the data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace SchoolServer
{
    public sealed class SchoolServerHost : IDisposable
    {
        /// <summary>The key LogInGPT.cs appends to the password before hashing (plain literal in the client).</summary>
        public const string GptSecretKey = "YourSecretKey";

        public const string DataFileName = "school-data.txt";

        readonly int port;
        readonly SchoolData data;
        readonly object gate = new object();
        HttpListener listener;
        Thread loop;

        public SchoolServerHost(int port, string dataFile = null)
        {
            if (port <= 0 || port > 65535) throw new ArgumentOutOfRangeException(nameof(port));
            this.port = port;
            DataFile = dataFile ?? Path.Combine(AppContext.BaseDirectory, DataFileName);
            data = SchoolData.Load(DataFile);
        }

        public string DataFile { get; }

        public int Port { get { return port; } }

        /// <summary>E.g. http://127.0.0.1:5080 (no trailing slash).</summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + port; } }

        public bool IsRunning { get { lock (gate) return listener != null; } }

        /// <summary>Finds a free TCP port on 127.0.0.1.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            try { return ((IPEndPoint)probe.LocalEndpoint).Port; }
            finally { probe.Stop(); }
        }

        /// <summary>Upper-case hex MD5 of (password + key), exactly as LogInGPT.MD5Hash builds it.</summary>
        public static string GptHash(string plainPassword)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(plainPassword + GptSecretKey));
            var sb = new StringBuilder();
            foreach (byte b in hash) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        public void Start()
        {
            lock (gate)
            {
                if (listener != null) return;
                var l = new HttpListener();
                l.Prefixes.Add(BaseUrl + "/");
                l.Start();
                listener = l;
                loop = new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "SchoolServer" };
                loop.Start();
            }
        }

        public void Stop()
        {
            HttpListener l;
            Thread t;
            lock (gate)
            {
                l = listener;
                t = loop;
                listener = null;
                loop = null;
            }
            if (l == null) return;
            try { l.Stop(); } catch (ObjectDisposedException) { }
            l.Close();
            if (t != null && t != Thread.CurrentThread) t.Join(2000);
        }

        public void Dispose()
        {
            Stop();
        }

        void AcceptLoop(HttpListener l)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = l.GetContext();
                }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            int status;
            string body;
            try
            {
                Answer(ctx.Request, out status, out body);
            }
            catch (Exception e)
            {
                status = 500;
                body = "server_error: " + e.Message;
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception)
            {
                // Client went away or listener stopped; nothing to do.
                try { ctx.Response.Abort(); } catch (Exception) { }
            }
        }

        void Answer(HttpListenerRequest req, out int status, out string body)
        {
            string path = req.Url.AbsolutePath;
            string method = req.HttpMethod;
            status = 200;
            switch (path)
            {
                case "/sqlconnect/login.php":
                    if (method != "POST") { status = 405; body = "method_not_allowed"; return; }
                    body = Login(FormParser.ParseBody(req.ContentType, ReadBody(req)));
                    return;
                case "/sqlconnect/loginGPT.php":
                    if (method != "POST") { status = 405; body = "method_not_allowed"; return; }
                    body = LoginGpt(FormParser.ParseBody(req.ContentType, ReadBody(req)));
                    return;
                case "/sqlconnect/ExpVersion.php":
                    if (method != "POST") { status = 405; body = "method_not_allowed"; return; }
                    ReadBody(req); // the client sends an empty form; nothing in it is used
                    body = string.Join("\n", data.VersionRecords);
                    return;
                case "/sqlconnect/webscript.php":
                    if (method != "GET") { status = 405; body = "method_not_allowed"; return; }
                    body = data.Text;
                    return;
                default:
                    status = 404;
                    body = "not_found";
                    return;
            }
        }

        string Login(Dictionary<string, string> form)
        {
            string userInput, password;
            form.TryGetValue("userInput", out userInput);
            form.TryGetValue("Password", out password);
            SchoolUser user = data.Find(userInput);
            if (user == null) return "user_not_found";
            if (password != user.Password) return "wrong_password";
            return "exists|" + user.Name;
        }

        string LoginGpt(Dictionary<string, string> form)
        {
            string username, hashed;
            form.TryGetValue("username", out username);
            form.TryGetValue("password", out hashed);
            SchoolUser user = data.Find(username);
            if (user == null) return "user_not_found";
            if (!string.Equals(hashed, GptHash(user.Password), StringComparison.OrdinalIgnoreCase))
                return "wrong_password";
            return "exists";
        }

        static byte[] ReadBody(HttpListenerRequest req)
        {
            if (!req.HasEntityBody) return new byte[0];
            using (var ms = new MemoryStream())
            {
                req.InputStream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
