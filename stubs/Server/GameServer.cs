// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that answers the game's messages (POST /TYPE, POST /redPack.htm?action=…, GET /guangbo.json, /affiche.json, POST /uploadLog) from plain state per player, kept in a file beside the saves (written when it changes, read when the server starts).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Server
{
    public sealed partial class GameServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly object m_Lock = new object();
        readonly Dictionary<string, Player> m_Players = new Dictionary<string, Player>();
        readonly Dictionary<string, RedPack> m_RedPacks = new Dictionary<string, RedPack>();

        /// <summary>Every request the server got, in order: its type (the path or the red-packet action) and its body.</summary>
        public readonly ConcurrentQueue<(string Type, string Body)> Received = new ConcurrentQueue<(string, string)>();
        /// <summary>Every log file posted to uploadLog: its name (the File-Name header) and its bytes.</summary>
        public readonly ConcurrentQueue<(string Name, byte[] Data)> UploadedLogs = new ConcurrentQueue<(string, byte[])>();
        /// <summary>Whether the marquee is on: the game shows it when guangbo.json can be downloaded (404 when off).</summary>
        public bool IsGuangBoShow { get; set; } = true;
        public string Url { get; }
        readonly string m_StatePath;
        string m_SavedState;

        sealed class State { public Dictionary<string, Player> Players; public Dictionary<string, RedPack> RedPacks; }

        /// <summary>A server on that loopback port, whose players and red packets are kept in the file at statePath.</summary>
        public GameServer(int port, string statePath)
        {
            Url = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(Url);
            m_StatePath = statePath;
            if (!File.Exists(statePath)) return;
            m_SavedState = File.ReadAllText(statePath);
            var state = Newtonsoft.Json.JsonConvert.DeserializeObject<State>(m_SavedState, new Newtonsoft.Json.JsonSerializerSettings { ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace });
            foreach (var p in state.Players) m_Players[p.Key] = p.Value;
            foreach (var r in state.RedPacks) m_RedPacks[r.Key] = r.Value;
        }

        void SaveState()
        {
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(new State { Players = m_Players, RedPacks = m_RedPacks });
            if (json == m_SavedState) return;
            Directory.CreateDirectory(Path.GetDirectoryName(m_StatePath));
            // written whole, then moved over the old state: a start that ends meanwhile leaves one or the other
            File.WriteAllText(m_StatePath + ".new", m_SavedState = json);
            File.Move(m_StatePath + ".new", m_StatePath, true);
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public void Dispose()
        {
            try { m_Listener.Stop(); m_Listener.Close(); } catch (ObjectDisposedException) { }
        }

        void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_Listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception e)
                {
                    Console.WriteLine("[Server] " + e);
                    ctx.Response.StatusCode = 500;
                    ctx.Response.Close();
                }
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath.Trim('/');
            var raw = new MemoryStream();
            ctx.Request.InputStream.CopyTo(raw);
            var body = Encoding.UTF8.GetString(raw.ToArray());
            var type = path == "redPack.htm" ? ctx.Request.QueryString["action"] : path;
            Received.Enqueue((type, body));

            JToken reply;
            lock (m_Lock)
            {
                if (path == "redPack.htm") reply = RedPackReply(type, JObject.Parse(body));
                else if (path == "guangbo.json") reply = IsGuangBoShow ? new JObject { ["IsGuangBoShow"] = true } : null;
                else if (path == "affiche.json") reply = new JObject();
                else if (path == "uploadLog") { UploadedLogs.Enqueue((ctx.Request.Headers["File-Name"], raw.ToArray())); reply = new JObject { ["errorCode"] = 0 }; }
                else reply = GameReply(type, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
                SaveState();
            }
            if (reply == null)
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            var bytes = Encoding.UTF8.GetBytes(reply.ToString(Newtonsoft.Json.Formatting.None));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        static bool SameDay(long a, long b) => DateTimeOffset.FromUnixTimeMilliseconds(a).ToLocalTime().Date == DateTimeOffset.FromUnixTimeMilliseconds(b).ToLocalTime().Date;
        static JObject Error(int code) => new JObject { ["errorCode"] = code };
    }
}
