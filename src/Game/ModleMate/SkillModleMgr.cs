/*
 * Loads skill rows from Skill.csv into a dictionary keyed by numeric id, behind a lazily created
 * single instance. The first access to Intante builds the dictionary and reads the file in one
 * pass, and GetSkill then answers lookups by id.
 */
using System;
using System.Collections.Generic;
using Game.ModleMate;
using Game.Tool;
namespace Game.ModleMate
{
    public class SkillModleMgr
    {
        //byte key摄影技巧
        Dictionary<int, Skill> dataDic;
        static string path;
        private static SkillModleMgr intante;
        /// <summary>
        /// The constructor is public, so extra instances can be created, and each one reads the
        /// file again into its own dictionary.
        /// </summary>
        public SkillModleMgr()
        {
            dataDic = new Dictionary<int, Skill>();
        
            SkillModleMgrInfo();
        }

        //instance
        public static SkillModleMgr Intante
        {
            get
            {
                if (intante == null)
                {
                    intante = new SkillModleMgr();
                }
                return intante;
            }
        }

        /// <summary>
        /// Gets the skill.
        /// </summary>
        /// <returns>The skill.</returns>
        /// <param name="id">Identifier.</param>
        public Skill GetSkill(int id)
        {
            // On a miss, TryGetValue leaves the default value of Skill in temp, and that default
            // is what the method returns.
            Skill temp;
            dataDic.TryGetValue(id, out temp);
            return temp;
        }


        private void SkillModleMgrInfo()
        {
       
            string[] tmpString = Game.Tool.StreamTool.LoadStreamingText("Skill.csv");
            // At least three lines are needed: two leading lines (a header at index 1) and one
            // data row. Anything shorter leaves the dictionary empty.
            if (tmpString == null||tmpString.Length<=2)
            { 
                return; 
            }
            Dictionary<string, int> dic = StreamTool.GetDataName(tmpString[1]);
            int count = tmpString.Length;
            for (int i = 2; i < count; i++)
            {
                if (string.IsNullOrEmpty(tmpString[i]))
                {
                    continue;
                }
                string[] arrayCsvString = tmpString[i].Split(',');
                int index = 0;
                // If column 0 does not parse as an int, index stays 0. Such rows are skipped
                // together with rows whose id really is 0, so 0 can never be a skill id.
                int.TryParse(arrayCsvString[0],out index);
                if (index ==0)
                {
                    continue;
                }

                Skill data = new Skill(index);

                data.Name = arrayCsvString[1];
                // Column 5 is read by position, so every non-empty data row needs at least six
                // comma-separated fields or this line throws IndexOutOfRangeException.
                data.SkillInfo = arrayCsvString[5];
                // When an id appears twice, the first row is kept.
                if (!dataDic.ContainsKey(index))
                {
                    dataDic.Add(index, data);
                }
           
            }


        }

    }



}
