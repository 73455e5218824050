/*
 * Holds the ranked-match lists that a friend panel shows, and a shared cache of Competition
 * entries keyed by VotedId that GetCompetitionFriendForeLoop hands out. The HTTP callbacks parse a
 * JSON object of entries keyed by ID, fill cached entries in place, sort them by Rank and raise
 * the "CompetitionFriendSmg" event: 0 means a list is ready to show and 1 means a vote result
 * arrived. CompetitionType must be set before the lists are read, because CompetitionFriendList
 * and CountFriend pick the friend list or the ranking list from it. Because entries are cached, an
 * object that the UI holds stays the same one that later responses update.
 */
namespace Game.Match
{
    using System.Collections.Generic;
    using UnityEngine;
    using SimpleJSON;
    /// <summary>
    /// 获取排位赛好友列表
    /// </summary>
    public class GetCompetitionFriend
    {
        public enum ECompetitionType
        {
            /// <summary>
            /// 空
            /// </summary>
            None,
            /// <summary>
            /// 好友
            /// </summary>
            Friend,
            /// <summary>
            /// 排名
            /// </summary>
            Ranking,
        }
        /// <summary>
        /// Sorts entries by Rank in ascending order, so rank 1 comes before rank 2 and an entry
        /// with rank -1 comes before both.
        /// </summary>
        public class Compare : IComparer<Competition>
        {
            int IComparer<Competition>.Compare(Competition x, Competition y)
            {
                return x.Rank - y.Rank;
            }
        }
        /// <summary>
        /// Cache of every Competition that GetCompetitionFriendForeLoop has created, matched by
        /// VotedId. Nothing here removes entries, so the friend list, the ranking list and the UI
        /// can all hold the same object for one ID.
        /// </summary>
        static List<Competition> mCompetitionFriendLoop = new List<Competition>();
        /// <summary>
        /// 竞赛排名服务器发送成功
        /// </summary>
        static int error;
        /// <summary>
        /// Chooses which of the two lists below the public properties expose. It starts as None
        /// until the UI sets it.
        /// </summary>
        static ECompetitionType competitionType;
        static List<Competition> mCompetitionFriendList = new List<Competition>();
        static List<Competition> mCompetitionRankingList = new List<Competition>();

