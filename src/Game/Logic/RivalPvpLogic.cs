/*
 * Matches the player against a rival and collects that rival's outfit. The constructor subscribes
 * to three events. "HttpPvp" stores the HTTP client, marks the mode as PvP and sends the current
 * dance id to "match_enemy". That reply is routed under "http62" to RivalPvpMsg. RivalPvpMsg
 * parses the reply, resolves each cloth id to a model and announces the result on "http62end".
 * "HttpRival" only switches the mode to NPC. The dance id, background and flower/win setters all
 * pass through to the DanceLogic given at construction.
 */
using System.Collections.Generic;
using Game.ModleMate;
using Game.Sockets;

namespace Game.Logic
{
    public class RivalPvpLogic
    {
        /// <summary>
        /// Holds the resolved cloth models. It stays index-aligned with mEnmeyClothIdList because
        /// both are filled only together.
        /// </summary>
        private List<ClothModle> listEnemyCloth;         //PVPlist
        public List<int> mEnmeyClothIdList;  //pvp
        private HttpCheckClient mHttp;

        private string mEneyId;
        private string mEneyUserID;

        public RivalPvpLogic(DanceLogic dacneLgc)
        {
            mEnmeyClothIdList = new List<int>();
            listEnemyCloth = new List<ClothModle>();

            DanceLgc = dacneLgc;
            TypeRival = TypeRival.RivalNone;
            // These subscriptions are made once per instance, so constructing a second instance
            // registers its handlers again.
            EventDispatch.Instance.AddEvent<HttpCheckClient>("HttpPvp", RivalPvpSend);
            EventDispatch.Instance.AddEvent<HttpCheckClient>("HttpRival", RivalNpcMsg);
            EventDispatch.Instance.AddEvent<string>("http62", RivalPvpMsg);
        }

        /// <summary>
        /// Returns the field itself, not a copy; the next RivalPvpMsg clears and refills it, so a
        /// listener holding the list sees it change.
        /// </summary>
        public List<ClothModle> EnemyCloth { get { return listEnemyCloth; } } //PVPlist

        public List<int> EnmeyClothIdList
        {
            get { return mEnmeyClothIdList; }
        }

        public DancePvp DancePvP { get { return DanceLgc.mDancePvp; } }
        public DanceLogic DanceLgc { get; private set; }

        public TypeRival TypeRival { get; private set; }

        public bool IsRavilWinFail { set { DanceLgc.IsRavilWinFail = value; } }

        public int DanceDiff { get { return DanceLgc.CurrDance.Diff; } }

        public UnityEngine.Material BackTex { get { return DanceLgc.SprBackTuextur; } }

        public string NpcId { get; set; }

        public string EnemyId { get { return mEneyId; } }

        public string EnemyName { get; private set; }

        public string CurrDanceId { get { return DanceLgc.mCurrDanceId; } }

        public int WinFlower
        {
            set { DanceLgc.RivalFlower = value; }
        }

        void RivalPvpSend(HttpCheckClient http)
        {
            // Kept so RivalPvpMsg can hand the same client to the response parser.
            mHttp = http;
            TypeRival = TypeRival.RivalPvp;

            AccountsMode mode = new AccountsMode(DanceLgc.mCurrDanceId);
            string msg = UnityEngine.JsonUtility.ToJson(mode);

            // The "http62" tag names the event the reply is dispatched under, which reaches
            // RivalPvpMsg.
            http.SendMessage(msg, 62, "match_enemy", "http62");
        }

        public void RivalPvpMsg(string msg)
        {
            // Both lists are emptied first, so a failed or empty reply never leaves the previous
            // rival's outfit behind.
            listEnemyCloth.Clear();
            mEnmeyClothIdList.Clear();

            UnityEngine.Debug.Log(msg);

            if (string.IsNullOrEmpty(msg))
            {
                // An empty reply still raises "http62end", with an empty list and false, so
                // listeners can leave the waiting state.
                EventDispatch.Instance.TriggerEvent<List<ClothModle>, bool>("http62end", listEnemyCloth, false);
                return;
            }
            var jsonString = HttpJsonParse.RivalPvp(msg, mHttp);
            // When parsing yields null, the method returns without raising "http62end".
            if (jsonString == null) return;

            mEneyId = (string)jsonString[HttpKeys.Key_data][HttpKeys.Key_Enemy_UserId];
            // mEneyUserID is read from the Key_Enemy_Name entry of the pvp info block, while
            // EnemyName comes from its "nickname" entry.
            mEneyUserID = (string)jsonString[HttpKeys.Key_data][HttpKeys.Key_Enemy_PvpInfo][HttpKeys.Key_Enemy_Name];
            EnemyName = (string)jsonString[HttpKeys.Key_data][HttpKeys.Key_Enemy_PvpInfo]["nickname"];
            UnityEngine.Debug.Log(mEneyId);
            var listNode = jsonString[HttpKeys.Key_data][HttpKeys.Key_Enemy_ClothIdList];
            var archNode = listNode as SimpleJSON.JSONArray;
            if (archNode != null && archNode.Count > 0)
            {
                var dCountAthen = archNode.Count;
                for (int i = 0, j = dCountAthen; i < j; i++)
                {
                    int currValueID = archNode[i].AsInt;
                    UnityEngine.Debug.Log(currValueID);

                    var currCloth = ClothModleMgr.Instance.ClothIdToClothModleGet(currValueID);
                    // Ids with no known cloth model are dropped from both lists. For ids [a, b, c]
                    // where b is unknown, both lists end up holding only a and c.
                    if (currCloth != null)
                    {
                        listEnemyCloth.Add(currCloth);
                        mEnmeyClothIdList.Add(currValueID);
                    }
                }
            }

            // Raised with true even when the array was missing or every id was unknown, in which
            // case the list is empty.
            EventDispatch.Instance.TriggerEvent<List<ClothModle>, bool>("http62end", listEnemyCloth, true);
        }


        void RivalNpcMsg(HttpCheckClient http)
        {
            TypeRival = TypeRival.RivalNpc;
        }


    }
}
