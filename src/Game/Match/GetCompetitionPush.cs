/*
 * Keeps the two dresses offered for a judge vote and applies the server's replies about them.
 * CompetitionPushSmg fills ListPush1 and ListPush2 from the push reply. VoteNormalSmg writes back
 * the vote totals after the player picks one, using PushVotes to know which side was picked. Both
 * record the error code and then fire the CompetitionPushSmg event, even when the error is
 * non-zero: 0 for a push and 1 for a vote.
 */
using System;
using UnityEngine;
using SimpleJSON;

namespace Game.Match
{
    public class GetCompetitionPush
    {
        /// <summary>
        /// Both entries are static and reused for every push, so listeners read the latest reply
        /// through ListPush1 and ListPush2.
        /// </summary>
        private static Competition mListPush1 = new Competition();
        private static Competition mListPush2 = new Competition();
        /// <summary>
        /// 1 or 2 marks which entry receives vote_ticket in VoteNormalSmg; any other value gives
        /// both entries not_vote_ticket.
        /// </summary>
        public static int PushVotes=0;
        private static int error;
        public GetCompetitionPush()
        {

        }

        public static int Error
        {
            get { return error; }
        }

        public static Competition ListPush1
        {
            get
            {
                return mListPush1;
            }
        }
        public static Competition ListPush2
        {
            get
            {
                return mListPush2;
            }
        }

        public static void CompetitionPushSmg(string smg, int _error)
        {
            Debug.Log(smg);
			EventDispatch ev = Singleton<EventDispatch>.Instance;
            error = _error;
            if (error == 0)
            {
                JSONNode smgData = JSONNode.Parse(smg);
                JSONNode data = smgData[HttpKeys.Key_data];
                JSONClass dataInfo = (JSONClass)data;
                // The keys of the data object are the voted ids: the first key fills ListPush1 and
                // the second fills ListPush2.
                String[] dataSmg = dataInfo.Keys();
                if (dataSmg != null)
                {
                    mListPush1.VotedId = dataSmg[0];
                    JSONNode jsonNode = data[dataSmg[0]]["dress"];
                    mListPush1.SetMListPush(jsonNode["cloth_list"].AsArray);
                    mListPush1.Name = jsonNode["name"];
                    mListPush1.NameNick = data[dataSmg[0]]["nickname"];

                    mListPush2.VotedId = dataSmg[1];
                    jsonNode = data[dataSmg[1]]["dress"];
                    mListPush2.SetMListPush(jsonNode["cloth_list"].AsArray);
                    mListPush2.Name = jsonNode["name"];
                    mListPush2.NameNick = data[dataSmg[1]]["nickname"];

                }
            }
            ev.TriggerEvent<int>("CompetitionPushSmg", 0);
        }

        /// <summary>
        /// 为评委评分
        /// </summary>
        /// <param name="smg"></param>
        /// <param name="_error"></param>
        public static void VoteNormalSmg(string smg, int _error)
        {
            Debug.Log(smg);
			EventDispatch ev = Singleton<EventDispatch>.Instance;
            error = _error;
            if (error == 0)
            {
                JSONNode smgData = JSONNode.Parse(smg);
                JSONNode data = smgData[HttpKeys.Key_data];
                int pushVotes = data["vote_ticket"].AsInt;//选中的
                int notPushVotes = data["not_vote_ticket"].AsInt;//未选中的
                mListPush1.Voted = PushVotes == 1 ? pushVotes : notPushVotes;
                mListPush2.Voted = PushVotes ==2? pushVotes: notPushVotes;
                SetCompetitionDressSmg.Ticket--;//投票
                // Each successful vote spends one ticket locally and adds to PushRemains. It adds
                // 1 when the picked dress has fewer or the same votes, and 2 when it has more, so
                // 5 against 3 adds 2.
                if (pushVotes < notPushVotes)
                {
                    SetCompetitionDressSmg.PushRemains++;
                }
                else
                {
                    SetCompetitionDressSmg.PushRemains += pushVotes > notPushVotes ? 2 : 1;
                }
                
                
            }
            ev.TriggerEvent<int>("CompetitionPushSmg", 1);
        }
    }
}