        /// <summary>
        /// 500 error -666排位赛开启时间已结束
        /// </summary>
        public static int Error
        {
            get
            {
                return error;
            }
        }
        /// <summary>
        /// Returns the list that matches CompetitionType, or null when the type is None.
        /// </summary>
        public static List<Competition> CompetitionFriendList
        {
            get
            {
                if (competitionType == ECompetitionType.Friend)
                {
                    return mCompetitionFriendList;
                }
                else if (competitionType == ECompetitionType.Ranking)
                {
                    return mCompetitionRankingList;
                }
                return null;
            }
        }
        /// <summary>
        /// Uses the same choice as CompetitionFriendList, but returns 0 instead of null when the
        /// type is None.
        /// </summary>
        public static int CountFriend
        {
            get
            {
                if (competitionType == ECompetitionType.Friend)
                {
                    return mCompetitionFriendList.Count;
                }
                else if (competitionType == ECompetitionType.Ranking)
                {
                    return mCompetitionRankingList.Count;
                }
                return 0;
            }
        }
        /// <summary>
        /// 请求类型：好友列表或排名列表
        /// </summary>
        public static ECompetitionType CompetitionType
        {
            get { return competitionType; }
            set { competitionType = value; }
        }
        /// <summary>
        /// 好友列表
        /// </summary>
        /// <param name="smg"></param>
        /// <param name="value"></param>
        public static void CompetitionFriendSmg(string smg, int value)
        {
            Debug.Log(smg);
            // The status is stored before any parsing so listeners can read Error. On a nonzero
            // status the list keeps its old contents and the event at the end still fires.
            error = value;
            if (error == 0)
            {
                mCompetitionFriendList.Clear();
                Debug.Log(UserPlayer.Instance.uid);
          
                // The player's own cached entry goes in first only when it already holds cloth
                // items from an earlier fill. Otherwise the player shows up only if the server
                // returns their ID.
                Competition competitionSelf = GetCompetitionFriendForeLoop(UserPlayer.Instance.uid);
                if (competitionSelf.MListPush.Count > 0)
                {
                    mCompetitionFriendList.Add(competitionSelf);
                }
            
                // The data node is a JSON object keyed by ID. Each child gives dress (with
                // cloth_list and name), nickname, rank, voted, is_voted and rank_percent. When
                // there are no keys the length is 0 and only the self entry, if any, remains.
                var getData = JSONNode.Parse(smg)[HttpKeys.Key_data];
                JSONClass data = (JSONClass)getData;
                string[] key = data.Keys();   //根据id获取数据
                int length = key == null ? 0 : key.Length;
                for (int i = 0; i < length; i++)
                {
                    // Because entries come from the cache, a friend seen before keeps the same
                    // object and its fields are overwritten in place.
                    Competition competition = GetCompetitionFriendForeLoop(key[i]);
                    JSONNode dataChild = getData[key[i]];
                    competition.VotedId = key[i];
                    JSONNode cloth_list = dataChild["dress"];
                    competition.SetMListPush(cloth_list["cloth_list"].AsArray);
                    competition.Name = (string)cloth_list["name"];
                    competition.NameNick = (string)dataChild["nickname"];
                    competition.Rank = dataChild["rank"].AsInt;
                    competition.Voted = dataChild["voted"].AsInt;
                    competition.IsVotes = dataChild["is_voted"].AsInt;
                    competition.RankPercent = dataChild["rank_percent"].AsInt;
                    // If the server also returns the player's own ID, the cached object is added
                    // only once.
                    if (!mCompetitionFriendList.Contains(competition))
                    {
                        mCompetitionFriendList.Add(competition);
                    }
                }
                // The sort runs after the self entry was added, so that entry moves to the place
                // its Rank gives it and does not stay first.
                mCompetitionFriendList.Sort(new Compare());
            }
            // Argument 0 tells the listener to rebuild the shown list. It is sent whether or not
            // the request succeeded.
            Singleton<EventDispatch>.Instance.TriggerEvent("CompetitionFriendSmg", 0);
        }
        /// <summary>
        /// 排名列表
        /// </summary>
        /// <param name="smg"></param>
        /// <param name="value"></param>
        public static void CompetitionRankingSmg(string smg, int value)
        {
            Debug.Log(smg);
            error = value;
            if (error == 0)
            {
                mCompetitionRankingList.Clear();
                // Unlike the friend handler, this one adds no self entry first. The player appears
                // here only when the response lists them.
                var getData = JSONNode.Parse(smg)[HttpKeys.Key_data];
                JSONClass data = (JSONClass)getData;
                string[] key = data.Keys();
                int length = key == null ? 0 : key.Length;
                for (int i = 0; i < length; i++)
                {
                    Competition competition = GetCompetitionFriendForeLoop(key[i]);
                    JSONNode dataChild = getData[key[i]];
                    competition.VotedId = key[i];
                    JSONNode voted = dataChild["dress"];
                    competition.SetMListPush(voted["cloth_list"].AsArray);
                    competition.Name = (string)voted["name"];
                    competition.NameNick = (string)dataChild["nickname"];
                    competition.Rank = dataChild["rank"].AsInt;
                    competition.Voted = dataChild["voted"].AsInt;
                    competition.IsVotes = dataChild["is_voted"].AsInt;
                    competition.RankPercent = dataChild["rank_percent"].AsInt;
                    mCompetitionRankingList.Add(competition);
                }
                mCompetitionRankingList.Sort(new Compare());
            }
            // Raises the same event with argument 0 as the friend handler, so one listener serves
            // both list types.
            Singleton<EventDispatch>.Instance.TriggerEvent("CompetitionFriendSmg", 0);

        }
        /// <summary>
        /// 投票排名
        /// </summary>
        /// <param name="smg"></param>
        /// <param name="value"></param>
        public static void CompetitionVotedFriendSmg(string smg, int value)
        {
            Debug.Log(smg);
            error = value;
            // Argument 1 sends the listener to the vote-result path. No list is changed here.
            Singleton<EventDispatch>.Instance.TriggerEvent("CompetitionFriendSmg", 1);
        }
        /// <summary>
        /// Returns the cached object for an ID, or a new one with that VotedId. It never returns
        /// null.
        /// </summary>
        public static Competition GetCompetitionFriendForeLoop(string value)
        {
            // Searches the cache in a straight line by VotedId. A miss creates an entry with that
            // ID and caches it, so the next call with the same ID returns the same object and this
            // method does not return null.
            Competition mCompetition = null;
            int length = mCompetitionFriendLoop.Count;
            for (int i = 0; i < length; i++)
            {
                if (mCompetitionFriendLoop[i].VotedId.Equals(value))
                {
                    mCompetition = mCompetitionFriendLoop[i];
                    break;
                }
            }
            if (mCompetition == null)
            {
                mCompetition = new Competition();
                mCompetition.VotedId = value;
                mCompetitionFriendLoop.Add(mCompetition);
            }
            return mCompetition;
        }
    }
}
