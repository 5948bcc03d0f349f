// Stand-in for the game's API server, the host WWWManager posts to. An HttpListener on 127.0.0.1
// only, at the URL its caller gives (the start and the tests read the setting GAME_SERVER_URL).
// Each request is a form POST (or the GET of a download); Api answers it from the sample data in
// data/ and from the state file the caller gives. It is not the real server: no rules are rebuilt
// and no receipt is ever verified as paid (SetPaid is how a test sets up a paid order).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIn
{
    public sealed class GameServer : IDisposable
    {
        /// <summary>The setting (an environment variable) that holds the server's URL.</summary>
        public const string UrlSetting = "GAME_SERVER_URL";
        public const string DefaultUrl = "http://127.0.0.1:18080/";

        readonly HttpListener listener = new HttpListener();
        readonly Thread thread;
        readonly Api api;

        /// <summary>The URL it answers on, ending with '/'.</summary>
        public string Url { get; private set; }

        /// <summary>GAME_SERVER_URL, or DefaultUrl when it is unset.</summary>
        public static string UrlFromSetting()
        {
            string url = Environment.GetEnvironmentVariable(UrlSetting);
            return string.IsNullOrEmpty(url) ? DefaultUrl : url;
        }

        /// <summary>Starts answering on url (http://127.0.0.1:PORT/...); the users live in stateFile.</summary>
        public static GameServer Start(string url, string stateFile)
        {
            return new GameServer(url, stateFile);
        }

        GameServer(string url, string stateFile)
        {
            var uri = new Uri(url);
            if (uri.Scheme != "http" || uri.Host != "127.0.0.1")
                throw new ArgumentException("the stand-in server listens on http://127.0.0.1 only: " + url);
            Url = uri.GetLeftPart(UriPartial.Path).TrimEnd('/') + "/";
            string data = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "data");
            api = new Api(Url, data, ServerState.Load(stateFile, File.ReadAllText(Path.Combine(data, "user.json"))));
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        /// <summary>Lets payment/add_stone.php accept this order id once, as a paid purchase.</summary>
        public void SetPaid(string orderId)
        {
            lock (api) api.PaidOrders.Add(orderId);
        }

        public void Stop()
        {
            lock (listener)
            {
                if (!listener.IsListening) return;
                listener.Stop();
                listener.Close();
            }
            thread.Join();
        }

        public void Dispose()
        {
            Stop();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: " + context.Request.Url + ": " + e);
                    context.Response.Abort();
                }
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string root = new Uri(Url).AbsolutePath;
            path = path.StartsWith(root, StringComparison.Ordinal) ? path.Substring(root.Length) : path.TrimStart('/');
            var form = new Dictionary<string, string>();
            ReadFields(context.Request.Url.Query.TrimStart('?'), form);
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                ReadFields(reader.ReadToEnd(), form);

            string type;
            byte[] body;
            lock (api) body = api.Answer(path, form, out type);
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>Reads a=1&amp;b=x+y (application/x-www-form-urlencoded) into fields.</summary>
        static void ReadFields(string text, Dictionary<string, string> fields)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                fields[WebUtility.UrlDecode(name)] = WebUtility.UrlDecode(value);
            }
        }
    }
}
