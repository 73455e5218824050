/*
 * Holds one competition entry shown to the player: a dress name, the owner's id and nickname, a
 * vote count, a rank and the clothes the dress is made of. Other match code fills it from server
 * replies. It uses the plain setters, or SetMListPush, which turns a JSON array of cloth ids into
 * cloth models.
 */
using System.Collections.Generic;
using Game.ModleMate;
using SimpleJSON;

namespace Game.Match
{
    public class Competition
    {
        /// <summary>
        /// Starts as an empty list in the constructor. The MListPush setter swaps in another list
        /// object rather than copying it, so a later SetMListPush clears whatever list was
        /// assigned.
        /// </summary>
        List<ClothModle> mListPush;//推送列表
        string name;//赛装名称
        int voted;
        int rank;
        string votedId;
        string nameNick;
        int isVotes;//是否投票
        int rankPercent;//排名百分比
        public Competition()
        {
            mListPush = new List<ClothModle>();
        }
        public List<ClothModle> MListPush
        {
            get
            {
                return mListPush;
            }
            set
            {
                mListPush = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public int Voted
        {
            get
            {
                return voted;
            }
            set
            {
                voted = value;
            }
        }
        public int Rank
        {
            get
            {
                return rank;
            }
            set
            {
                rank = value;
            }
        }
        public string VotedId
        {
            get
            {
                return votedId;
            }
            set
            {
                votedId = value;
            }
        }
        public string NameNick
        {
            get
            {
                return nameNick;
            }
            set
            {
                nameNick = value;
            }
        }

        public int IsVotes
        {
            get
            {
                return isVotes;
            }
            set
            {
                isVotes = value;
            }
        }

        public int RankPercent
        {
            get
            {
                return rankPercent;
            }
            set
            {
                rankPercent = value;
            }
        }

        /// <summary>
        /// Rebuilds the cloth list in place from an array of cloth ids. A null array leaves it
        /// empty, and ids for which the cloth manager returns null are dropped: [3, 99, 7] with 99
        /// unknown yields two models, in order.
        /// </summary>
        public void SetMListPush(JSONArray arr)
        {
            if (mListPush == null)
            {
                mListPush = new List<ClothModle>();
            }
            else
            {
                mListPush.Clear();
            }
            int arrCount = arr == null ? 0 : arr.Count;
            ClothModle cm;
            for (int i = 0; i < arrCount; i++)
            {
                cm = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(arr[i].AsInt);
                if (cm != null)
                {
                    mListPush.Add(cm);
                }
            }
        }
    }
}
