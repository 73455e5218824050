/*
 * Parses one comma-separated Quest.csv row into a task record by fixed column positions. It reads
 * the id and name, the describe and prompt texts with marker characters converted, three talk ids,
 * a push NPC id and exp. It also reads three dance ids, three conditions and three rewards. A row
 * with one column or fewer keeps defaults; any longer row must have at least 78 columns, since
 * column 77 is indexed.
 */
namespace Game.ModleMate
{
    public class TaskTable
    {
        private int id;
        private string name;
        private string describe;
        private string prompt;
        private string receiveTalkId;
        private string finishTalkId;
        private string conditionTalkId;
        private string isPushNpcId;
        private int[] arrDance;
        public int Type;
        public TaskCondition[] conditionArray;
        public RewardTask[] RewardArray;
        private string exp;

        public TaskTable(string taskStr)
        {
            arrDance = new int[3];
            string[] columns = taskStr.Split(',');
            // A blank or comma-free line gives one column; the record keeps id 0, zeroed dance
            // slots and null condition and reward arrays.
            if (columns.Length <= 1)
            {
                return;
            }
            int.TryParse(columns[0], out id);
            int danceId = 0;
            int.TryParse(columns[63], out danceId);
            arrDance[0] = danceId;
            int.TryParse(columns[64], out danceId);
            arrDance[1] = danceId;
            int.TryParse(columns[65], out danceId);
            arrDance[2] = danceId;
            name = columns[1];
            describe = columns[38];
            if (!string.IsNullOrEmpty(describe))
            {
                describe = ReplaceMarks(describe);
            }
            prompt = columns[39];
            if (!string.IsNullOrEmpty(prompt))
            {
                prompt = ReplaceMarks(prompt);
            }
            receiveTalkId = columns[40];
            finishTalkId = columns[41];
            conditionTalkId = columns[42];
            isPushNpcId = columns[77];
            exp = columns[66];

            //任务条件，每个条件占5列
            conditionArray = new TaskCondition[3];
            for (int i = 0; i < 3; i++)
            {
                // Conditions start at column 17 and take five columns each, of which the first two
                // are read: 17/18, 22/23 and 27/28.
                int start = 17 + i * 5;
                TaskCondition condition = new TaskCondition();
                condition.conditionNum = columns[start];
                condition.conditionTex = columns[start + 1];
                conditionArray[i] = condition;
            }

            //任务奖励，每个奖励占3列：类型、ID、数量
            RewardArray = new RewardTask[3];
            for (int i = 0; i < 3; i++)
            {
                // Rewards start at column 67 and take three columns each: type, id and count at
                // 67, 70 and 73.
                int start = 67 + i * 3;
                RewardTask reward = new RewardTask();
                reward.rewardId = columns[start + 1];
                reward.RewardNum = columns[start + 2];
                reward.Rewardtype = columns[start];
                RewardArray[i] = reward;
            }
        }

        /// <summary>
        /// The order matters: '&amp;' becomes a newline before '@' becomes '&amp;', so
        /// "a|b&amp;c@d" yields "a,b", a line break, then "c&amp;d". A literal backslash-n also
        /// becomes a newline, and '^' becomes a comma.
        /// </summary>
        private static string ReplaceMarks(string text)
        {
            return text.Replace('|', ',').Replace('&', '\n').Replace('@', '&').Replace("\\n", "\n").Replace('^', ',');
        }

        public int Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Describe
        {
            get { return describe; }
        }

        public string Prompt
        {
            get { return prompt; }
        }

        public string ReceiveTalkId
        {
            get { return receiveTalkId; }
        }

        public string FinishTalkId
        {
            get { return finishTalkId; }
        }

        public string ConditionTalkId
        {
            get { return conditionTalkId; }
        }

        public string IsPushNpcId
        {
            get { return isPushNpcId; }
        }

        public string Exp
        {
            get { return exp; }
        }

        public int DanceID()
        {
            return arrDance[0];
        }

        /// <summary>
        /// True when any of the three dance slots equals danceId; blank dance columns hold 0.
        /// </summary>
        public bool isDanceGet(int danceId)
        {
            for (int i = 0; i < 3; i++)
            {
                if (arrDance[i] == danceId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
