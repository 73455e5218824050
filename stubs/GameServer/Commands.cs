// Part of the game server stand-in (not the real server): the commands. Every public method
// "public JsonNode <command>(Request r)" of the partial class Commands answers the command of that name:
// it returns the reply's data (null = {}) or throws ServerError(result). Features add theirs in their own files.
// This file: start-up, account and session.
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Commands
    {
        public const int ErrPlatform = 19003;  // 平台认证错误
        public const int ErrLogin = 19102;     // 登录错误

        readonly Server server;

        public Commands(Server server)
        {
            this.server = server;
        }

        // {key, mode} → the stand-in's own address
        public JsonNode get_game_server_info(Request r)
        {
            return new JsonObject { ["ip"] = server.Ip, ["port"] = server.Port.ToString() };
        }

        // {client_version, channel, paltform_id} → the client's own version, so nothing is updated;
        // download_url ends ".../<channel>/<version>/": CheckOBBCallback strips two levels to ".../res/<channel>"
        public JsonNode check_version(Request r)
        {
            string version = r.Str("client_version");
            string res = "http://" + server.Ip + ":" + server.Port + "/res/" + r.Str("channel") + "/" + version + "/";
            return new JsonObject { ["version"] = version, ["download_url"] = res, ["install_url"] = res + "game.apk" };
        }

        public JsonNode get_announcement(Request r)
        {
            return new JsonObject { ["msg"] = server.Notice };
        }

        // {devjson}, sent once the SDK is up; the client reads no answer
        public JsonNode activate_game(Request r)
        {
            return null;
        }

        // {session_id, channel, devjson}: the session names the SDK account; a new one gets a new uid
        public JsonNode nortevex_SDK(Request r)
        {
            string session = r.Str("session_id");
            if (string.IsNullOrEmpty(session))
            {
                throw new ServerError(ErrPlatform);
            }
            if (!server.Sessions.TryGetValue(session, out string uid))
            {
                uid = server.NewUid();
                server.Sessions[session] = uid;
            }
            Player player = server.SignIn(uid);
            return new JsonObject { ["uid"] = uid, ["token"] = player.token };
        }

        // {username, password}: only accounts given to the server at its start
        public JsonNode login(Request r)
        {
            if (!server.Accounts.TryGetValue(r.Str("username"), out Account account) || account.Password != r.Str("password"))
            {
                throw new ServerError(ErrLogin);
            }
            Player player = server.SignIn(account.Uid);
            return new JsonObject { ["account_id"] = account.Uid, ["token"] = player.token };
        }

        // {username, password, operation_id, key_id}: key_id is an activation key; the stand-in holds
        // no keys, so every key is wrong and no registration passes
        public JsonNode new_register(Request r)
        {
            throw new ServerError(ErrPlatform);
        }

        // {uid, token}: the token must be the one last given to this player; a new one replaces it
        public JsonNode heart_beat(Request r)
        {
            Player player = r.Player;
            if (r.Str("token") != player.token)
            {
                throw new ServerError(Request.ErrExpired);
            }
            player.token = Guid.NewGuid().ToString("N");
            return new JsonObject
            {
                ["new_token"] = player.token,
                ["server_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                ["is_vindicate"] = 0,
                ["big_horn"] = server.BigHorn
            };
        }
    }
}
