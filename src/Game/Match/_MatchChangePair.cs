/*
 * Drives the match dress panel. It shows the player's competition dress, vote total, coin count
 * and crystal bar, and routes the panel's buttons to the dress change, judging, friend support,
 * ranking and reward screens. Awake wires the buttons and events and requests
 * get_player_competition. The reply lands in SetCompetitionDressSmg, whose GetCompetitionDress
 * event brings control back to GetCompetitionDress here to draw the data. The dress model is built
 * through DancePvp and handed to GetPlayerEffect, which places the effect and moves the model on
 * screen unless the panel was left meanwhile. Buttons that open another screen move the model off
 * screen at x -2000, hide the effect and deactivate this object.
 */
using Game;
using Game.ModleMate;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Sockets;
using Game.Tool;

namespace Game.Match
{
    public class _MatchChangePair : UIBaseMono
    {

        GameObject PlayerEffect;
        /// <summary>
        /// Shared static text content. Awake fills its SmgUpdata from language key 21304, and Enter
        /// spreads it over the panel's Text objects.
        /// </summary>
        public static readonly UIContent content = new UIContent(string.Empty);
        /// <summary>
        /// Cleared when the friend, ranking or reward screen opens, and set again in OnEnable.
        /// GetPlayerEffect reads it to keep the effect hidden if it arrives while the panel is
        /// away.
        /// </summary>
        bool exitActive = true;


        private GameObject matchChangeBg;//赛装换底
        private GameObject partSmall;//部件小图
        private GameObject partName;//部件名称
        private GameObject macthCompetitionChange;//刷新弹窗
        private int price;//刷新价格
        private GameObject matchCrystal;//晶体
        private _PromptInfo promptInfo;//提示信息


        private Transform crystalTrans;
        private RectTransform playerPart;
        private Text matchCoinTex;//国王币数量;
        /// <summary>
        /// True when the player has match clothes; OnEnable uses it to move the model back to its
        /// shown position.
        /// </summary>
        private bool isPartActive;//是否显示部件
        private LoadWaitAnim loadWait;
        private static Action<string,int> ok;


		private void Awake()
        {
            
            HttpLoop.Instance.SetCamera(0);
            content.SmgUpdata = Singleton<Language>.Instance.Get("21304");
            AddOnClick("ChangeClothes",ChangeClothes);//更改衣服
            AddOnClick("TheJudges",ChangeVoted);//评委投票
            AddOnClick("SupportFriends",ChangeFriendsVoted);//支持好友
            AddOnClick("Exit", Exit);//退出
            AddOnClick("ResetChangeClothes",ResetChangeClothes);//开启购买官方赛装更换权限
            AddOnClick("PartBig",PartBig);
            AddOnClick("PartSmall",PartSmall);
            AddOnClick("_MatchRank", CompetitionRank);//排名
            AddOnClick("ExchangeReward", CompetitionRankGift);//兑换奖励
            AddOnClick("MatchCoinIcon", macthCoinPrompt);//匹配金币
            AddOnClick("Crystal", MatchCrystal);//抵押晶体
            // Registered ahead of the request at the end of Awake, whose callback
            // SetCompetitionDressSmg.CompetitionDressSmg raises this event. OnDestroy removes it
            // together with the NMatch handler.
            Singleton<EventDispatch>.Instance.AddEvent<int>("GetCompetitionDress", CompetitionDressSmg);
            playerPart = GetObject<RectTransform>("SuitShowBoby", transform.parent.gameObject);
            matchChangeBg = GetObject<Transform>("MatchChangeBg", gameObject).gameObject;
            partSmall = GetObject<Transform>("PartSmall", gameObject).gameObject;
            partName = GetObject<Transform>("MatchingShow", gameObject).gameObject;
            matchCrystal = GetObject<Transform>("MatchCrystal", gameObject).gameObject;
            matchCoinTex = GetObject<Text>("MatchCoinTex", gameObject);
            crystalTrans = GetObject<Image>("Crystal", gameObject).transform;
            // Shows the current coin count at once; the NMatch handler then refreshes it on each
            // later NMatch event.
            SetMatch();
            Singleton<EventDispatch>.Instance.AddEvent("NMatch", SetMatch);
            Enter(content);
            SerializeMode mode = new SerializeMode();
            mode.Set();
            Debug.Log(JsonUtility.ToJson(mode));
            new HttpPublishClient(JsonUtility.ToJson(mode), "get_player_competition", SetCompetitionDressSmg.CompetitionDressSmg, 1);
        }
        private void OnEnable()
        {
            exitActive = true;
            if (PlayerEffect != null)
            {
                PlayerEffect.SetActive(true);
            }
            if (isPartActive)
            {
                // -345, 145 is the model's shown position, also used by GetPlayerEffect; -2000 on
                // x elsewhere puts the model out of view.
                playerPart.anchoredPosition3D = new Vector3(-345f, 145f, 0);
            }
        }

