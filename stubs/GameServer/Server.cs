// Part of the game server stand-in (not the real server): the HTTP listener, the routing of commands,
// the state of all players and the data tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Game.Sockets;

namespace GameServer
{
    public class Server
    {
        public const int DefaultPort = 10080;
        public const int ErrUnknown = 10001;      // 未知错误
        public const int ErrIllegal = 10002;      // 非法请求 (body not readable)
        public const int ErrUnknownCmd = 90006;   // 未知cmd

        static readonly JsonSerializerOptions jsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public readonly string Ip = "127.0.0.1";
        public int Port { get; private set; }
        public string StreamingAssetsPath { get; private set; }

        // 玩家状态: uid → player; accounts: username → account; SDK sessions: session_id → uid
        public Dictionary<string, Player> Players = new Dictionary<string, Player>();
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public Dictionary<string, string> Sessions = new Dictionary<string, string>();
        // texts of get_announcement and of heart_beat's broadcast
        public string Notice = "【Notice】\nThis is the local game server stand-in.";
        public string BigHorn = "";
        // held while a command runs; in-process callers take it to change state safely
        public readonly object Sync = new object();

        /// <summary>
        /// Uids count up from here, so the first account or uid made is "100001".
        /// </summary>
        int lastUid = 100000;
        readonly Commands commands;
        readonly Dictionary<string, Func<Request, JsonNode>> handlers = new Dictionary<string, Func<Request, JsonNode>>();
        readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();
        Dictionary<string, string> variables;
        HttpListener listener;
        Thread loop;

        /// <summary>port 0 takes a free loopback port at Start; accounts are "name:password"</summary>
        public Server(int port = DefaultPort, string streamingAssetsPath = null, IEnumerable<string> accounts = null)
        {
            Port = port;
            StreamingAssetsPath = streamingAssetsPath ?? FindStreamingAssets();
            commands = new Commands(this);
            // every public method "JsonNode name(Request)" of Commands answers the command of that name
            foreach (MethodInfo m in typeof(Commands).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.ReturnType == typeof(JsonNode) && ps.Length == 1 && ps[0].ParameterType == typeof(Request))
                {
                    handlers[m.Name] = (Func<Request, JsonNode>)m.CreateDelegate(typeof(Func<Request, JsonNode>), commands);
                }
            }
            if (accounts != null)
            {
                foreach (string a in accounts)
                {
                    int colon = a.IndexOf(':');
                    AddAccount(a.Substring(0, colon), a.Substring(colon + 1));
                }
            }
        }

        public Account AddAccount(string username, string password)
        {
            lock (Sync)
            {
                Account account = new Account { Name = username, Password = password, Uid = NewUid() };
                // A repeated username replaces the account and gets a new uid.
                Accounts[username] = account;
                return account;
            }
        }

        public string NewUid()
        {
            return (++lastUid).ToString();
        }

        /// <summary>finds or makes the player of a uid and gives it a new token</summary>
        public Player SignIn(string uid)
        {
            if (!Players.TryGetValue(uid, out Player player))
            {
                player = new Player(uid);
                Players[uid] = player;
            }
            player.token = Guid.NewGuid().ToString("N");
            player.login_days.Add(DateTime.Today);
            return player;
        }

        /// <summary>a table of StreamingAssets, e.g. "Cloth.csv" or "AbundleShop/Store.csv"</summary>
        public Table Table(string name)
        {
            lock (tables)
            {
                if (!tables.TryGetValue(name, out Table table))
                {
                    table = new Table(Path.Combine(StreamingAssetsPath, name));
                    tables[name] = table;
                }
                return table;
            }
        }

        /// <summary>Variable.csv: column "num" of the row whose "id" is given (as ZhLanguage.GetVariable); null if none</summary>
        public string Variable(string id)
        {
            if (variables == null)
            {
                Table t = Table("Variable.csv");
                Dictionary<string, string> dic = new Dictionary<string, string>();
                foreach (string[] row in t.Rows)
                {
                    string key = t.Cell(row, "id");
                    if (!string.IsNullOrEmpty(key))
                    {
                        dic[key] = t.Cell(row, "num");
                    }
                }
                variables = dic;
            }
            variables.TryGetValue(id, out string value);
            return value;
        }

        public void Start()
        {
            if (Port == 0)
            {
                // For port 0 the system picks a free loopback port, which is read and released
                // before HttpListener binds it.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + Ip + ":" + Port + "/");
            listener.Start();
            loop = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            loop.Start();
        }

        public void Stop()
        {
            if (listener == null)
            {
                return;
            }
            listener.Close();
            loop.Join(2000);
            listener = null;
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Answer(ctx);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[server] " + e.Message);
                }
            }
        }

        // one HTTP request: last path segment = command, body = Base64(AES), Authorization = token
        void Answer(HttpListenerContext ctx)
        {
            string body;
            using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
            {
                // Quotes are stripped before decryption, so a body sent as a JSON string still
                // decodes.
                body = sr.ReadToEnd().Replace("\"", string.Empty).Trim();
            }
            string[] path = ctx.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
            string command = path.Length > 0 ? path[path.Length - 1] : string.Empty;
            string json;
            try
            {
                json = UEncrypt.Decrypt(body).TrimEnd('\0');
            }
            catch (Exception)
            {
                json = null;
            }
            // Every reply is HTTP 200, and failures show only in the "result" field of the
            // encrypted JSON.
            byte[] reply = Encoding.UTF8.GetBytes(Seal(Handle(command, json, ctx.Request.Headers["Authorization"])));
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = reply.Length;
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
        }

        /// <summary>runs a command on a decrypted body; returns the reply JSON before encryption</summary>
        public string Handle(string command, string json, string token)
        {
            JsonObject reply;
            lock (Sync)
            {
                try
                {
                    if (!handlers.TryGetValue(command, out Func<Request, JsonNode> handler))
                    {
                        throw new ServerError(ErrUnknownCmd);
                    }
                    JsonObject body;
                    try
                    {
                        body = JsonNode.Parse(json).AsObject();
                    }
                    catch (Exception)
                    {
                        throw new ServerError(ErrIllegal);
                    }
                    Request r = new Request(this, command, body, token);
                    r.Top["result"] = 0;
                    JsonNode data = handler(r);
                    // System.Text.Json lets a node have only one parent, so a node already inside
                    // another tree is cloned before it goes under "data".
                    if (data != null && data.Parent != null)
                    {
                        data = data.DeepClone();
                    }
                    r.Top["data"] = data ?? new JsonObject();
                    reply = r.Top;
                }
                catch (ServerError e)
                {
                    // A ServerError keeps the code it was thrown with and its optional payload,
                    // while any other exception is logged and answered as ErrUnknown.
                    reply = new JsonObject { ["result"] = e.Result, ["data"] = e.Reply ?? new JsonObject() };
                }
                catch (Exception e)
                {
                    Console.WriteLine("[server] " + command + ": " + e);
                    reply = new JsonObject { ["result"] = ErrUnknown, ["data"] = new JsonObject() };
                }
            }
            string text = reply.ToJsonString(jsonOut);
            Console.WriteLine("[server] " + command + " -> " + text);
            return text;
        }

        // the client's zero padding leaves NULs after the JSON, as the real server's replies did
        static string Seal(string json)
        {
            return UEncrypt.Encrypt(json);
        }

        static string FindStreamingAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "StreamingAssets");
                    if (Directory.Exists(path))
                    {
                        return path;
                    }
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");
        }
    }
}
