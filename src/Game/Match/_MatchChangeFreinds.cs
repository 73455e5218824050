/*
 * Runs a panel that lists friends or top-ranked players in the match and lets the player view
 * their outfits and vote. When enabled, it hides its pooled rows and sends a request chosen by
 * GetCompetitionFriend.CompetitionType. The static handlers in GetCompetitionFriend fill the list
 * and raise "CompetitionFriendSmg", which CompetitionFriendCall sends to a list rebuild (0) or a
 * vote update (1). Clicking a ticket dresses the shared DancePvp model through EnemyCloth, and
 * CompetitionFriendEffect runs when dressing ends. Until then isPartChange blocks further clicks
 * and Exit. A vote marks the selected entry right away and remembers it, so the reply can either
 * add to its count or undo the mark.
 */
namespace Game.Match
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Invitation;
    using Game.Sockets;
    using Game.Tool;
    using System;
    public class _MatchChangeFreinds : UIBaseMono
    {
        /// <summary>
        /// 好友信息栏
        /// </summary>
        public GameObject FreindsList;
        /// <summary>
        /// The DancePvp model beside this panel. Selecting a ticket dresses it, and it is moved
        /// off-screen when there is nothing to show.
        /// </summary>
        GameObject friendPart;
        /// <summary>
        /// 特效
        /// </summary>
        GameObject friendEffect;
        /// <summary>
        /// 好友信息条
        /// </summary>
        GameObject FreindItem;
        /// <summary>
        /// 竞赛那没有通行证
        /// </summary>
        GameObject changeMatchSelfNo;
        /// <summary>
        /// 投票
        /// </summary>
        GameObject changeMatchFreinds;
        /// <summary>
        /// 通行证选择渲染
        /// </summary>
        GameObject rankTicketSelect;
        /// <summary>
        /// Pool of row objects made from the _RankTicketFriend prefab. Rows are reused in index
        /// order each time the list is rebuilt; rows past the current count stay hidden.
        /// </summary>
        List<GameObject> friendRankinglist;
        /// <summary>
        /// 处理信息消息列表
        /// </summary>
        Competition competition;
        /// <summary>
        /// The entry whose vote request is still waiting for a reply; ChangeMatchFreinds sets it.
        /// It stays separate from competition because the selection can change before the reply
        /// arrives.
        /// </summary>
        Competition votedCompetition;
        /// <summary>
        /// 投票 图片
        /// </summary>
        Image friendVoted;
        /// <summary>
        /// 参加好友的排位赛通行证
        /// </summary>
        Image rankTickeFriend;
        /// <summary>
        /// 标题
        /// </summary>
        Image rankFreindsTitle;
        /// <summary>
        /// 好友服饰按钮
        /// </summary>
        Image matchClothCheck;
        /// <summary>
        /// 服饰名字
        /// </summary>
        Text partClothName;
        /// <summary>
        /// 参加好友的排位赛通行证上的文本
        /// </summary>
        Text partMatchTicket;
        /// <summary>
        /// 当前选中的好友的排位赛通行证
        /// </summary>
        Text matchTicketing;

        /// <summary>
        /// 好友列表框
        /// </summary>
        RectTransform freindsListArray;
        /// <summary>
        /// 自己的排位赛通行证
        /// </summary>
        RectTransform rankTicketSelf;
        
        /// <summary>
        /// Slot grid for the selected entry's cloth icons; ChenckFriendShow fills each slot through
        /// updateChildrenCallback.
        /// </summary>
        NpcManage npcManage;
        LoadWaitAnim loadWait;
        /// <summary>
        /// 如果自己在排行版中，并在排行榜中，则固定显示
        /// </summary>
        bool isPartActive;
        /// <summary>
        /// 是否显示转盘动画处理中
        /// </summary>
        bool isPartChange;
        /// <summary>
        /// 特效播放
        /// </summary>
        bool isFriendActive;
        /// <summary>
        /// 好友服饰
        /// </summary>
        bool isFriendCloth;
        /// <summary>
        /// Sprite set loaded once in Awake. LoadPackerSprite reads every ticket, title, rank and
        /// vote sprite from it by name.
        /// </summary>
        UnityEngine.Object[] SpriteArr;
        void Awake()
        {
            SpriteArr = Resources.LoadAll("UI/Match/Macth_1");
            // Subscribes once, for the life of this object, so list and vote results still arrive
            // after the panel is disabled and enabled again.
            Singleton<EventDispatch>.Instance.AddEvent<int>("CompetitionFriendSmg", new Action<int>(CompetitionFriendCall));
            friendRankinglist = new List<GameObject>();
            AddOnClick("Exit", Exit);
            AddOnClick("ChangeMatchFreinds", ChangeMatchFreinds);
            AddOnClick("MatchClothCheck", MatchClothCheck);
            changeMatchFreinds = GetObject<Transform>("ChangeMatchFreinds", gameObject).gameObject;
            rankTicketSelect = GetObject<Transform>("RankTicketSelect", gameObject).gameObject;
            friendVoted = GetObject<Image>("ChangePushImg", gameObject);
            rankFreindsTitle = GetObject<Image>("RankFreindsTitle", gameObject);
            matchClothCheck = GetObject<Image>("MatchClothCheck", gameObject);
            friendPart = GetObject<DancePvp>("SuitShowBoby (1)", transform.parent.gameObject).gameObject;
            partClothName = GetObject<Text>("PartClothName", gameObject);
            freindsListArray = GetObject<RectTransform>("FreindsListArray", gameObject);
            rankTicketSelf = GetObject<RectTransform>("_RankTicketSelf", gameObject);

            npcManage = gameObject.GetComponentInChildren<NpcManage>();
            npcManage.updateChildrenCallback += ChenckFriendShow;
            // The cloth grid starts hidden; MatchClothCheck shows and hides it by toggling this
            // grandparent object.
            npcManage.transform.parent.parent.gameObject.SetActive(false);
            npcManage.transform.parent.parent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(384, 0, 0);
            friendPart.SetActive(false);

            if (loadWait == null)
            {
               // The loading indicator is child 1 of the LoadWait object beside this panel. Its
               // sibling, child 0, is moved together with it in LoadWaitPosition.
               Transform tran =  GetObject<RectTransform>("LoadWait", transform.parent.gameObject).transform;
               loadWait = tran.GetChild(1).GetComponent<LoadWaitAnim>();
            }
        }
        void OnDestroy()
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<int>("CompetitionFriendSmg", new Action<int>(CompetitionFriendCall));
        }
        void OnEnable()
        {
            // Hides every pooled row first, so rows beyond the count of the coming list stay
            // hidden after InitRankTicketFriend turns on only the ones it fills.
            int friendCount = friendRankinglist.Count;
            for (int i = 0; i < friendCount; i++)
            {
                friendRankinglist[i].SetActive(false);
            }
            // Clears the flag that Exit set, so dressing effects that arrive while the panel is
            // open are kept again.
            isFriendActive = false;
            // When the type is None, no request is sent and the panel shows no rows.
            if (GetCompetitionFriend.CompetitionType == GetCompetitionFriend.ECompetitionType.Friend)
            {
                CompetitionFriendSend();
            }
            else if (GetCompetitionFriend.CompetitionType == GetCompetitionFriend.ECompetitionType.Ranking)
            {
                CompetitionRankingSend();
            }
        }
        private void CompetitionFriendSend()
        {
            // The friend view places the cloth button at y 303 and shows the vote button's parent;
            // the ranking view below uses y 127 and hides that parent.
            matchClothCheck.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(27, 303, 0);
            rankFreindsTitle.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_9");
            rankFreindsTitle.SetNativeSize();
            friendVoted.transform.parent.gameObject.SetActive(true);
            SerializeMode mSerMode = new SerializeMode();
            mSerMode.Set();
            Debug.Log(JsonUtility.ToJson(mSerMode));
            // The reply goes to the static handler, which stores the list and raises the event
            // that CompetitionFriendCall receives.
            new HttpPublishClient(JsonUtility.ToJson(mSerMode), "get_competition_friend_list", GetCompetitionFriend.CompetitionFriendSmg, 1);
        }
        private void CompetitionRankingSend()
        {
            matchClothCheck.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(27, 127, 0);
            rankFreindsTitle.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_10");
            rankFreindsTitle.SetNativeSize();
            friendVoted.transform.parent.gameObject.SetActive(false);
            SerializeMode mSerMode = new SerializeMode();
            mSerMode.Set();
            Debug.Log(JsonUtility.ToJson(mSerMode));
            new HttpPublishClient(JsonUtility.ToJson(mSerMode), "get_competition_top", GetCompetitionFriend.CompetitionRankingSmg, 1);
        }
        /// <summary>
        /// 0 means a list is ready to build, 1 means a vote reply; other values are ignored.
        /// </summary>
        void CompetitionFriendCall(int value)
        {
            if (value == 0)
            {
                CompetitionFriendList(value);
            }
            else if (value == 1)
            {
                CompetitionVotedFriend(value);
            }
        }
        /// <summary>
        /// Places the loading indicator and its sibling, then shows them. Exit hides them again.
        /// </summary>
        void LoadWaitPosition()
        {
            loadWait.transform.parent.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-160, -392f, 0);
            loadWait.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-185, 165, 0);
            loadWait.transform.parent.gameObject.SetActive(true);
        }
        /// <summary>
        /// 得到好车排名列表(好友/排行)
        /// </summary>
        private void CompetitionFriendList(int value)
        {
            friendPart.SetActive(true);
            // The player takes part only when they have a match outfit. In that case their own
            // model is dressed at once, and isPartChange blocks clicks until
            // CompetitionFriendEffect clears it.
            isPartActive = UserPlayer.Instance.muserMatch.ClothMatchList.Count > 0;
            isPartChange = isPartActive;
            if (isPartActive)
            {
                LoadWaitPosition();
                friendPart.GetComponent<DancePvp>().EnemyCloth(UserPlayer.Instance.muserMatch.ClothMatchList, CompetitionFriendEffect, 1f, 12, null);
                // Selects the player's own cached entry, so the cloth button can show their outfit
                // before any row is clicked.
                competition = GetCompetitionFriend.GetCompetitionFriendForeLoop(UserPlayer.Instance.uid);
            }
            if (changeMatchSelfNo == null)
            {
                changeMatchSelfNo = GetObject<Transform>("ChangeMatchSelfNo", gameObject).gameObject;
            }
            Transform trans = GetObject<Transform>("_RankTicketSelf", gameObject);
            // The player's own ticket starts out selected: rankTickeFriend points at it and it
            // gets the selected sprite "1_dapeihaoyou_3". Other tickets go back to
            // "1_dapeihaoyou_2" when the selection moves.
            rankTickeFriend = trans.GetComponent<Image>();
            rankTickeFriend.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_3");
            partClothName.text = SetCompetitionDressSmg.Name;
            // Text 0 is the nickname, 1 is the vote count and 2 is the rank percent, or "/" when
            // the player has no outfit or the percent is 0.
            Text[] text = trans.GetComponentsInChildren<Text>();
            text[0].text = UserPlayer.Instance.Nick;
            Competition competitionSelf = GetCompetitionFriend.GetCompetitionFriendForeLoop(UserPlayer.Instance.uid);
            // GetCompetitionFriendForeLoop returns an entry for any ID, so the count shown is the
            // cached entry's Voted value.
            text[1].text = string.Format(Singleton<Language>.Instance.Get("21301"), competitionSelf == null ? SetCompetitionDressSmg.VotedRriend + SetCompetitionDressSmg.VotedNormal : competitionSelf.Voted);
            if (!isPartActive)
            {
                text[2].text = "/";
                changeMatchSelfNo.gameObject.SetActive(true);
            }
            else
            {
                if (SetCompetitionDressSmg.RankPercent != 0)
                {
                    text[2].text = string.Format(Singleton<Language>.Instance.Get("21302"), SetCompetitionDressSmg.RankPercent);
                }
                else
                {
                    text[2].text = "/";
                }
            }
         
            InitRankTicketFriend();

            Button button = trans.GetComponent<Button>();
            // Clearing the listeners first keeps repeated list rebuilds from stacking several
            // handlers on the same button.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                if (isPartChange)
                {
                    return;
                }
                Image rankSelf = trans.GetComponent<Image>();
                // Clicking the ticket that is already selected does nothing.
                if (rankSelf == rankTickeFriend)
                {
                    return;
                }
                if(rankTickeFriend != null)
                {
                    rankTickeFriend.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_2");
                }
                rankTickeFriend = rankSelf;
                // Dressing is only started again when the player has an outfit, so the lock is set
                // only in that case.
                isPartChange = isPartActive;
                rankTickeFriend.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_3");
                partClothName.text = SetCompetitionDressSmg.Name;
                if (friendEffect != null)
                {
                    Destroy(friendEffect);
                }
                changeMatchSelfNo.gameObject.SetActive(!isPartActive);
                if (isPartActive)
                {
                    LoadWaitPosition();
                    friendPart.GetComponent<DancePvp>().EnemyCloth(UserPlayer.Instance.muserMatch.ClothMatchList, CompetitionFriendEffect, 1f, 12, null);
                    competition = GetCompetitionFriend.GetCompetitionFriendForeLoop(UserPlayer.Instance.uid);
                }
                else
                {
                    // Without an outfit the model moves off-screen to x -2000 and the selection is
                    // cleared, so the vote and cloth buttons refuse to act.
                    friendPart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2000f, 120f, 0f);
                    competition = null;
                }

                // The player never votes for themself, so the vote button and the vote-count badge
                // are hidden when this ticket is selected.
                changeMatchFreinds.SetActive(false);
                rankTicketSelect.SetActive(false);
            });

            changeMatchFreinds.SetActive(false);
            rankTicketSelect.SetActive(false);

        }
        /// <summary>
        /// 显示好友排行
        /// </summary>
        void InitRankTicketFriend()
        {
            // Reads the list that CompetitionType selects. The result is null when the type is
            // None.
            List<Competition> data = GetCompetitionFriend.CompetitionFriendList;
            int count = data.Count;
            for (int i = 0; i < count; i++)
            {
                if (friendRankinglist.Count <= i)
                {
                    // The pool grows only when the list is longer than any earlier one; existing
                    // rows are reused.
                    friendRankinglist.Add(HttpInitCreat.InitHttpInitCreat("Prefab/Match/_RankTicketFriend", FreindsList.transform, Vector3.zero, 0));
                }
                RectTransform trans = friendRankinglist[i].GetComponent<RectTransform>();
                trans.gameObject.SetActive(true);
                // Rows are stacked 165 units apart from y -91: row 0 sits at -91 and row 2 at
                // -421.
                trans.anchoredPosition3D = new Vector3(-5, -91 - 165 * i, 0);
                Text[] text = trans.GetComponentsInChildren<Text>(true);
                text[0].text = data[i].NameNick;
                // The loop variable of a for statement is shared by every iteration. Copying it
                // gives each click handler its own index; otherwise every click would read
                // data[count].
                int index = i;
                Competition _competition = data[index];
                Transform kingTra = trans.transform.GetChild(3);
                // Ranks 1 to 3 show a crown image from child 3 with sprite
                // "1_dapeihaoyou_{Rank+3}". For example, rank 1 uses "_4" and rank 3 uses "_6",
                // and the rank text is hidden.
                kingTra.gameObject.SetActive(_competition.Rank <= 3 && _competition.Rank > 0);
                if (_competition.Rank > 0 && _competition.Rank <= 3)
                {
                    kingTra.GetComponent<Image>().sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, string.Format("1_dapeihaoyou_{0}", data[i].Rank + 3));
                    text[2].gameObject.SetActive(false);
                }
                else
                {
                    text[2].gameObject.SetActive(true);
                    // Other ranks show as a number, with -1 shown as "-". Rank 0 also falls here
                    // and shows "0".
                    text[2].text = string.Format("{0}", data[i].Rank == -1 ? "-" : data[i].Rank.ToString());
                }
                
                text[1].text = string.Format(Singleton<Language>.Instance.Get("21301"), data[i].Voted);
                Text but = text[1];
                Button button = trans.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() =>
                {
                    if (isPartChange)
                    {
                        return;
                    }
                    Image rankSelf = trans.GetComponent<Image>();
                    if (rankSelf == rankTickeFriend)
                    {
                        return;
                    }
                    if(rankTickeFriend != null)
                    {
                        rankTickeFriend.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_2");
                    }
                    rankTickeFriend = rankSelf;
                    // Dressing always runs for a row, so the lock is always set until
                    // CompetitionFriendEffect clears it.
                    isPartChange = true;
                    rankTickeFriend.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_3");
                    partClothName.text = data[index].Name;
                    if (friendEffect != null)
                    {
                        Destroy(friendEffect);
                    }

                    LoadWaitPosition();
                    friendPart.GetComponent<DancePvp>().EnemyCloth(data[index].MListPush, CompetitionFriendEffect, 1f, 12, null);

                    if (!isPartActive)
                    {
                        changeMatchSelfNo.gameObject.SetActive(isPartActive);
                    }
                    // The vote button appears only in friend mode and never on the player's own
                    // row.
                    if (GetCompetitionFriend.CompetitionType == GetCompetitionFriend.ECompetitionType.Friend
                    && data != null && data[index].VotedId != UserPlayer.Instance.uid)
                    {
                        changeMatchFreinds.SetActive(true);
                    }
                    else
                    {
                        changeMatchFreinds.SetActive(false);
                    }
                    rankTicketSelect.SetActive(false);
                    // The vote sprite index is IsVotes + 3: an entry not yet voted for (0) shows
                    // "1_dapeitoupiao_3", and one already voted for (1) shows "_4", the same
                    // sprite ChangeMatchFreinds sets.
                    friendVoted.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, string.Format("1_dapeitoupiao_{0}", _competition.IsVotes + 3));
                    // Remembers this row's vote-count text, so a vote started now updates this row
                    // when the reply arrives.
                    partMatchTicket = but;
                    competition = _competition;
                });
            }
            // Makes the scroll content tall enough for every row: 183 + 165·count − 1, so 3 rows
            // give 677.
            FreindsList.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 183 + 165 * count - 1);
        }
        /// <summary>
        /// 投票好友
        /// </summary>
        void CompetitionVotedFriend(int value)
        {
            // On failure the entry goes back to not voted, so the player can try again. On success
            // the count is raised here and not fetched again.
            if (GetCompetitionFriend.Error != 0)
            {
                votedCompetition.IsVotes = 0;
            }
            else
            {
                votedCompetition.Voted++;
                // The badge is updated only if the voted entry is still the one selected.
                if (competition == votedCompetition)
                {
                    rankTicketSelect.SetActive(true);
                    rankTicketSelect.GetComponentInChildren<Text>().text = string.Format(Singleton<Language>.Instance.Get("21301"), votedCompetition.Voted);
                }
            }
            // The row text stored when the vote was sent is refreshed in both cases, with the
            // entry's current count.
            if (matchTicketing != null)
            {
                matchTicketing.text = string.Format(Singleton<Language>.Instance.Get("21301"), votedCompetition.Voted);
            }
        }
        /// <summary>
        /// 显示舞者效果
        /// </summary>
        /// <param name="eft"></param>
        private void CompetitionFriendEffect(GameObject eft)
        {
            // Called by EnemyCloth with its effect object when dressing ends, which unlocks clicks
            // and Exit.
            isPartChange = false;
            loadWait.LaodWaitRect(friendPart.transform, new Vector3(-565f, 100f, 0), gameObject);
            // Exit sets isFriendActive, so an effect that arrives after the panel closed is
            // destroyed and not shown.
            if (isFriendActive)
            {
                Destroy(eft);
                isFriendActive = false;
                return;
            }
            if (friendEffect != null)
            {
                Destroy(friendEffect);
            }
            friendEffect = eft;
            RectTransform rect = friendPart.GetComponent<RectTransform>();
            rect.localScale = Vector3.one;
            // The effect is placed under the panel's parent and then positioned and scaled there.
            // Only one effect is kept; any older one was destroyed above.
            friendEffect.transform.SetParent(transform.parent);
            friendEffect.transform.localPosition = new Vector3(-67.2f, 0, 54000);
            friendEffect.transform.localScale = new Vector3(192f, 192f, 216f);

        }
        void ChangeMatchFreinds()
        {
            if (competition == null)
            {
                return;
            }
            // An entry already voted for is skipped. IsVotes is set before the request, so a
            // second click while waiting sends nothing.
            if (competition.IsVotes == 1)
            {
                return;
            }
            competition.IsVotes = 1;
            // Remembers which entry and row text to update when the vote result arrives.
            votedCompetition = competition;
            matchTicketing = partMatchTicket;
            friendVoted.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeitoupiao_4");
            new HttpPublishClient(JsonUtility.ToJson(new ChangeFreinds(competition.VotedId)), "vote_friend", GetCompetitionFriend.CompetitionVotedFriendSmg, 1);
        }
        /// <summary>
        /// 好友服饰
        /// </summary>
        void MatchClothCheck()
        {
            // With no entry selected, for example on the player's own ticket without an outfit, a
            // prompt is shown instead.
            if (competition == null)
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21303"));
                return;
            }
            // Toggles the cloth grid. When open, the list and the own ticket move right (x 435 and
            // 453) to make room; closing puts them back at x -177 and -182.
            if (isFriendCloth)
            {
                isFriendCloth = false;
                freindsListArray.anchoredPosition3D = new Vector3(-177, 919f, 0);
                rankTicketSelf.anchoredPosition3D = new Vector3(-182 , 80, 0);
                npcManage.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                isFriendCloth = true;
                npcManage.transform.parent.parent.gameObject.SetActive(true);
                // All slots are hidden before SetAmount, so only slots that ChenckFriendShow finds
                // an icon for are shown again.
                CheckFriendSpalae();
                freindsListArray.anchoredPosition3D = new Vector3(435f, 919f, 0);
                rankTicketSelf.anchoredPosition3D = new Vector3(453, 80, 0);
                npcManage.SetAmount(competition.MListPush.Count);
            }
        }
        private void CheckFriendSpalae()
        {
            int tranCount = npcManage.transform.childCount;
            for (int i = 0; i < tranCount; i++)
            {
                npcManage.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        private void ChenckFriendShow(int index, Transform trans)
        {
            // Slots whose index is past the selected entry's cloth count, or whose item ID has no
            // icon, stay hidden.
            if (competition.MListPush.Count > index)
            {
                IconModle iconModle = IconRead.Intante.FindIconId(competition.MListPush[index].CCDid);
                if (iconModle != null)
                {
                    trans.gameObject.SetActive(true);
                    trans.GetComponent<Lottery.LotteryIconItem>().SetLotteryItem(index, iconModle);
                }
            }
        }
        void Exit()
        {
            // Closing is blocked while a model is being dressed, so the effect callback always
            // finds the panel as it left it.
            if (isPartChange)
            {
                return;
            }
            if (friendEffect != null)
            {
                Destroy(friendEffect);
            }
            loadWait.transform.parent.gameObject.SetActive(false);
            friendPart.SetActive(false);
            isFriendCloth = false;
            freindsListArray.anchoredPosition3D = new Vector3(-177, 919f, 0);
            rankTicketSelf.anchoredPosition3D = new Vector3(-182 , 80, 0);
            npcManage.transform.parent.parent.gameObject.SetActive(false);
            friendPart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2000f, 120f, 0f);
            if (rankTickeFriend != null)
            {
                rankTickeFriend.sprite = HttpInitCreat.LoadPackerSprite(SpriteArr, "1_dapeihaoyou_2");
            }
            rankTickeFriend = null;
            competition = null;
            // Shows the sibling views again before this panel is turned off.
            GetObject<Transform>("SuitShowBoby", transform.parent.gameObject).gameObject.SetActive(true);
            GetObject<Transform>("_MatchChangePair", transform.parent.gameObject).gameObject.SetActive(true);
            gameObject.SetActive(false);
            // Set after deactivation, so a dressing effect that arrives later is destroyed by
            // CompetitionFriendEffect. OnEnable sets it back to false.
            isFriendActive = true;
        }


        /// <summary>
        /// Request body for "vote_friend". JsonUtility writes the public field vote_id along with
        /// whatever serializable fields SerializeMode.Set fills in.
        /// </summary>
        [Serializable]
        public class ChangeFreinds : SerializeMode
        {
            public string vote_id;
            public ChangeFreinds(string voteId)
            {
                Set();
                vote_id = voteId;
            }
        }

    }
}