        public override void Enter(UIContent content)
        {
            base.Enter(content);
            // Each key of the parsed text pairs names a child Text under this panel, which gets
            // the pair's value.
            Dictionary<string, string> texts = UIContent.GetUISemeegs(content.SmgUpdata);
            foreach (KeyValuePair<string, string> pair in texts)
            {
                GetObject<Text>(pair.Key, gameObject).text = pair.Value;
            }
        }
        private void OnDestroy()
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<int>("GetCompetitionDress", CompetitionDressSmg);
            Singleton<EventDispatch>.Instance.RemoveEvent("NMatch", SetMatch);
        }
        /// <summary>
        /// 0 comes from the competition reply and redraws the panel, 2 refreshes the crystal bar,
        /// and other values are ignored.
        /// </summary>
        void CompetitionDressSmg(int value)
        {
            if (value == 0)
            {
                GetCompetitionDress();
            }
            else if (value == 2)
            {
                SetMatchCrystal();
            }
        }

        /// <summary>
        /// On a crystal error, shows the error prompt and leaves the bar as it is. Otherwise it
        /// lights all three crystals and sets PushRemains to 100, which fills the bar.
        /// </summary>
        void SetMatchCrystal()
        {
            if (MatchCrystalSmg.error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(MatchCrystalSmg.error,transform);
                return;
            }
            for (int i = 0; i < 3; i++)
            {
                crystalTrans.GetChild(i).gameObject.SetActive(true);
            }
            SetCompetitionDressSmg.PushRemains = 100;
            GetObject<Image>("Scrollbar", gameObject).fillAmount = 1;

        }

        void GetCompetitionDress()
        {
            // The dress, name and model are shown only when the player has match clothes.
            // Otherwise the part views are hidden and the model is moved off screen.
            isPartActive = UserPlayer.Instance.muserMatch.ClothMatchList.Count > 0;
            // The button that buys a new dress change is hidden while the competition is closed.
            if (!SetCompetitionDressSmg.IsCompetitionOpen)
            {
                GetObject<Image>("ResetChangeClothes", gameObject).gameObject.SetActive(false);
            }
            GetObject<Image>("PartBig", gameObject).gameObject.SetActive(isPartActive);
            if (isPartActive )
            {
                // Passes GetPlayerEffect as the callback that receives the resulting effect
                // object.
                playerPart.GetComponent<DancePvp>().EnemyCloth(UserPlayer.Instance.muserMatch.ClothMatchList, GetPlayerEffect);
                GetObject<Image>("FreeChange", gameObject).gameObject.SetActive(false);
                GetObject<Text>("ChangePushTex1", gameObject).text = SetCompetitionDressSmg.Name;

                // Whichever of this method and GetPlayerEffect runs first fixes which LoadWait
                // child is used: child 1 here, child 2 there.
                if (loadWait == null)
                { Transform trans = GetObject<RectTransform>("LoadWait", transform.parent.gameObject).transform;
                    loadWait = trans.GetChild(1).GetComponent<LoadWaitAnim>();
                    loadWait.transform.parent.gameObject.SetActive(true);
                }

            }
            else 
            {
                partSmall.SetActive(false);
                partName.SetActive(false);
                playerPart.anchoredPosition3D = new Vector3(-2000f, 120f, 0);
            }
           GetObject<Text>("BallotNumTex", gameObject).text = (SetCompetitionDressSmg.VotedNormal+ SetCompetitionDressSmg.VotedRriend).ToString();

            // Each 50 of PushRemains lights one more crystal after the first. With 75,
            // displayValue is 1, crystals 0 and 1 show and the bar fills to 0.75; even at 0,
            // crystal 0 stays lit.
            int displayValue = SetCompetitionDressSmg.PushRemains / 50;
            for (int i = 0; i < 3; i++)
            {
                crystalTrans.GetChild(i).gameObject.SetActive(i <= displayValue);
            }
            GetObject<Image>("Scrollbar", gameObject).fillAmount = (SetCompetitionDressSmg.PushRemains * 1.0f) / 100.0f;

        }

