/*
 * Runs a head-to-head outfit vote panel: each round fetches a pair of outfits, dresses two body
 * displays with them, lets the player spend a ticket on one side, then shows both vote totals and
 * starts the next round. Rounds advance through the EventDispatch events registered in Awake.
 * CompetitionPushSmg with 0 shows a new pair, and with 1 it shows a vote result. The two dressing
 * callbacks also drive the round, as does ActiveFlaseBoby, which reacts to 12 and 13, the same
 * tags passed to EnemyCloth for each side. isChangePush blocks voting while a pair loads or a vote
 * is pending, and endEft counts the three completions that schedule the next round. Static state
 * in GetCompetitionPush and SetCompetitionDressSmg carries the pair, the player's pick and the
 * ticket count.
 */
using Game.Sockets;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Match
{
    public class _MatchChangePush : UIBaseMono
    {
        void Awake()
        {
            HttpLoop.Instance.SetCamera(0);
            // SpriteArr holds the Macth_1 sprites, from which the vote button images are picked by
            // name.
            SpriteArr = Resources.LoadAll("UI/Match/Macth_1");
            AddOnClick("ChangeFriendsVoted", CompetitionChangePush);
            AddOnClick("ChangePush1", ChangePush1);
            AddOnClick("ChangePush2", ChangePush2);
            AddOnClick("Exit", Exit);
            changePush1 = GetObject<Transform>("ChangePush1", gameObject).gameObject;
            changePush2 = GetObject<Transform>("ChangePush2", gameObject).gameObject;
            rankTicketSelect1 = GetObject<Transform>("RankTicketSelect1", gameObject).gameObject;
            rankTicketSelect2 = GetObject<Transform>("RankTicketSelect2", gameObject).gameObject;
            pushRicketSelect1 = GetObject<Image>("PushRicketSelect1", gameObject);
            pushRicketSelect2 = GetObject<Image>("PushRicketSelect2", gameObject);
            rankTicketSurplus = GetObject<Text>("RankTicketSurplus", gameObject);
            // The bodies are siblings under the parent, found by name; CompetitionPush,
            // SetPushEffect1/2 and InvokeWaitName12/13 look them up by the same names.
            pushPart1 = GetObject<DancePvp>("SuitShowBoby (1)", transform.parent.gameObject).gameObject;
            pushPart2 = GetObject<DancePvp>("SuitShowBoby (2)", transform.parent.gameObject).gameObject;
            // Both bodies stay hidden until CompetitionPushValue with 0 dresses and shows them.
            pushPart1.SetActive(false);
            pushPart2.SetActive(false);
            // Each subscription here must keep a matching RemoveEvent in OnDestroy.
            Singleton<EventDispatch>.Instance.AddEvent<int>("activeFlaseBoby", ActiveFlaseBoby);
            Singleton<EventDispatch>.Instance.AddEvent<int>("CompetitionPushSmg", CompetitionPushValue);
        }
        void OnEnable()
        {
            // Re-enabling clears the exit flag and the previous pick, so a new round can start.
            isExitPush = false;
            GetCompetitionPush.PushVotes = 0;
            GetNextCompetitionPush();
        }
        void OnDestroy()
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<int>("activeFlaseBoby", ActiveFlaseBoby);
            Singleton<EventDispatch>.Instance.RemoveEvent<int>("CompetitionPushSmg", CompetitionPushValue);
        }
        /// <summary>
        /// Invoke calls methods by name, so these strings must match InvokeWaitName12 and
        /// InvokeWaitName13 exactly; renaming either method silently stops its delayed layout.
        /// </summary>
        string InvokeWaitName1 = "InvokeWaitName12";
        string InvokeWaitName2 = "InvokeWaitName13";
        #region 初始化
        /// <summary>
        /// Set from round start until the pair is shown, and again from a vote until the next
        /// round; ChangePush1/2 refuse votes while it is set.
        /// </summary>
        bool isChangePush = false;
        bool isExitPush = false;
        /// <summary>
        /// Counts SetPushEffect1, SetPushEffect2 and the vote result; NextCompetition starts the
        /// next round on exactly the third.
        /// </summary>
        int endEft = 0;
        GameObject pushEffect1;
        GameObject pushEffect2;
        GameObject pushPart1;
        GameObject pushPart2;
        GameObject rankTicketSelect1;
        GameObject rankTicketSelect2;
        GameObject changePush1;
        GameObject changePush2;
        Image pushRicketSelect1, pushRicketSelect2;
        Text rankTicketSurplus;
        public Sprite[] Tickit;
        Object[] SpriteArr;
        /// <summary>
        /// Request body for vote_normal holding the chosen outfit's VotedId and the rejected one's;
        /// the constructor calls the inherited Set, as the plain SerializeMode request in
        /// GetNextCompetitionPush does before serialization.
        /// </summary>
        [System.Serializable]
        public class VoteNormal : SerializeMode
        {
            public string vote_id;
            public string not_vote_id;
            public VoteNormal(string vote_id, string not_vote_id)
            {
                this.vote_id = vote_id;
                this.not_vote_id = not_vote_id;
                Set();
            }
        }
        #endregion

        #region 开始投票
        /// <summary>
        /// Starts a round. isChangePush locks voting until the pair arrives, and endEft restarts
        /// the count of three events that end a round.
        /// </summary>
        void GetNextCompetitionPush()
        {
            // After Exit sets isExitPush, a round already scheduled by NextCompetition's Invoke
            // does nothing.
            if (isExitPush) return;
            isChangePush = true;
            endEft = 0;
            var _data = new SerializeMode();
            _data.Set();
            var json = JsonUtility.ToJson(_data);
            // The reply is handled by GetCompetitionPush.CompetitionPushSmg; this panel shows the
            // pair in CompetitionPushValue with 0.
            var push = new HttpPublishClient(json, "get_competition_push", GetCompetitionPush.CompetitionPushSmg, 1);
            rankTicketSurplus.text = string.Format(Singleton<Language>.Instance.Get("21315"), SetCompetitionDressSmg.Ticket, ZhLanguage.GetVariable("competition_ticket_max"));
            // Hides the previous round's vote totals until the next result arrives.
            rankTicketSelect1.SetActive(false);
            rankTicketSelect2.SetActive(false);
            // Children 5 and 6 hold the LoadWaitAnim components that SetPushEffect1/2 act on when
            // each body finishes dressing.
            transform.GetChild(5).gameObject.SetActive(true);
            transform.GetChild(6).gameObject.SetActive(true);
        }
        void ChangePush1()
        {
            // Clicks are rejected while a pair loads or a vote is pending, and also when no
            // tickets remain, in which case prompt 21316 is shown.
            if (isChangePush) return;
            if(SetCompetitionDressSmg.Ticket <= 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21316"));
                return;
            }
            isChangePush = true;
            // PushVotes records the pick so that a tied result can still mark the side the player
            // chose.
            GetCompetitionPush.PushVotes = 1;
            var image = changePush1.transform.GetChild(0).GetComponent<Image>();
            // Swaps the button to the voted sprite; CompetitionPushValue with 0 restores
            // 1_dapeitoupiao_3 for the next pair.
            changePush1.transform.GetChild(0).GetComponent<Image>().sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeitoupiao_4");
            image.SetNativeSize();
            // Side 1 goes as vote_id and side 2 as not_vote_id; ChangePush2 sends the same pair
            // reversed.
            var _data = new VoteNormal(GetCompetitionPush.ListPush1.VotedId , GetCompetitionPush.ListPush2.VotedId);
            var json = JsonUtility.ToJson(_data);
            Debug.Log(json);
            var push = new HttpPublishClient(json, "vote_normal", GetCompetitionPush.VoteNormalSmg, 1);
        }
        void ChangePush2()
        {
            if (isChangePush) return;
            if (SetCompetitionDressSmg.Ticket <= 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21316"));
                return;
            }
            isChangePush = true;
            GetCompetitionPush.PushVotes = 2;
            var image = changePush2.transform.GetChild(0).GetComponent<Image>();
            image.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeitoupiao_4");
            image.SetNativeSize();
            var _data = new VoteNormal(GetCompetitionPush.ListPush2.VotedId, GetCompetitionPush.ListPush1.VotedId);
            var json = JsonUtility.ToJson(_data);
            Debug.Log(json);
            var push = new HttpPublishClient(json, "vote_normal", GetCompetitionPush.VoteNormalSmg, 1);
        }
        #endregion

        #region 接受处理
        /// <summary>
        /// 投票消息接受
        /// </summary>
        /// <param name="value"></param>
        void CompetitionPushValue(int value)
        {
            // Value 0 shows the pair stored in GetCompetitionPush, value 1 shows a vote result,
            // and other values do nothing.
            if (value == 0)
            {
                // On a non-zero error both vote buttons are hidden and isChangePush stays set, so
                // on this path no vote is possible and endEft is not advanced.
                if (GetCompetitionPush.Error != 0)
                {
                    changePush1.gameObject.SetActive(false);
                    changePush2.gameObject.SetActive(false);
                    HttpLoop.Instance.ErrorSmgPrompt(63005, null, null);
                }
                else
                {
                    // Effects from the previous round are destroyed before the dressing callbacks
                    // assign new ones.
                    if (pushEffect1 != null) Destroy(pushEffect1);
                    if (pushEffect2 != null) Destroy(pushEffect2);

                    GetCompetitionPush.PushVotes = 0;
                    isChangePush = false;
                    pushPart1.SetActive(true);
                    pushPart2.SetActive(true);
                    // Each body is dressed with its tag, 12 or 13, and with SetPushEffect1 or
                    // SetPushEffect2 as its callback; each callback counts once toward endEft when
                    // it runs.
                    pushPart1.GetComponent<DancePvp>().EnemyCloth(GetCompetitionPush.ListPush1.MListPush, SetPushEffect1, 1f, 12);
                    pushPart2.GetComponent<DancePvp>().EnemyCloth(GetCompetitionPush.ListPush2.MListPush, SetPushEffect2, 1f, 13);
                    var image1 = changePush1.transform.GetChild(0).GetComponent<Image>();
                    image1.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeitoupiao_3");
                    image1.SetNativeSize();
                    var image2 = changePush2.transform.GetChild(0).GetComponent<Image>();
                    image2.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeitoupiao_3");
                    image2.SetNativeSize();
                
                    GetObject<Text>("ChangePushTex1", gameObject).text = GetCompetitionPush.ListPush1.Name;
                    GetObject<Text>("ChangePushTex2", gameObject).text = GetCompetitionPush.ListPush2.Name;
                }             
            }
            else if (value == 1)
            {
                rankTicketSelect1.gameObject.SetActive(true);
                rankTicketSelect2.gameObject.SetActive(true);
                var ChangePushRicket1 = GetObject<Text>("ChangePushRicket1", gameObject);
                var ChangePushRicket2 = GetObject<Text>("ChangePushRicket2", gameObject);

                // Each total is shown followed by the 21317 text.
                ChangePushRicket1.text = GetCompetitionPush.ListPush1.Voted + Singleton<Language>.Instance.Get("21317");
                ChangePushRicket2.text = GetCompetitionPush.ListPush2.Voted + Singleton<Language>.Instance.Get("21317");

             
                // Child 1 marks the leading side, and on a tie it marks the side in PushVotes. For
                // example, 40 to 40 with PushVotes 2 marks only side 2, 55 to 40 marks side 1
                // whatever the pick, and a tie with PushVotes 0 marks neither.
                if(GetCompetitionPush.ListPush1.Voted == GetCompetitionPush.ListPush2.Voted)
                {
                    rankTicketSelect1.transform.GetChild(1).gameObject.SetActive(GetCompetitionPush.PushVotes == 1);
                    rankTicketSelect2.transform.GetChild(1).gameObject.SetActive(GetCompetitionPush.PushVotes == 2);
                }
                else
                {
                    rankTicketSelect1.transform.GetChild(1).gameObject.SetActive(GetCompetitionPush.ListPush1.Voted > GetCompetitionPush.ListPush2.Voted);
                    rankTicketSelect2.transform.GetChild(1).gameObject.SetActive(GetCompetitionPush.ListPush2.Voted > GetCompetitionPush.ListPush1.Voted);
                }
                // Refreshes the ticket line from SetCompetitionDressSmg.Ticket now that the vote
                // has been answered.
                rankTicketSurplus.text = string.Format(Singleton<Language>.Instance.Get("21315"), SetCompetitionDressSmg.Ticket, ZhLanguage.GetVariable("competition_ticket_max"));
                // The vote result is one of the three events counted by endEft.
                NextCompetition();
            }
        }
        /// <summary>
        /// For example, the two dressing callbacks bring endEft to 2 and the vote result brings it
        /// to 3, so the next pair is requested one second later. Without a vote the count stays at
        /// 2 and the round waits, and because the test is for exactly 3, a fourth call in the same
        /// round schedules nothing.
        /// </summary>
        void NextCompetition()
        {
            endEft++;
            if(endEft == 3)
            {
                Invoke("GetNextCompetitionPush", 1);
            }
        }
        void SetPushEffect1(GameObject game)
        {
            // Counts before the exit check, so a callback arriving after Exit still counts, but
            // its object is destroyed instead of kept.
            NextCompetition();
            if (isExitPush) { if (game != null) Destroy(game); return; }
            pushEffect1 = game;
            // Stops the wait animation in child 5 now that body 1 is dressed.
            transform.GetChild(5).GetComponentInChildren<LoadWaitAnim>().LaodWaitRect();
            // Reparenting beside the bodies puts the fixed local position and scale in the
            // parent's space.
            pushEffect1.transform.SetParent(transform.parent);
            pushEffect1.transform.localPosition = new Vector3(-139.008f, 125.376f, 54000);
            pushEffect1.transform.localScale = new Vector3(172.8f, 172.8f, 192f);
            var Svp = GetObject<Transform>("SuitShowBoby (1)", transform.parent.gameObject);
            // Visible only when body 1's first BodyCloth has a positive order, while
            // SetPushEffect2 tests for a negative order on body 2.
            pushEffect1.SetActive(Svp.GetChild(0).GetChild(0).GetComponent<BodyCloth>().order > 0);
        }
        void SetPushEffect2(GameObject game)
        {
            NextCompetition();
            if (isExitPush) { if (game != null) Destroy(game); return; }
            pushEffect2 = game;
            transform.GetChild(6).GetComponentInChildren<LoadWaitAnim>().LaodWaitRect();
            pushEffect2.transform.SetParent(transform.parent);
            pushEffect2.transform.localPosition = new Vector3(391.68f, 122.88f, 54000);
            pushEffect2.transform.localScale = new Vector3(172.8f, 172.8f, 192f);
            var Svp = GetObject<Transform>("SuitShowBoby (2)", transform.parent.gameObject);
            pushEffect2.SetActive(Svp.GetChild(0).GetChild(0).GetComponent<BodyCloth>().order < 0);
        }
        /// <summary>
        /// Runs half a second after ActiveFlaseBoby(12) through InvokeWaitName1; it places body 1
        /// at x -540 and resyncs its effect with the body's order.
        /// </summary>
        void InvokeWaitName12()
        {
            pushPart1.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-540, 120, 0);
            if (pushEffect1 != null)
            {
                var Svp = GetObject<Transform>("SuitShowBoby (1)", transform.parent.gameObject);
                pushEffect1.SetActive(Svp.GetChild(0).GetChild(0).GetComponent<BodyCloth>().order > 0);
            }
        }
        /// <summary>
        /// Does the same for body 2 at x 0, but first flips body 2 with CompetitionPush(2), which
        /// also sets both effects' visibility when the flipped order is positive.
        /// </summary>
        void InvokeWaitName13()
        {
            pushPart2.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 120, 0);
            CompetitionPush(2);
            if (pushEffect2 != null)
            {
                var Svp = GetObject<Transform>("SuitShowBoby (2)", transform.parent.gameObject);
                pushEffect2.SetActive(Svp.GetChild(0).GetChild(0).GetComponent<BodyCloth>().order > 0);
            }
        }
        /// <summary>
        /// 换装触发骨骼
        /// </summary>
        /// <param name="value"></param>
        void ActiveFlaseBoby(int value)
        {
            // Waits 0.5 s, with Invoke resolving the method names held in InvokeWaitName1 and
            // InvokeWaitName2.
            switch (value)
            {
                case 12:
                    Invoke(InvokeWaitName1, 0.50f);
                    break;
                case 13:
                    Invoke(InvokeWaitName2, 0.50f);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 换前后排
        /// </summary>
        void CompetitionChangePush()
        { 
            try
            {
                CompetitionPush(1);
                CompetitionPush(2);
            }
            catch
            {
            }
        }
        void CompetitionPush(int value)
        {
            // Values other than 1 or 2 leave the name empty for the lookup below.
            string m_orderLayerName = string.Empty;
            if (value == 1)
            {
                m_orderLayerName = "SuitShowBoby (1)";
            }
            else if(value == 2)
            {
                m_orderLayerName = "SuitShowBoby (2)";
            }
            var pushPart = GetObject<Transform>(m_orderLayerName, transform.parent.gameObject);
            var boduy = pushPart.GetComponentsInChildren<BodyCloth>();
            int m_length = boduy == null ? 0 : boduy.Length;
            for (int i = 0; i < m_length; i++)
            {
                // Toggles each piece between two layer ranges 600 apart: 650 becomes 50, 50
                // becomes -550, and -550 becomes 50, while 0 counts as non-positive and becomes
                // 600.
                boduy[i].order = boduy[i].order > 0 ? boduy[i].order - 600 : boduy[i].order + 600;
                boduy[i].SetOrder();
            }
            // The first piece stands for the whole side; when that side now sits in the positive
            // range, only its effect is shown and the other side's effect is hidden.
            if (boduy[0].order > 0)
            {
                if (pushEffect1 != null) pushEffect1.SetActive(value == 1);
                if (pushEffect2 != null) pushEffect2.SetActive(value == 2);
            }
        }
        void Exit()
        {
            // The flag stops GetNextCompetitionPush and makes late dressing callbacks destroy
            // their effects while the GameMatch scene loads.
            isExitPush = true;
            GameStartLogic.Instance.LoadScence("GameMatch");
            GameStartLogic.Instance.loadOverDo();
        }
        #endregion

    }
}
