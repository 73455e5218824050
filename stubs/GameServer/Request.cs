// Part of the game server stand-in (not the real server): one decoded request, and the error answer.
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Request
    {
        public const int ErrParams = 90005;   // 请求参数错误
        public const int ErrExpired = 19001;  // 登录失效
        public const int ErrNoUid = 19002;    // uid不能为空

        public Server Server;
        public string Command;
        public JsonObject Body;
        // Authorization header ("Login" before sign-in)
        public string Token;
        // the reply being built: "result" and "data" are set by the server, a command may add other top-level keys
        public JsonObject Top = new JsonObject();

        public Request(Server server, string command, JsonObject body, string token)
        {
            Server = server;
            Command = command;
            Body = body;
            Token = token;
        }

        public string Uid
        {
            get { return Body["uid"] == null ? string.Empty : Str("uid"); }
        }

        /// <summary>the player of the body's uid</summary>
        public Player Player
        {
            get
            {
                if (string.IsNullOrEmpty(Uid))
                {
                    throw new ServerError(ErrNoUid);
                }
                if (!Server.Players.TryGetValue(Uid, out Player player))
                {
                    throw new ServerError(ErrExpired);
                }
                return player;
            }
        }

        /// <summary>a body field as text; a missing field answers 90005</summary>
        public string Str(string key)
        {
            JsonNode node = Body[key];
            if (node == null)
            {
                throw new ServerError(ErrParams);
            }
            if (node is JsonValue v && v.TryGetValue(out string s))
            {
                return s;
            }
            return node.ToJsonString();
        }

        /// <summary>a body field as a number; missing or not a number answers 90005</summary>
        public int Int(string key)
        {
            if (!int.TryParse(Str(key), out int value))
            {
                throw new ServerError(ErrParams);
            }
            return value;
        }
    }

    /// <summary>thrown by a command: the reply carries this result (and data, if given)</summary>
    public class ServerError : Exception
    {
        public int Result;
        public JsonNode Reply; // the data of the error reply

        public ServerError(int result, JsonNode data = null) : base("result " + result)
        {
            Result = result;
            Reply = data;
        }
    }
}