        /// <summary>
        /// Replaces the previous effect and parents the new one to the panel's parent with a fixed
        /// position and scale. It then either hides the effect when the panel was left, or lets the
        /// LoadWait animation move the model to its shown position.
        /// </summary>
        void GetPlayerEffect(GameObject game)
        {
            if (PlayerEffect != null) {

                Destroy(PlayerEffect);
            }
            playerPart.transform.localScale = Vector3.one;
            PlayerEffect =game;
            PlayerEffect.transform.SetParent(transform.parent);
            PlayerEffect.transform.localPosition = new Vector3(159.36f, 44.16f, 54000);
            PlayerEffect.transform.localScale = new Vector3(192, 192 , 216);

            if (!exitActive)
            {
                PlayerEffect.SetActive(false);
                playerPart.anchoredPosition3D = new Vector3(-2000f, 120f, 0);
                return;
            }
            if (loadWait == null)
            { Transform trans = GetObject<RectTransform>("LoadWait", transform.parent.gameObject).transform;
                loadWait = trans.GetChild(2).GetComponent<LoadWaitAnim>();
            }
            loadWait.LaodWaitRect(playerPart.transform, new Vector3(-345f, 145f, 0), gameObject);
        }
        /// <summary>
        /// 更改衣服
        /// </summary>
        private void ChangeClothes()
        {
            // Joining needs a level strictly above competition_join_lv; at exactly that level the
            // prompt is shown instead.
            if (UserPlayer.Instance.Level <=FontTool.tryParse(ZhLanguage.GetVariable("competition_join_lv")) )
            {
                PromptInfo(Singleton<Language>.Instance.Get("21305"));
                return;
            }
            if (!SetCompetitionDressSmg.IsCompetitionOpen)
            {
                PromptInfo(Singleton<Language>.Instance.Get("21306"));
                return;
            }

            // Marks PartModleData with MatchEnum before loadOverDo completes the switch to the
            // cloth scene.
            GameStartLogic.Instance.LoadScence("GameCloth");
            PartModleData.instance.plane = PanelEnum.MatchEnum;
            GameStartLogic.Instance.loadOverDo();
        }
        /// <summary>
        /// 评委投票
        /// </summary>
        private void ChangeVoted()
        {
            if (UserPlayer.Instance.Level <=FontTool.tryParse(ZhLanguage.GetVariable("competition_join_lv")) )
            {
                PromptInfo(Singleton<Language>.Instance.Get("21307"));
                return;
            }
            if (!SetCompetitionDressSmg.IsCompetitionOpen)
            {
                PromptInfo(Singleton<Language>.Instance.Get("21306"));
                return;
            }
            // Judge voting also needs the rank flag from the competition reply to be on.
            if (!SetCompetitionDressSmg.IsCompetitionRank)
            {
                PromptInfo(Singleton<Language>.Instance.Get("21308"));
                return;
            }
            GameStartLogic.Instance.LoadScence("GameVoted");
            GameStartLogic.Instance.loadOverDo();
        }
        /// <summary>
        /// 支持好友
        /// </summary>
        private void ChangeFriendsVoted()
        {
            if (UserPlayer.Instance.Level <=FontTool.tryParse(ZhLanguage.GetVariable("competition_join_lv")) )
            {
                PromptInfo(Singleton<Language>.Instance.Get("21309"));
                return;
            }
            if (!SetCompetitionDressSmg.IsCompetitionOpen)
            {
                PromptInfo(Singleton<Language>.Instance.Get("21310"));
                return;
            }
            if (!SetCompetitionDressSmg.IsCompetitionRank)
            {
                PromptInfo(Singleton<Language>.Instance.Get("21311"));
                return;
            }
            // Leaves for the shared friends/ranking view. exitActive is cleared first so an effect
            // delivered later stays hidden, and CompetitionType tells that view to show friends.
            exitActive = false;
            GetCompetitionFriend.CompetitionType = GetCompetitionFriend.ECompetitionType.Friend;
            playerPart.anchoredPosition3D = new Vector3(-2000f, 120f, 0);
            if (loadWait != null)
            {
                loadWait.transform.parent.gameObject.SetActive(false);
            }
            GetObject<Transform>("_MatchChangeFreinds", transform.parent.gameObject).gameObject.SetActive(true);
            if (PlayerEffect != null)
            {
                PlayerEffect.SetActive(false);
            }
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 排名
        /// </summary>
        private void CompetitionRank()
        {
            if (UserPlayer.Instance.Level <= FontTool.tryParse(ZhLanguage.GetVariable("competition_join_lv")))
            {
                PromptInfo(Singleton<Language>.Instance.Get("21312"));
                return;
            }
            exitActive = false;
            // Opens the same view as friend support, switched to ranking mode; unlike it, no open
            // or rank flag check is made.
            GetCompetitionFriend.CompetitionType = GetCompetitionFriend.ECompetitionType.Ranking;
            playerPart.anchoredPosition3D = new Vector3(-2000f, 120f, 0);
            if (loadWait != null)
            {
                loadWait.transform.parent.gameObject.SetActive(false);
            }
            GetObject<Transform>("_MatchChangeFreinds", transform.parent.gameObject).gameObject.SetActive(true);
            if (PlayerEffect != null)
            {
                PlayerEffect.SetActive(false);
            }
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 排名奖励
        /// </summary>
        private void CompetitionRankGift()
        {
            if (UserPlayer.Instance.Level <= FontTool.tryParse(ZhLanguage.GetVariable("competition_join_lv")))
            {
                PromptInfo(Singleton<Language>.Instance.Get("21313"));
                return;
            }
            exitActive = false;
            playerPart.anchoredPosition3D = new Vector3(-2000f, 120f, 0);
            if (loadWait != null)
            {
                loadWait.transform.parent.gameObject.SetActive(false);
            }
            // Reward exchange opens a separate _MatchExchange component rather than the friends
            // view.
            GetObject<_MatchExchange>("_MatchExchange", transform.parent.gameObject).Enter(null);
            if (PlayerEffect != null)
            {
                PlayerEffect.SetActive(false);
            }
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 查看国王币数量
        /// </summary>
        void SetMatch()
        {
            matchCoinTex.text = UserPlayer.Instance.NMatch.ToString();
        }
        /// <summary>
        /// 开启购买新更换权限询问窗口
        /// </summary>
        void ResetChangeClothes()
        {
            // The dialog is built only on the first call; each open shows the price of now, which
            // the Buy listener checks and takes.
            price = SetCompetitionDressSmg.PriceChangeRank();
            if (macthCompetitionChange == null)
            {
                macthCompetitionChange = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform);
                Text text = GetObject<Text>("RefreshPrompt_ConstValue_Font2", macthCompetitionChange);
                text.fontSize = 45;
                RectTransform rect = text.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(800, 175);
                rect.anchoredPosition3D = Vector3.zero;
                text.text = Singleton<Language>.Instance.Get("21046");
                GetObject<Button>("RefreshPrompt_ChangeValue_Exit", macthCompetitionChange).onClick.AddListener(delegate ()
                {
                    macthCompetitionChange.SetActive(false);
                });
                GetObject<Button>("RefreshPrompt_ChangeValue_Buy", macthCompetitionChange).onClick.AddListener(delegate ()
                {
                    macthCompetitionChange.SetActive(false);
                    // Too little currency shows error 20002 and sends nothing. Otherwise the
                    // request is sent, and the counter and currency change locally right away,
                    // before any reply.
                    if (UserPlayer.Instance.Masonry<price)
                    {
                        HttpLoop.Instance.ErrorSmgPrompt(20002, transform);
                        return;
                    }
                    //购买新的换装权限
                    SerializeMode mode = new SerializeMode();
                    mode.Set();
                    new HttpPublishClient(JsonUtility.ToJson(mode), "random_competition_cloth", IconModleMgr.Intante.MatchClothFromServer, 1);
                    // Raising RandomClothTimes moves PriceChangeRank to the next price entry for
                    // the next open.
                    SetCompetitionDressSmg.RandomClothTimes++;
                    UserPlayer.Instance.Masonry -=price;
                });
            }
            else {
                macthCompetitionChange.SetActive(true);
            }
            GetObject<Text>("RefreshPrompt_ChangeValue_CoinNum", macthCompetitionChange).text = price.ToString();
        }
        /// <summary>
        /// 部件放大
        /// </summary>
        void PartBig()
        {
            // PartBig and PartSmall toggle opposite sets: the enlarged part view against the coin
            // display and background.
            partSmall.SetActive(true);
            matchCoinTex.transform.parent.gameObject.SetActive(false);
            matchChangeBg.SetActive(false);
        }
        /// <summary>
        /// 部件缩小
        /// </summary>
        void PartSmall()
        {
            partSmall.SetActive(false);
            matchCoinTex.transform.parent.gameObject.SetActive(true);
            matchChangeBg.SetActive(true);
        }
        /// <summary>
        /// 匹配金币提示
        /// </summary>
        void macthCoinPrompt()
        {
            PromptInfo(Singleton<Language>.Instance.Get("21314"));
        }
        /// <summary>
        /// 抵押晶体
        /// </summary>
        void MatchCrystal()
        {
        }

        void Exit()
        {
            GameStartLogic.Instance.LoadScence("GameMain");
            GameStartLogic.Instance.loadOverDo();
        }


        /// <summary>
        /// The prompt view is created on first use and then reused. The message is wrapped in the
        /// _PromptInfo_Info#...# form that its Enter reads.
        /// </summary>
        void PromptInfo(string smg)
        {
            if (promptInfo == null)
            {
                GameObject game = HttpInitCreat.InitHttpInitCreat("Prefab/ScenePath/_PromptInfoView", transform);
                promptInfo = game.GetComponent<_PromptInfo>();
            }
            promptInfo.Enter(string.Format("_PromptInfo_Info#{0}#", smg));
        }


    }
}
