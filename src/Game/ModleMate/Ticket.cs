/*
 * Loads ticket.csv into a static list of Ticket records and serves them by position or by id.
 * TicketsIO parses the data rows and sets a flag when it finishes, so later calls return at once.
 * GetTicketToID runs the load on demand. TicketLength and GetTicket read only what is already
 * loaded, and they report 0 or null before that.
 */
using UnityEngine;
using Game.Tool;
using System.Collections.Generic;

namespace Game.ModleMate{
    /// <summary>
    /// 奖券数据类
    /// </summary>
    public class Ticket:Metadata{
        private string textureId;
        private string name;
        private string brief;
        private int num;
        private int lottery_id;

		/// <summary>
		/// The first argument becomes Name and the last becomes TextureId. TicketsIO passes column
		/// 2 as the name and the trimmed column 4 as the texture id.
		/// </summary>
		public Ticket(string _name,int _id, int _lottery_id,string _textureId){
            name = _name;
            Id = _id;
			textureId = _textureId;
            lottery_id = _lottery_id;
        }

		public string TextureId{
			get{return textureId;}
		}

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Brief
        {
            get { return brief; }
            set { brief = value; }
        }
        public int  Num
        {
            get { return num; }
            set { num = value; }
        }

        public int Lottery_Id
        {
            get { return lottery_id; }
        }

    }

    /// <summary>
    /// 奖券拉取类，需要程序在调用筛选票种之来初始化；
    /// </summary>
    public class Tickets:Metadata{


        static List<Ticket> ticketArray=null;

        /// <summary>
        /// Set only after a full parse. A missing or too-short file leaves it false, so the load is
        /// tried again on a later call.
        /// </summary>
        static bool isFirst = false;
        public Tickets()
        {

        }

        public static void TicketsIO()
        {
			if (isFirst)
				return;
            string[] strAffix = StreamTool.LoadStreamingText("ticket.csv");
            if (strAffix == null || strAffix.Length<=2)
                return;
            int length = strAffix.Length;
            ticketArray = new List<Ticket>();
            // Starts at 2 to skip two header lines. Each data row needs at least five columns.
            for (int i = 2; i < length; i++)
            {
                if (string.IsNullOrEmpty(strAffix[i]))
                    continue;
                UnityEngine.Debug.Log(strAffix[i]);
                string[] str = strAffix[i].Split(',');
                int tickets = 0;
                int lottery = 0;
                int.TryParse(str[0], out tickets);
                int.TryParse(str[1], out lottery);

                // Drops the final character of column 4 before using it as the texture id, so this
                // field must not be empty.
                string sname=str[4].Remove(str[4].Length - 1, 1);

                string textures=str[2];
                Ticket tic = new Ticket(textures,tickets,lottery,sname);
                // The order of the replacements matters. For example, "a|b&c@d" becomes "a,b",
                // newline, "c&d": the '&' becomes a newline first, and only then does '@' become a
                // literal '&'. The two-character sequence backslash-n also becomes a newline.
                tic.Brief = str[3].Replace('|',',').Replace('&','\n').Replace('@', '&').Replace("\\n", "\n").Replace('^', ',');
                ticketArray.Add(tic);
            }
			isFirst = true;
        }

        public static int TicketLength()
        {
            if (ticketArray == null)
                return 0;
            return ticketArray.Count;
        }

        public static Ticket GetTicket(int index)
        {
            // Returns null before any load and for any index at or past the end.
            if (ticketArray == null || ticketArray.Count <= index)
                return null;
            return ticketArray[index];
        }

        public static Ticket GetTicketToID(int  id)
        {
            if(!isFirst)
                TicketsIO();
            Ticket tic = null;
            if (ticketArray != null)
            {
                int count = ticketArray.Count;
                // Linear search. When ids repeat, the first ticket in file order wins.
                for (int i = 0; i < count; i++)
                {
                    if (ticketArray[i].Id == id)
                    {
                        tic = ticketArray[i];
                        break;
                    }
                }
            }
            return tic;
        }




    }
}
