/*
 * Caches the player's own competition state from the get_player_competition reply in static fields
 * and exposes them through static properties. CompetitionDressSmg parses the reply, copies
 * counters and flags, and rebuilds three id lists. It then pushes the dress into UserPlayer and
 * into the player's own Competition entry, and fires GetCompetitionDress with 0 whatever the error
 * code. PriceChangeRank reads the price of the next dress change from a ';'-separated config value
 * indexed by RandomClothTimes, so raising that counter moves to the next step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using Game.ModleMate;
using Game.Tool;


namespace Game.Match
{
    public class SetCompetitionDressSmg
    {
        private static int randomClothTimes;
        private static int buyPushTimes;
        private static int moneyCompetition;
        private static int rank;
        private static int moneyCompetitionRank;
        private static int votedNormal;
        private static int votedRriend;
        /// <summary>
        /// The three id lists are created once, then cleared and refilled on each successful reply,
        /// so code holding a reference from a property sees the new contents.
        /// </summary>
        private static List<int> voteFriendList = new List<int>();

        private static List<int> clothListDress = new List<int>();
        private static string name;
        private static List<int> clothList = new List<int>();
        /// <summary>
        /// Also changed by other code between replies: GetCompetitionPush adds to it after a vote,
        /// and the match panel sets it to 100.
        /// </summary>
        private static int pushRemains;//推送剩余次数
        private static int ticket;//票数
        private static int rankPercent;//排名百分比
        private static int error;

        private static bool isCompetitionOpen;//比赛是否开放
        private static bool isCompetitionRank;//比赛排名是否开启

        public static int RandomClothTimes
        {
            get
            {
                return SetCompetitionDressSmg.randomClothTimes;
            }
            set
            {
                randomClothTimes = value;
            }
        }
        public static int BuyPushTimes
        {
            get
            {
                return buyPushTimes;
            }
        }
        public static int MoneyCompetition
        {
            get
            {
                return moneyCompetition;
            }
        }
        public static int Rank
        {
            get
            {
                return rank;
            }
        }
        public static int MoneyCompetitionRank
        {
            get
            {
                return SetCompetitionDressSmg.moneyCompetitionRank;
            }
        }

        public static int VotedNormal
        {
            get
            {
                return votedNormal;
            }
        }
        public static List<int> VoteFriendList
        {
            get
            {
                return voteFriendList;
            }
           
        }
        public static int VotedRriend {
            get {
                return votedRriend;
            }
        }
        public static List<int> ClothListDress
        {
            get
            {
                return clothListDress;
            }
        }
        public static string Name
        {
            get
            {
                return name;
            }
        }
        public static List<int> ClothList
        {
            get
            {
                return clothList;
            }
        }
        public static int PushRemains {
            get {
                return pushRemains;
            }
            set {
                pushRemains = value;
            }
        }

        public static int Ticket
        {
            get
            {
                return ticket;
            }
            set
            {
                ticket = value;
            }
        }
        public static int RankPercent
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
        public static int Error
        {
            get
            {
                return error;
            }
        }
        /// <summary>
        /// Picks the entry at index RandomClothTimes, falling back to the last entry once the index
        /// runs past the end; with three entries and RandomClothTimes 5 it uses entry 2. Any
        /// exception while reading or splitting the value returns 100.
        /// </summary>
        public static int PriceChangeRank()
        {
            try
            {
                string smg = ZhLanguage.GetVariable("competition_random_price");
                string[] smgArray = smg.Split(';');
                if (smgArray.Length <= randomClothTimes)
                {
                    return FontTool.tryParse(smgArray[smgArray.Length - 1]);
                }
                else
                {
                    return FontTool.tryParse(smgArray[randomClothTimes]);
                }
            }
            catch
            {
                return 100;
            }
        }

        public static bool IsCompetitionOpen
        {
            get
            {
                return isCompetitionOpen;
            }
        }
        public static bool IsCompetitionRank
        {
            get
            {
                return isCompetitionRank;
            }
        }

        /// <summary>
        /// Handles the get_player_competition reply. Nothing but the error code changes when _error
        /// is non-zero, so listeners should check Error before reading the properties.
        /// </summary>
        public static void CompetitionDressSmg(string smg, int _error)
        {
            Debug.Log(smg);
            EventDispatch ev = Singleton<EventDispatch>.Instance;
            error = _error;
            if (error == 0)
            {
                JSONNode smgData = JSONNode.Parse(smg);
                JSONNode data = smgData[HttpKeys.Key_data];
                randomClothTimes = data["random_cloth_times"].AsInt;
                buyPushTimes = data["buy_push_times"].AsInt;
                moneyCompetition = data["money_competition"].AsInt;
                // Mirrors the competition money onto the player object, so UI that reads
                // UserPlayer.NMatch shows the new amount.
                UserPlayer.Instance.NMatch = moneyCompetition;
                rank = data["rank"].AsInt;
                moneyCompetitionRank = data["money_competition_rank"].AsInt;
                rankPercent = data["rank_percent"].AsInt;
                votedRriend = data["voted_normal"].AsInt;
                votedNormal = data["voted_friend"].AsInt;
                ticket = data["ticket"].AsInt;
                name = data["dress"]["name"];
                pushRemains = data["push_remains"].AsInt;
                // The two flags are true only when the server sends exactly 1.
                isCompetitionOpen = data["is_open"].AsInt==1;
                isCompetitionRank = data["is_open_long_time"].AsInt == 1;
                // A missing array counts as empty, so each list ends up cleared rather than
                // keeping old ids.
                JSONArray smg_voteFriendList = data["vote_friend_list"].AsArray;
                int voteFriendListCoun=smg_voteFriendList==null?0:smg_voteFriendList.Count;
                voteFriendList.Clear();
                for (int i = 0; i < voteFriendListCoun; i++)
                {
                    voteFriendList.Add(smg_voteFriendList[i].AsInt);
                }
                smg_voteFriendList = data["dress"]["cloth_list"].AsArray;
                voteFriendListCoun = smg_voteFriendList == null ? 0 : smg_voteFriendList.Count;
                clothListDress.Clear();
                for (int i = 0; i < voteFriendListCoun; i++)
                {
                    clothListDress.Add(smg_voteFriendList[i].AsInt);
                }
                // The player's match clothes are set from the dress ids before the Competition
                // entry below takes that ClothMatchList as its cloth list.
                UserPlayer.Instance.muserMatch.SetClothMatchList(clothListDress);

                smg_voteFriendList = data["cloth_list"].AsArray;
                voteFriendListCoun = smg_voteFriendList == null ? 0 : smg_voteFriendList.Count;
                clothList.Clear();
                for (int i = 0; i < voteFriendListCoun; i++)
                {
                    clothList.Add(smg_voteFriendList[i].AsInt);
                }


                // Fetches the Competition entry keyed by the player's uid and fills it with the
                // player's own data.
                Competition competition = GetCompetitionFriend.GetCompetitionFriendForeLoop(UserPlayer.Instance.uid);
                competition.VotedId = UserPlayer.Instance.uid;
                competition.Voted = VotedRriend + VotedNormal;
                competition.MListPush = UserPlayer.Instance.muserMatch.ClothMatchList;
                competition.NameNick = UserPlayer.Instance.Nick;
                competition.Name = name;
                // A rank of 99999999 is stored on the entry as -1; any other value is copied as
                // is.
                competition.Rank = rank == 99999999 ? -1 : rank;

                competition.Voted = votedNormal + votedRriend;
            }
            ev.TriggerEvent<int>("GetCompetitionDress", 0);
        }


    }
}
