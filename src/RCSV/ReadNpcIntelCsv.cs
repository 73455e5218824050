/*
 * Loads NPC intelligence unlock rules from NpcIntelUnlock.csv into a static dictionary keyed by
 * NPC id and shared by all instances. Each data row becomes one instance holding the id, the name,
 * four unlock conditions and an optional cloth award with its id. Each condition has two trade
 * goods, each with id, rate and amount, plus a coin cost. ReadNpcInt loads only once; later calls
 * return at once, even if an earlier load found no rows.
 */
using System.Collections.Generic;
using Game.Tool;
using Game.Award;
using static TradeVersion;
namespace RCSV
{    
    public class ReadNpcIntelCsv
    {
        public string npcId;
        public string npcName;
        public UnlockCond[] conds;
        public IAwardType awardCloth;
        public int awardId;

        public static Dictionary<string, ReadNpcIntelCsv> intelligence;
        public Dictionary<string, ReadNpcIntelCsv> Intelligence
        {
            get { return intelligence; }
        }
        public void ReadNpcInt()
        {
            if (intelligence != null)
            {
                return;
            }
            intelligence = new Dictionary<string, ReadNpcIntelCsv>();
            
            string[] records = StreamTool.LoadStreamingText("NpcIntelUnlock.csv");

            // The first two lines are headers, and data starts at index 2. With two or fewer lines
            // the dictionary stays empty.
            if (records == null || records.Length <= 2)
            {
                return;
            }

            for (int i = 2; i < records.Length; i++)
            {
                // An empty line ends reading, so rows after it are never loaded.
                if(string.IsNullOrEmpty(records[i]))
                {
                    return;
                }
                string[] fields = records[i].Split(',');


                ReadNpcIntelCsv npc = new ReadNpcIntelCsv();

                npc.npcId = fields[0];
                npc.npcName = fields[1];
                npc.conds = new UnlockCond[4];

                for (int j = 0; j < npc.conds.Length; j++)
                {
                    npc.conds[j].teadeGens = new TeadeGen[2];
                    // Each condition spans 8 columns from column 2: condition j reads columns 8j+2
                    // to 8j+7 and its coin at 8j+9. For example, j = 3 reads 26 to 31 and coin 33,
                    // and columns 34 and 35 then hold the award type and id.
                    int idx = j * 8;

                    npc.conds[j].teadeGens[0].Id = fields[idx + 2];
                    npc.conds[j].teadeGens[0].rate = tryParse(fields[idx + 3]);
                    npc.conds[j].teadeGens[0].Num = fields[idx + 4];

                    npc.conds[j].teadeGens[1].Id = fields[idx + 5];
                    npc.conds[j].teadeGens[1].rate = tryParse(fields[idx + 6]);
                    npc.conds[j].teadeGens[1].Num = fields[idx + 7];

                    npc.conds[j].coin = tryParse(fields[idx + 9]);
                }
                npc.awardCloth = null;

                if (fields[34] == "cloth")
                {
                    npc.awardCloth = AwardMgr.Get(eAwardType.eCloth);
                }
                npc.awardId = tryParse(fields[35]);
                // A repeated npc id makes Add throw.
                intelligence.Add(npc.npcId, npc);
            }
        }

        static int tryParse(string s)
        {
            // Unparsable or empty text yields 0.
            int i = 0;
            int.TryParse(s, out i);
            return i;
        }
    }
}
