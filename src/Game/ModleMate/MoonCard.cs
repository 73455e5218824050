/*
 * Reads MoonCard.csv into a static map from id to MoonCard and serves lookups from it. GetMoonCard
 * triggers the load on each call, and the load returns at once after the map exists. If the file
 * is missing or holds only its two header lines, the map stays null and lookups return null. In
 * that case the load is tried again on the next call.
 */
using System.Collections.Generic;
using Game.Tool;

namespace Game.ModleMate{
	public class MoonCard : Metadata{
        public MoonCard(int _id,string _name,string _text,string _icon)
        {
            id = _id;
            name = _name;
            text = _text;
			icon = _icon;
        }

        /// <summary>
        /// This lowercase id is separate from the inherited Id, which MoonCard never sets, so Id
        /// stays 0.
        /// </summary>
        public int id { get; private set; }
        public string name { get; private set; }
        public string text { get; private set; }
		public string icon { get; private set; }
    
		
	}

    public class MoonCards :Metadata{

        static  Dictionary<int, MoonCard> mooncardMap = null;

        public MoonCards()
        {
 
        }

        static void MoonCardsIO()
        {
            if (mooncardMap != null)
                return;
            string[] strAffix = Game.Tool.StreamTool.LoadStreamingText("MoonCard.csv");
            if (strAffix == null || strAffix.Length<=2)
                return;
            int length = strAffix.Length;
            // The map is created before parsing. A file whose data rows are all blank or too short
            // still counts as loaded and gives an empty map.
            mooncardMap = new Dictionary<int, MoonCard>();
            // Starts at 2 to skip the two header lines.
            for (int i = 2; i < length; i++)
            {
                if (string.IsNullOrEmpty(strAffix[i]))
                    continue;
                string[] str = strAffix[i].Split(',');
                // The icon comes from column 40, so rows with fewer than 41 columns are skipped.
                if (str.Length < 41)
                    continue;
                int ids = 0;
                int.TryParse(str[0], out ids);
                string names = str[1];
                string texts = str[2];
                string icons = str[40];
                MoonCard tmp = new MoonCard(_id:ids,
                                            _name:names,
                                            _text:texts,
											_icon:icons);
                // A repeated id keeps its first row. An unparsable id becomes 0.
                if (mooncardMap.ContainsKey(ids))
                    continue;
                mooncardMap.Add(ids,tmp);
            }
        }
        public static  MoonCard GetMoonCard(int id)
        {
            MoonCardsIO();
            MoonCard moons=null;
            if (mooncardMap != null)
                mooncardMap.TryGetValue(id, out moons);
            return moons;
        }
    }
}
