/*
 * Builds the in-dance conversation UI. DanceTarget asks the server for the current dance's target
 * list when its button is pressed, and once automatically the first time; it then fills a target
 * panel, created once, with progress rows. NPCLove types an NPC line out character by character,
 * and a second click completes it. NpcMainUI lays out the NPC option menu from the top slot
 * downward according to what the NPC offers. NpcStandDialog shows the speaker's portrait, name and
 * heart row. PlayerMainUI forwards the player menu's button index through the "DancesMuen" event
 * and attaches DanceTarget to its fourth button.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;
using Game.ModleMate;
using Game.Logic;
namespace Game.UIView.Dances
{
    public class DanceTarget : MonoBehaviour {

        private static bool isShow = false;
        /// <summary>
        /// Target ids from the first non-empty response, shared by all instances; RemoveTarget
        /// clears it so the next response reloads it.
        /// </summary>
        private static string[] targetKey;
        /// <summary>
        /// Static, so a newly created target button starts visible or hidden according to the last
        /// response.
        /// </summary>
        public static bool isHave { get; private set; }  
        GameObject targetGame; //目标UI
        Dance party; //记录目标
        

        //初始化
        void Awake() {
            party = DanceLogic.Instance.CurrDance;
            TargetModeMgr.ReadTarget();
            //得到目标按钮添加监听
            gameObject.GetComponent<Button>().onClick.AddListener(OnClickTargetPost);
            gameObject.SetActive(isHave);
            // While isTaegetShow is false, isHave is reset and the request is sent straight away,
            // so the panel opens without a click; setting the flag stops later instances from
            // repeating this.
            if (!DanceLogic.Instance.isTaegetShow) {
                isHave = false;
                OnClickTargetPost();
                DanceLogic.Instance.isTaegetShow = true;
            }
        }
        //跳舞结束之后移除事件
        void OnDestroy() {
            if (targetGame!=null)
            {
                targetGame.transform.GetChild(1).GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }
        /// <summary>
        /// 目标重置
        /// </summary>
        public static void RemoveTarget() {
            isShow = false;
            targetKey = null;
        }
        //向服务器请求目标数据，得到数据后显示目标界面
        void OnClickTargetPost() {
            //发送数据的地方
            AccountsMode partys = new AccountsMode(party.Id);
            Debug.Log(JsonUtility.ToJson(partys));
            // The response arrives later in OnClickTargetGet; the panel below is created or hidden
            // now and only shown when a non-empty list comes back.
            new HttpPublishClient(JsonUtility.ToJson(partys), "get_target_info", OnClickTargetGet, 1);//发送数据
            //如果目标UI为null则创建
            if (targetGame == null) {
                //初始化UI界面
                targetGame = HttpInitCreat.InitHttpInitCreat("Prefab/Talk/TargetUIForm", transform.parent.parent, Vector3.zero, 0);
                targetGame.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = FontTool.NpcFactionTool(party.Famliy);
                targetGame.transform.GetChild(0).GetChild(7).GetComponent<Text>().text = FontTool.TagTool(party.Title);
                targetGame.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() => {
                    targetGame.SetActive(false);
                });
            }
            targetGame.SetActive(false);
        }
        void OnClickTargetGet(string smg, int error) {
            Debug.Log(smg);
            if (error != 0) {
                // On an error code the prompt is shown and the parent menu is made active again,
                // leaving the panel hidden.
                HttpLoop.Instance.ErrorSmgPrompt(error , transform.parent.parent);
                transform.parent.gameObject.SetActive(true);
                return;
            } else {
                //初始化JSON
                JSONNode HttpJson = JSONNode.Parse(smg);
                JSONNode targetInfJson = HttpJson[HttpKeys.Key_data];
                // data.target_id_list holds the ids; for each id the data object also carries the
                // current count under the id and the goal under the id followed by "num".
                JSONArray targetKeyArray = (JSONArray)targetInfJson["target_id_list"];
                int lenght = targetKeyArray.Count;
                //进一步处理JSON 没有目标目标按钮消失

                if (lenght == 0) {
                    // An empty list hides this button and records isHave false, so later instances
                    // start hidden.
                    gameObject.SetActive(false);
                    Debug.Log("isHave = " + isHave);
                    isHave = false;
                    return;
                } else {
                    targetGame.SetActive(true);
                    isHave = true;
                    gameObject.SetActive(isHave);
                }
                //初始化目标ID
                if (targetKey == null) {
                    // Ids are copied only when nothing is cached, so later responses reuse the
                    // cached ids until RemoveTarget runs.
                    targetKey = new string[lenght];
                    for (int i = 0; i < lenght; i++) {
                        targetKey[i] = targetKeyArray[i].ToString();
                        Debug.Log(targetKey[i]);
                    }
                }
                //目标显示
                int nTarget = 0;
                
                for (int i = 0; i < lenght; i++) {
                    TargetMode targetMode = TargetModeMgr.FindTarget(targetKey[i]);
                    // Rows are the panel's children from index 6 on. nTarget advances only for ids
                    // that TargetModeMgr knows, so an unknown id hides the current row and the
                    // next known target takes that row instead.
                    Transform targetTransform = targetGame.transform.GetChild(6 + nTarget);
                    if (targetMode == null) {
                        targetTransform.gameObject.SetActive(false);
                        continue;
                    }
                    nTarget++;
                    targetTransform.gameObject.SetActive(true);
                    int targetCurrent = targetInfJson[targetKey[i]].AsInt;
                    int targetGoal = targetInfJson[targetKey[i] + "num"].AsInt;
                    if (targetCurrent >= targetGoal) {
                        // Progress at or over the goal shows child 4 and is capped for display, so
                        // 7 of 5 reads "5/5" with a full bar.
                        targetTransform.GetChild(4).gameObject.SetActive(true);
                        targetCurrent = targetGoal;
                    } else {
                        targetTransform.GetChild(4).gameObject.SetActive(false);
                    }
                    targetTransform.GetChild(0).GetComponent<Text>().text = targetMode.content + "   " + targetCurrent + "/" + targetGoal;
                    targetTransform.GetChild(1).GetComponent<Text>().text = "+" + targetMode.rewardNum;
                    // The scrollbar size is the fraction done, so 2 of 5 gives 0.4.
                    targetTransform.GetChild(2).GetComponent<Scrollbar>().size = (((float)targetCurrent) * 1f / targetGoal);
                }
                // The total reward text is 5 per shown row, so three rows give "+15".
                targetGame.transform.GetChild(3).GetComponent<Text>().text = "+" + 5 * nTarget;
            }
            // If the menu holding this button was closed meanwhile, the panel is hidden again so
            // it does not pop up on its own.
            if (!transform.parent.gameObject.activeSelf) {
                //目标界面主动点击目标ui界面
                targetGame.SetActive(false);
            }
        }
    }
}
/// <summary>
/// NPC爱心
/// </summary>
public class NPCLove : MonoBehaviour
{
    public Text NpcWord; //NPC词句
    public Button NpcWordNext; //下一句词

    /// <summary>
    /// True while the typing repeat is running; LoveView uses it to choose between starting and
    /// finishing.
    /// </summary>
    bool isActive;//判断是否显示全部
    string word = string.Empty;//字符串
    /// <summary>
    /// Number of characters currently shown.
    /// </summary>
    int length; //字符长度

    //添加按钮事件
    void Awake() {
        NpcWordNext.onClick.AddListener(() => {
            LoveView(NpcWordNext.gameObject);
        });
    }
    /// <summary>
    /// 设置词句
    /// </summary>
    /// <param name="str"></param>
    public void SetWord(string str) {
        try {
            word = str;
        } catch (Exception) {
            word = null;
        }
    }

    /// <summary>
    /// 点击按钮逻辑实现在InvokeRepeating内运行NpcWordPrinter
    /// </summary>
    /// <param name="go">按钮界面传来的gameObject毫无作用</param>
    public void LoveView(GameObject go) {
        // The first click prints one more character every 0.05 seconds. A click while printing
        // cancels that, shows the whole line and clears word and length.
        if (!isActive) {
            InvokeRepeating("NpcWordPrinter", 0.01f, 0.05f);
            isActive = true;
        } else {
            isActive = false;
            CancelInvoke("NpcWordPrinter");
            NpcWord.text = word;
            length = 0;
            word = string.Empty;
        }
    }
    /// <summary>
    /// 词句的填充方法
    /// </summary>
    void NpcWordPrinter() {
        try {
            // Once length passes the end of word, Substring throws ArgumentOutOfRangeException and
            // the catch shows the full line and stops; for "Hi" the text goes "H", "Hi", then the
            // third call ends the repeat.
            length++;
            NpcWord.text = word.Substring(0, length);
        } catch (Exception) {
            isActive = false;
            NpcWord.text = word;
            length = 0;
            CancelInvoke("NpcWordPrinter");
        }
    }
}
namespace Game.UIView.Dances
{
    /// <summary>
    /// NPC调用的实现界面的
    /// </summary>
    public class NpcMainUI : DanceMuenNpc, IMuenNpcOption
    {
        /// <summary>
        /// Set once one option of a mutually exclusive group (special dialogue, quest, follow, gift
        /// ask) is shown, so later ones in that group stay hidden for this build.
        /// </summary>
        bool isChange = false;

        //NPC菜单开启
        void OnEnable() {
            if (gNpcOption == null) {
                // Only runs while gNpcOption is null; optionNum 6 makes NpcMeunOption start at
                // slot index 5.
                optionNum = 6;
                UpdateOption();
            }
        }

        //销毁事件
        void OnDestroy() {
            base.OnDestroy();
        }

        #region 选项菜单
        /// <summary>
        /// 是否gen关心过
        /// </summary>
        /// <param name="optionPos">菜单的位置Y值</param>
        /// <param name="isGen"></param>
        /// <returns></returns>
        int NpcMenuGen(int optionPos, bool isGen) {
            if (!isChange) {
                try {
                    if (isGen) {
                        // The follow option is shown without being moved to a slot position, yet
                        // it still uses up one slot index.
                        mNpcOption[5].gameObject.SetActive(true);
                        isChange = true;
                        optionPos--;
                    } else {
                        mNpcOption[5].gameObject.SetActive(false);
                    }
                } catch (System.Exception) {
                    // Any exception while toggling falls back to hiding the follow option.
                    mNpcOption[5].gameObject.SetActive(false);
                }
            } else {
                mNpcOption[5].gameObject.SetActive(false);
            }
            return optionPos;
        }
        /// <summary>
        /// 是否有任务
        /// </summary>
        /// <param name="optionPos">菜单的位置Y值</param>
        /// <param name="danceNpc"></param>
        /// <returns></returns>
        int NpcMenuQuest(int optionPos, DanceNPC danceNpc) {
            if (!isChange) {
                if (danceNpc.questDialog != null) {
                    isChange = true;
                    mNpcOption[1].gameObject.SetActive(true);
                    // Each shown option takes the position stored for the current slot index, then
                    // moves the index down by one.
                    rNpcOption[1].anchoredPosition3D = vNpcOption[optionPos];
                    tDialogNameTex.text = danceNpc.questDialog.Name;
                    optionPos--;
                } else {
                    mNpcOption[1].gameObject.SetActive(false);
                }
            }
            return optionPos;
        }

        int NpcMenuRival(int optionPos, DanceNPC danceNpc) {
            if (DanceLogic.Instance.CurrDance.Id == "3000128" || DanceLogic.Instance.CurrDance.Id == "3000129")
            {
                // For these two dance ids the rival option is hidden and no slot is used.
                mNpcOption[4].gameObject.SetActive(false);
                return optionPos;
            }
            //如果竞争对手的对象不等于空
            if (danceNpc.NpcRival != null) {
                //检索是否已经由竞争对手
                if (!danceNpc.NpcRival.IsRival)
                {
                    Debug.Log(danceNpc.PartyNpc.npc_sex);
                    // Offered only when the NPC has a rival entry that is not yet marked as a
                    // rival; this option ignores isChange.
                    mNpcOption[4].gameObject.SetActive(true);
                    rNpcOption[4].anchoredPosition3D = vNpcOption[optionPos];
                    optionPos--;
                }
                else
                {
                    mNpcOption[4].gameObject.SetActive(false);
                }
            } else
            {
                mNpcOption[4].gameObject.SetActive(false);
            }
            return optionPos;
        }
        /// <summary>
        /// NPC 跳舞礼物询问
        /// </summary>
        /// <returns></returns>
        int NpcMenuFavorAsk(int optionPos, DanceNPC danceNpc) {
            if (!isChange) {
                // Gift asking needs a positive favor value and no earlier option from the
                // exclusive group.
                if (danceNpc.m_Favor > 0) {
                    mNpcOption[3].gameObject.SetActive(true);
                    rNpcOption[3].anchoredPosition3D = vNpcOption[optionPos];
                    isChange = true;
                    optionPos--;
                } else {
                    mNpcOption[3].gameObject.SetActive(false);
                }
            } else {
                mNpcOption[3].gameObject.SetActive(false);
            }
            return optionPos;
        }
        /// <summary>
        /// 跳舞
        /// </summary>
        /// <param name="optionPos"></param>
        /// <param name="danceNpc"></param>
        /// <returns></returns>
        int NpcMenuDance(int optionPos, DanceNPC danceNpc) {
            // Not gated by isChange, so it shows whenever the NPC's dance dialog allows dancing.
            if (danceNpc.NpcDanceDialog.IsDances) {
                mNpcOption[2].gameObject.SetActive(true);
                rNpcOption[2].anchoredPosition3D = vNpcOption[optionPos];
                optionPos--;
            } else {
                mNpcOption[2].gameObject.SetActive(false);
            }
            return optionPos;
        }
        //特殊对话菜单
        int NpcMenuSpecial(int optionPos, DanceNPC danceNpc, string danceName) {
            if (danceNpc.specialTrees.Count > 0) {
                // Special dialogue trees and a plain NPC dialogue both use slot 1 with the dance
                // name as label. Showing it claims isChange, which then hides quest, follow and
                // gift ask.
                mNpcOption[1].gameObject.SetActive(true);
                rNpcOption[1].anchoredPosition3D = vNpcOption[optionPos];
                tDialogNameTex.text = danceName;
                isChange = true;
                optionPos--;
            } else if (danceNpc.mNpcDailog != null) {
                mNpcOption[1].gameObject.SetActive(true);
                rNpcOption[1].anchoredPosition3D = vNpcOption[optionPos];
                tDialogNameTex.text = danceName;
                isChange = true;
                optionPos--;
            } else {
                mNpcOption[1].gameObject.SetActive(false);
            }
            return optionPos;
        }
        //闲聊
        void NpcMenuChat(DanceNPC danceNpc) {
            string chat;
            // The chat label uses one localized key for "女" and another for any other value.
            if (danceNpc.PartyNpc.npc_sex == "女")
            {
                chat = Language.Instance.Get("21355");
            }
            else
            {
                chat = Language.Instance.Get("21356");
            }
            mNpcOption[6].GetComponentInChildren<Text>().text = chat;
        }
        public override void NpcMeunOption(DanceNPC danceNpc, string danceName) {
            // Slots fill from optionNum-1 downward in the order below. With optionNum 6, if
            // special, rival and dance are offered, they land at vNpcOption[5], [4] and [3].
            // isChange is reset so each build starts with the exclusive group open, and option 7
            // is always shown.
            int nAtion = optionNum - 1;
            isChange = false;
            mNpcOption[7].gameObject.SetActive(true);

            //闲聊菜单
            NpcMenuChat(danceNpc);
            //特殊对话菜单
            nAtion = NpcMenuSpecial(nAtion, danceNpc, danceName);
            //任务菜单
            nAtion = NpcMenuQuest(nAtion, danceNpc);
            //关注
            nAtion = NpcMenuGen(nAtion, danceNpc.GenNum != 0);

            //对手
            nAtion = NpcMenuRival(nAtion, danceNpc);

            //跳舞时送礼
            nAtion = NpcMenuFavorAsk(nAtion, danceNpc);
            //跳舞
            nAtion = NpcMenuDance(nAtion, danceNpc);
            //特殊对话菜单
            nAtion = NpcMenuSpecial(nAtion, danceNpc);
        }

        #endregion

        public void MuenNpcOptionShow(DanceNPC danceNpc, string danceName) {
            NpcMeunOption(danceNpc, danceName);
        }

        public void MuenNpcOptionAction(bool isSelfAction = false) {
            // Shows the menu when isSelfAction is true and hides it otherwise; the default hides
            // it.
            gameObject.SetActive(isSelfAction);
        }
    }
    /// <summary>
    /// NPC装载模型的类
    /// </summary>
    public class NpcStandDialog : MonoBehaviour
    {
        public Text m_Mood_Name; //title名字

        /// <summary>
        /// Number of hearts in use; Awake hides the heart slots from this index up to 3, which with
        /// 3 is only the fourth.
        /// </summary>
        public static int nLoveMax = 3; //爱心上限
        [SerializeField]
        UnityEngine.UI.Image[] m_Mood; //爱心两种状态
        [SerializeField]
        GameObject[] m_Mood_Effect; //爱心的特效做动画

        [SerializeField]
        GameObject m_Mood_Game; //爱心控制器

        bool isTime = false;//眨眼实现
        /// <summary>
        /// Shared player model from GameObjectDont, fetched and set up on first use by
        /// InstantiatePartModle.
        /// </summary>
        PartyPlayerDont mPalyerStand;

        GameObject mEnemyStand;
        string mEnemyName;

        public Sprite[] Mood_Spr;//爱心的精灵

        public bool isPlayerStand; //判断站位
        public Image mNpcStand; //npc直立的界面
        public Image mNpcFacial; //眨眼的界面

        void Awake() {
            for (int i = nLoveMax; i < 4; i++) {
                this.m_Mood_Effect[i].transform.parent.gameObject.SetActive(false);
            }
        }

        //实例化角色
        void InstantiatePartModle() {
            // Start values passed by ref to the model's setup calls: scale 1, camera -1, a
            // left-side position and a 90° z rotation.
            int camera = -1;
            mPalyerStand = GameObjectDont.GDInstance.PlayerDont;
            Vector3 size = new Vector3(1, 1, 1);
            mPalyerStand.PartModleSize(ref size);
            mPalyerStand.PartModleCamera(ref camera);
            Vector3 pos = new Vector3(-615, -30, 0);
            mPalyerStand.PartModleRectPos(ref pos);
            Vector3 rot = new Vector3(0, 0, 90);
            mPalyerStand.PartModlePos(ref rot);
            mPalyerStand.PartModleEnable(true);
            mPalyerStand.SetEffectPosSize(new Vector3(-115, -131, 54000), new Vector3(1 * 192 , 1 * 192 , 1 * 216));
        }

        /// <summary>
        /// 设置站立名字并显示角色
        /// </summary>
        public void SetStandName(string name) {
            //玩家的名字显示
            if ( UserPlayer.Instance.playerName && !string.IsNullOrEmpty( UserPlayer.Instance.Nick ) )
            {
                // Used when the playerName flag is set and a nickname exists; otherwise the given
                // name is shown, except that "玛格达"/"Magda" is replaced by a localized string.
                m_Mood_Name.text = UserPlayer.Instance.Nick;
            }
            else
            {
                if ( name == "玛格达" || name == "Magda" )
                {
                    m_Mood_Name.text = Language.Instance.Get( "21057" );
                }
                else
                {
                    m_Mood_Name.text = name;
                }
            }

            gameObject.SetActive(true);
            if (mPalyerStand == null) {
                InstantiatePartModle();
            }
            // A player stand faces forward at x -615; otherwise the model is turned 180° about y
            // and moved to x 1690, facing the other way on the right.
            if (isPlayerStand) {
                mPalyerStand.PartModleRotation(Vector3.zero);
                Vector3 Pos = new Vector3(-615, -30, 0);
                mPalyerStand.PartModleRectPos(ref Pos);
            } else {
                mPalyerStand.PartModleRotation(new Vector3(0, 180, 0));
                Vector3 iPos = new Vector3(1690, -30, 0);
                mPalyerStand.PartModleRectPos(ref iPos);
            }
            
            mPalyerStand.ActiveEnable(true);
            mNpcFacial.gameObject.SetActive(false);
        }

        //舞会动画的时候显示名称
        public void AccountDanceShow(string name) {
            // Reuses SetStandName for the name and model setup, then hides this dialog and moves
            // the model to the dance-animation spot.
            SetStandName(name);
            gameObject.SetActive(false);
            mPalyerStand.PartModleRotation(Vector3.zero);
            Vector3 Pos = new Vector3(-634, 139, 0);
            mPalyerStand.ActiveEnable(true);
            mPalyerStand.PartModleRectPos(ref Pos);
            mPalyerStand.SetEffectPosSize(new Vector3(-133, 40, 54000), new Vector3(1 * 192, 1 * 192, 1 * 216));
        }


        //爱心
        public void SetStandLove() {
            m_Mood_Game.SetActive(false);
        }

        IEnumerator EfcExit(GameObject go) {
            yield return new WaitForSeconds(2f);
            go.SetActive(false);
        }

        public void SetLovesEft(int oldIndex, int news) {
            // Does nothing while the dialog is inactive, so heart changes made then are not shown
            // later.
            if(!gameObject.activeSelf)
            {
                return;
            }
            for (int i = 0; i < nLoveMax; i++) {
                m_Mood_Effect[i].SetActive(false);
            }
            m_Mood_Game.SetActive(true);
            // Hearts below news get the full sprite and the rest the empty one. Only hearts from
            // oldIndex up to news-1 play their effect, so oldIndex 1 and news 3 fill all three and
            // animate the second and third.
            for (int i = 0; i < news; i++) {
                m_Mood[i].sprite = Mood_Spr[1];
                if (i < news && i >= oldIndex)
                    m_Mood_Effect[i].SetActive(true);
            }
            for (int i = news; i < nLoveMax; i++) {
                m_Mood[i].sprite = Mood_Spr[0];
            }
        }
        /// <summary>
        /// 玩家角色显示
        /// </summary>
        public void SetPartModlePlayer() {
            if (mPalyerStand == null) {
                InstantiatePartModle();
            }
            // On the player stand the shared model is hidden, leaving room for the NPC portrait.
            if (isPlayerStand) {
                mPalyerStand.ActiveEnable(false);
            }
        }

        public void PvpEnemyInit(GameObject enemyPartModle,string enemyName) {
            // Only the non-player stand keeps the opponent's model and name, which SetStandFacial
            // uses.
            if (!isPlayerStand) {
                mEnemyStand = enemyPartModle;
                mEnemyName = enemyName;
            }
        }

        /// <summary>
        /// NPC站立位
        /// </summary>
        /// <param name="stand"></param>
        /// <param name="name"></param>
        /// <param name="facial"></param>
        public void SetStandFacial(string stand, string name, string facial ,bool isName = true) {
            if (name != "主角") {
                // For any speaker other than "主角", the shared model is hidden when this is the
                // player stand.
                SetPartModlePlayer();//显示角色模型
            }
            //如果是对手
            if ((name == "对手" || name == "Opponent" || name == "상대방") && mEnemyStand != null) {
                // The three opponent names show the stored enemy model and name instead of a
                // portrait, but only after PvpEnemyInit has supplied a model.
                SetStandLove();
                mEnemyStand.SetActive(true);
                mNpcFacial.gameObject.SetActive(false);
                m_Mood_Name.text = mEnemyName;
                gameObject.SetActive(true);
                return;
            }
            if (mEnemyStand != null) {
                // Any other speaker hides the enemy model.
                mEnemyStand.SetActive(false);
            }

            // Both name and stand empty, or both null, hides the dialog entirely.
            if ((name == string.Empty && stand == string.Empty) || (name == null && stand == null)) {
                SetPartModlePlayer();
                mNpcFacial.gameObject.SetActive(false);
                gameObject.SetActive(false);
                return;
            }
            if (!isName) {
                // isName false replaces the speaker's name with a localized placeholder.
                name = Language.Instance.Get("21357");
            }
            m_Mood_Name.text = name;
            gameObject.SetActive(true);
            mNpcFacial.gameObject.SetActive(true);
            mNpcStand.gameObject.SetActive(true);
            Debug.Log("stand:" + stand);
            // A stand id loads the portrait material; without one, both the portrait and the
            // facial layer are hidden.
            if (!string.IsNullOrEmpty(stand))
                mNpcStand.material = AssetsBundleManage.Instance.LoadAbundleNpcMateStand(stand);
            else
            {
                mNpcStand.material = null;
                mNpcStand.gameObject.SetActive(false);
            }
            if (facial == string.Empty) {
                // An empty facial falls back to "0", giving the material suffix "_0"; a null
                // facial is left as it is.
                facial = "0";
            }
            if (!string.IsNullOrEmpty(stand))
                mNpcFacial.material = AssetsBundleManage.Instance.LoadAbundleNpcMateStand(stand, "_" + facial);
            else
            {
                mNpcFacial.material = null;
                mNpcFacial.gameObject.SetActive(false);
            }
        }
        void Set_Facial() {
            // Each call flips the facial layer, so repeated calls make it blink; OnDisable cancels
            // such calls and hides the layer.
            mNpcFacial.gameObject.SetActive(isTime);
            isTime = !isTime;
        }
        void  OnDisable() {
            CancelInvoke("Set_Facial");
            mNpcFacial.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 玩家菜单处理
    /// </summary>
    public class PlayerMainUI : MonoBehaviour
    {
        /// <summary>
        /// True while this menu is enabled; cleared when an option closes it, or when it is
        /// disabled or destroyed.
        /// </summary>
        public static bool IsActive { get; private set; }
        Button [] mNpcOptEvent;

        GameObject gNpcOption;

        void Awake() {
            IsActive = false;
            gNpcOption = gameObject;
            mNpcOptEvent = GetComponentsInChildren<Button>();
            for (int i = mNpcOptEvent.Length, j = 0; j < i; j++) {
                // Copying j gives each lambda its own index; capturing j directly would give every
                // button the loop's final value.
                int option = j;
                mNpcOptEvent[j].onClick.AddListener(() => {
                    OnPlayerOption(option);
                });
            }
        }
        void OnDestroy() {
            IsActive = false;
            if (gNpcOption != null) {
                for (int i = mNpcOptEvent.Length, j = 0; j < i; j++) {
                    mNpcOptEvent[j].onClick.RemoveAllListeners();
                }
            }
        }
        void OnEnable() {
            IsActive = true;
            if (gNpcOption == null)
            {
                gNpcOption = gameObject;
                mNpcOptEvent = GetComponentsInChildren<Button>();
                for (int i = mNpcOptEvent.Length, j = 0; j < i; j++)
                {
                    int option = j;
                    mNpcOptEvent[j].onClick.AddListener(() =>
                    {
                        OnPlayerOption(option);
                    });
                }
            }
            // The fourth button gets a DanceTarget on enable if it has none, and its Awake then
            // wires that button and may request targets.
            if (mNpcOptEvent[3].GetComponent<DanceTarget>() == null) {
                mNpcOptEvent[3].gameObject.AddComponent<DanceTarget>();
            }
        }
        void OnDisable() {
            IsActive = false;
        }
        void OnPlayerOption(int option) {
            // Options 2 and 3 leave the menu open; all others close it before the index is
            // broadcast on "DancesMuen".
            if (option != 3 && option !=2) {
                IsActive = false;
                gNpcOption.SetActive(false);
            }
            EventDispatch.Instance.TriggerEvent("DancesMuen", option);
        }
    }
}
