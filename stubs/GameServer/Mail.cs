// Part of the game server stand-in (not the real server): the mailbox. Each player keeps
// its mail; a new account starts with a welcome mail carrying an attachment and a letter without one.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Mail
    {
        public string id;
        public string title;
        public string content;
        public string send_time = DateTime.Now.ToString("yyyy-MM-dd");
        // attachments: type (as the tasks' gifts), id, num
        public List<string[]> extra = new List<string[]>();
        public bool claimed;
        // shown in the mailbox at least once
        public bool seen;
    }

    public partial class Player
    {
        public List<Mail> mails = new List<Mail>
        {
            new Mail
            {
                id = "1", title = "Welcome to the season",
                content = "【Welcome】\nThe ballrooms are open. Here is a little something to start with.",
                extra = { new[] { "coin", "0", "1000" }, new[] { "diamond", "0", "50" } }
            },
            new Mail { id = "2", title = "A note from Mira", content = "Visit the wardrobe before your first party." }
        };

        // the hub's red dot: a mail not yet shown or an attachment not yet claimed
        public bool UnreadMail
        {
            get { return mails.Exists(m => !m.seen || m.extra.Count > 0 && !m.claimed); }
        }
    }

    public partial class Commands
    {
        public const int ErrMailNone = 70002;     // 礼物不存在
        public const int ErrMailClaimed = 62001;  // 礼物已领取

        // the hub's red dot of the mailbox
        partial void PushMail(Player p, ref int on)
        {
            on = p.UnreadMail ? 1 : 0;
        }

        // {uid} → mail_list[{id, title, content, send_time, receiver_id ("-1" = attachment not claimed),
        // ExtraNor (language id of the claim button, with attachments), extra_data[{extra_type, extra_num, extra_id}]}]
        public JsonNode get_mail_list(Request r)
        {
            Player p = r.Player;
            JsonArray list = new JsonArray();
            foreach (Mail m in p.mails)
            {
                m.seen = true;
                JsonArray extra = new JsonArray();
                foreach (string[] e in m.extra)
                {
                    extra.Add(new JsonObject { ["extra_type"] = e[0], ["extra_id"] = e[1], ["extra_num"] = e[2] });
                }
                JsonObject mail = new JsonObject
                {
                    ["id"] = m.id, ["title"] = m.title, ["content"] = m.content, ["send_time"] = m.send_time,
                    ["receiver_id"] = m.claimed ? p.uid : "-1", ["extra_data"] = extra
                };
                if (m.extra.Count > 0)
                {
                    mail["ExtraNor"] = "21155";
                }
                list.Add(mail);
            }
            return new JsonObject { ["mail_list"] = list };
        }

        // {uid, mail_id}: the mail's attachments are given, once
        public JsonNode read_mail(Request r)
        {
            Player p = r.Player;
            Mail m = p.mails.Find(x => x.id == r.Str("mail_id"));
            if (m == null)
            {
                throw new ServerError(ErrMailNone);
            }
            if (m.claimed)
            {
                throw new ServerError(ErrMailClaimed);
            }
            TaskAward(p, m.extra);
            m.claimed = true;
            return null;
        }

        // {uid, mail_id[]}: those mails are removed
        public JsonNode delete_mail(Request r)
        {
            if (!(r.Body["mail_id"] is JsonArray ids))
            {
                throw new ServerError(Request.ErrParams);
            }
            foreach (JsonNode id in ids)
            {
                r.Player.mails.RemoveAll(m => m.id == (string)id);
            }
            return null;
        }
    }
}
