/*
 * Resolves the name, stand image and picture a dialog tree line shows by replacing marker values.
 * For names, "主角" becomes the localized text under key 21057. For stands, "主角" becomes empty.
 * Compare turns "-1" into the current NPC's value and null or empty into an empty string.
 */
using Game.ModleMate;

namespace Game.Logic
{
    public class Diclogs
    {
        public static string NpcName(string treesNpcName,string currNpcName)
        {
            if (treesNpcName == "主角")
                return Singleton<Language>.Instance.Get("21057");

            return Compare(treesNpcName, currNpcName);
        }
        public static string NpcStand(string treesStand,string currNpcStand)
        {
            if (treesStand == "主角")
                return string.Empty;
            return Compare(treesStand, currNpcStand);
        }
        public static string NpcPic(string treesPic)
        {
            if (treesPic == "0")
                return string.Empty; 
            return treesPic;
        }

        /// <summary>
        /// Any other value1 is returned unchanged, so Compare("-1", "X") gives "X" and Compare("Y",
        /// "X") gives "Y".
        /// </summary>
        private static string Compare(string value1,string value2)
        {
            if (value1 == "-1")
            {//取对话选项对应NPC的名字
                return value2;
            }
            if (value1 == string.Empty || value1 == null)
            {
                return string.Empty;
            }
            return value1;
        }
    }
}
