/*
 * Runs the suit detail panel over the shared SuitLogic state. Awake binds widgets by hierarchy
 * order and wires clicks, and SetInfomation fills the panel for the suit at SuitLogic.SelectNum.
 * Arrow clicks move SelectNum under a one-second throttle and keep both arrows' interactable flags
 * in step with the list ends. Exit and clothes clicks hand control back through two delegates.
 * Award claims go out over HTTP and update the badge on reply. The story button opens a CG panel
 * gated by award state, player level, a completed-task list from GetCompeletedTask, and NPC favor.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.ModleMate;
using UnityEngine.UI;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using Game;

namespace Main.SuitSpace
{
    public class SuitInfomation : MonoBehaviour
    {
        /// <summary>
        /// Parameterless callback type for the exit and clothes hooks.
        /// </summary>
        public delegate void DelInfomation();
        private SuitShow suitShow;
        private Text suitName;
        private Text suitType;
        private Text suitInfo;

        private Text suitLine;
        private Slider suitFinish;
        private Button suitExit;
        private Button suitLeft;
        private Button suitRight;
        private Button suitClothes;
        //右上的按钮
        private Button suitAwardBtn;
        //套装剧情CG
        private Button suitCGStory;
        //套装奖励
        private GameObject suitAward;

        private SuitLogic suitLigic;
        /// <summary>
        /// Stays false until the first OnEnable, which skips SetInfomation; every later enable
        /// redraws the panel.
        /// </summary>
        private bool isFirst;

        /// <summary>
        /// Invoked by OnClickExit after the panel hides itself; DelSuitShow is invoked by
        /// OnClickClothes.
        /// </summary>
        public DelInfomation SuitInfoDel;
        public DelInfomation DelSuitShow;

        //套装id
        private int suitID;
        //绑定技能id
        private int SkillID;
        //加载等待界面
        LoadWaitAnim loadWait;

        /// <summary>
        /// Time.time of the last accepted arrow click; it starts at 0, so no arrow click is
        /// accepted during the first second of game time.
        /// </summary>
        float time;
        //惊喜CG都跳转到这个地方
        private GameObject GameStory;
        void Awake()
        {
            // Fields are chosen by position in GetComponentsInChildren results, so the prefab's
            // child order is part of the contract; text index 3 goes unused.
            Text[] txtTempes = this.gameObject.GetComponentsInChildren<Text>();
            suitName = txtTempes[0];
            suitType = txtTempes[1];
            suitLine = txtTempes[2];
            suitInfo = txtTempes[4];

            Button[] suitBtnTmp = this.gameObject.GetComponentsInChildren<Button>();
            suitAwardBtn = suitBtnTmp[0];
            suitExit = suitBtnTmp[1];
            suitClothes = suitBtnTmp[2];
            suitLeft = suitBtnTmp[3];
            suitRight = suitBtnTmp[4];
            suitFinish = this.gameObject.GetComponentInChildren<Slider>();
            suitShow = this.gameObject.GetComponentInChildren<SuitShow>();
            suitAward = suitAwardBtn.transform.GetChild(0).gameObject;
            // Child slots 11 and 9 of this transform are fixed positions in the prefab.
            suitCGStory = transform.GetChild(11).GetComponent<Button>();
            suitLigic = SuitLogic.Instance;
            loadWait = transform.GetChild(9).GetComponentInChildren<LoadWaitAnim>();
            OnClickCall.AddOnClick(suitAwardBtn, OnClickSuitAward);
            OnClickCall.AddOnClick(suitExit, OnClickExit);
            OnClickCall.AddOnClick(suitClothes, OnClickClothes);
            OnClickCall.AddOnClick(suitLeft, OnClickLeft);
            OnClickCall.AddOnClick(suitRight, OnClickRight);
            OnClickCall.AddOnClick(suitCGStory, OnClickStory);
            this.transform.GetChild(0).GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(null, "bg_44");
            this.transform.GetChild(0).gameObject.SetActive(true);
        }
        private void OnEnable()
        {
            // Arrow states are recomputed from SelectNum: left is off at 0 or below, right is off
            // on the last index, e.g. SelectNum 4 with SuitCount 5.
            Suit tempSuit = suitLigic.GetSuitIndex(suitLigic.SelectNum);
            suitLeft.interactable = true;
            suitRight.interactable = true;
            int num = suitLigic.SelectNum;
            if (num <= 0)
            {
                suitLeft.interactable = false;
            }
            if (num+1 == suitLigic.SuitCount)
            {
                suitRight.interactable = false;
            }

            if (!isFirst)
            { 
                isFirst = true;
            }
            else
            {
                SetInfomation(tempSuit);
            }
        }

        void OnDestroy()
        {
            // Delegates are cleared so this panel no longer holds the callers' handlers.
            SuitInfoDel = null;
            DelSuitShow = null;
            OnClickCall.RemoveOnClick(suitAwardBtn, OnClickSuitAward);
            OnClickCall.RemoveOnClick(suitExit, OnClickExit);
            OnClickCall.RemoveOnClick(suitClothes, OnClickClothes);
            OnClickCall.RemoveOnClick(suitLeft, OnClickLeft);
            OnClickCall.RemoveOnClick(suitRight, OnClickRight);
        }

        void OnClickSuitAward()
        {

            // Each click creates a new award popup under this panel, filled with the bound skill's
            // name and text and the award state; the local suitAward is the popup component, not
            // the badge field of the same name.
            GameObject InCreat= HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/SuitAward", transform,Vector3.zero);
            SuitAwardes suitAward = InCreat.GetComponent<SuitAwardes>();
            Skill skill = SkillModleMgr.Intante.GetSkill(SkillID);
            Debug.Log(skill.Id);
            int isAwardIs = suitLigic.GetAwardIs(suitID);
            suitAward.SetInfo(skill.Name, skill.SkillInfo, isAwardIs);
            // Claiming from the popup routes to AwardFinish.
            suitAward.Award.onClick.AddListener(AwardFinish);
        }

        void AwardFinish()
        {
                SuitMate suit = new SuitMate(suitID);
                // The body is SuitMate serialized by JsonUtility, which carries suit_id;
                // AwardFinishSmg is handed to the client as the reply handler.
                string jsonStr = UnityEngine.JsonUtility.ToJson(suit);
                HttpPublishClient client = new HttpPublishClient(jsonStr, "get_suit_collection_award", AwardFinishSmg);
        }

        void AwardFinishSmg(string content, int type)
        {
                // A non-zero type is an error code: HttpLoop shows it and the badge is left as it
                // was.
                if (type!=0)
                {
                    HttpLoop.Instance.ErrorSmgPrompt(type, transform,null);
                    return;
                }
               JSONNode jn = JSONNode.Parse(content);
               int itemID = jn[HttpKeys.Key_Item_Id].AsInt;
               string awardType = jn[HttpKeys.Key_Award_Type];
               // On success the suit is marked as awarded in SuitLogic, and the badge takes the
               // same claimed look SetInfomation uses for award state 1.
               suitLigic.SetAwardIs(suitID);

               suitAward.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21387");
               suitAward.transform.GetChild(1).gameObject.SetActive(false);
        }

        void OnClickExit()
        {
            this.gameObject.SetActive(false);
            if (SuitInfoDel!=null)
            {
                SuitInfoDel();
            }
        }

        

        void OnClickLeft()
        {
            // A click within one second of the last accepted one is ignored.
            if (Time.time-time > 1)
            {
                time = Time.time;
            }
            else
            {
                return;
            }
            // Only the index and arrow states change here; the panel contents are redrawn by
            // SetInfomationUpdata or the next OnEnable.
            int num = suitLigic.SelectNum;
            
            if (num > 0)
            {
                suitLigic.SelectNum--;
            }

            num = suitLigic.SelectNum;
            if (num <= 0)
            {
                suitLeft.interactable = false;
            }
            else
            {
                if (!suitLeft.interactable)
                {
                    suitLeft.interactable = true;
                }
            }
            if (num + 1 == suitLigic.SuitCount)
            {
                suitRight.interactable = false;
            }
            else
            {
                if (!suitRight.interactable)
                {
                    suitRight.interactable = true;
                }
            }
            
        }

        void OnClickRight()
        {
            if (Time.time - time > 1)
            {
                time = Time.time;
            }
            else
            {
                return;
            }
            int num = suitLigic.SelectNum;
            // The step clamps to the last index: with SuitCount 5 and SelectNum 3, 3 + 2 >= 5, so
            // SelectNum becomes 4 and right is disabled; from 2 it becomes 3 and right stays
            // enabled.
            if (num+2 >= suitLigic.SuitCount)
            {
                suitLigic.SelectNum = suitLigic.SuitCount-1;
                suitRight.interactable = false;
            }
            else
            {
                suitLigic.SelectNum = num + 1;
                if (!suitRight.interactable)
                {
                    suitRight.interactable = true;
                }
            }

            if (suitLigic.SelectNum <= 0)
            {
                suitLeft.interactable = false;
            }
            else
            {
                if (!suitLeft.interactable)
                {
                    suitLeft.interactable = true;
                }
            }
            
        }

        void OnClickClothes()
        {
            if (DelSuitShow!=null)
            {
                DelSuitShow();
            }
        }
        //替换当前界面信息
        public void SetInfomationUpdata()
        {
            // Public entry that redraws the panel from the current SelectNum.
            Suit tempSuit = suitLigic.GetSuitIndex(suitLigic.SelectNum);
            SetInfomation(tempSuit);
        }
        private void SetInfomation(Suit suit)
        {
            Debug.Log("切换套装。。。");
            // The wait overlay is shown and the model view is parked at x -2000, with
            // LaodWaitAnimator handed to SetSuitShow as its callback.
            loadWait.transform.parent.gameObject.SetActive(true);
            suitShow.SetSuitShow(LaodWaitAnimator);
            suitShow.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2000, 0, 0);
            suitID = suit.id;
            SkillID = suit.mSkill;
            // Award state 1 shows the claimed text and hides the badge's second child, 0 shows the
            // other text and that child, and any other value hides the whole badge.
            int AwardIs = suitLigic.GetAwardIs(suitID);
            suitAward.SetActive(true);
            if (AwardIs==1)
            {
                suitAward.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21387");
                suitAward.transform.GetChild(1).gameObject.SetActive(false);
            }
            else if (AwardIs==0)
            {
                suitAward.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21388");
                suitAward.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                suitAward.SetActive(false);
            }
            suitName.text = suit.name;
            suitType.text= Game.Tool.FontTool.GetSuitTypeChina(suit.mType);
            suitInfo.text = suit.flavor;
            // Shows finished parts over total parts, e.g. 3/5.
            suitLine.text = suit.nFinishNum + "/" + suit.suitPartModle.Count;
            // nFinish is scaled by 0.001 for the slider, so 750 becomes 0.75.
            suitFinish.value = suit.nFinish* 0.001f;
            suitCGStory.gameObject.SetActive(suit.cgopen);
        }

        void OnClickStory()
        {
            // The story panel is created once and then reused; its exit button moves this panel
            // back to x 0 and hides the story panel.
            if (GameStory==null)
            {
                GameStory= HttpInitCreat.InitHttpInitCreat("Prefab/System/SuitStroyShow",transform,Vector3.zero);
                Button btnExit = GameStory.transform.GetChild(2).GetComponent<Button>();
                btnExit.onClick.AddListener(() =>
                {
                    transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                    GameStory.SetActive(false);
                    
                });
            }
            else
            {
                GameStory.gameObject.SetActive(true);
            }
            // This panel slides to x -2000 and the story panel sits at x 2000; with no suit for
            // suitID the method stops here.
            transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2000, 0, 0);
            GameStory.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            Suit suit = Singleton<SuitModleMgr>.Instance.GetSuit(suitID);
            if (suit==null)
            {
                return;
            }

            Transform tfChild = GameStory.transform.GetChild(1);
            tfChild.GetChild(1).GetComponent<Text>().text = suit.cgName;
            tfChild.GetChild(2).GetComponentInChildren<Text>().text = suit.cgText;
            // Row 0 is the award condition, met when the award state is 0 or 1. Rows 1 to 3 take
            // the level, task and NPC conditions in that order, each only if it applies. Sprite
            // suffix 3 marks a met condition and 2 an unmet one.
            Transform tfTask = tfChild.GetChild(4);
            tfTask.GetChild(0).GetChild(0).GetComponent<Text>().text =Singleton<Language>.Instance.Get("21457");
            int getAward = suitLigic.GetAwardIs(suitID);
            bool isAllowedGet = (getAward == 1 || getAward == 0);
            tfTask.GetChild(0).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/UIPartyMain/SiutMateria/1_taozhuanggushi_" + (isAllowedGet ? 3 : 2));
            tfTask.GetChild(0).GetChild(1).gameObject.SetActive(isAllowedGet);
            int count = 0;
            // Level is checked even when cgLv is below 1; the row is then not shown, but the
            // result still gates the start button.
            bool isLevelOk = suit.cgLv <= UserPlayer.Instance.Level;
            if (suit.cgLv >= 1)
            {
                count += 1;
                tfTask.GetChild(count).gameObject.SetActive(true);
                tfTask.GetChild(count).GetChild(0).GetComponent<Text>().text = string.Format(Singleton<Language>.Instance.Get("21458"), suit.cgLv);
                tfTask.GetChild(count).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/UIPartyMain/SiutMateria/1_taozhuanggushi_" + (isLevelOk ? 3 : 2));
                tfTask.GetChild(count).GetChild(1).gameObject.SetActive(isLevelOk);
            }
            TaskTable task= Singleton<TaskManager>.Instance.TaskInf(suit.cgQuestID.ToString());
            // Task and NPC conditions count as met when the suit has none.
            bool isTaskFinish = true;
            if (task!=null)
            {
                count += 1;
                tfTask.GetChild(count).gameObject.SetActive(true);
                // Reads completedTasksDic, which holds data only after CompeletedTaskSmg has
                // handled a successful reply.
                isTaskFinish= completedTasksDic.ContainsKey(suit.cgQuestID.ToString());
                tfTask.GetChild(count).GetChild(0).GetComponent<Text>().text = string.Format(Singleton<Language>.Instance.Get("21459"), task.Name);
                tfTask.GetChild(count).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/UIPartyMain/SiutMateria/1_taozhuanggushi_" + (isTaskFinish ? 3 : 2));
                tfTask.GetChild(count).GetChild(1).gameObject.SetActive(isTaskFinish);
            }
            NpcModle npc=Singleton<NpcModleMgr>.Instance.GetNpcModle(suit.cgNpcID.ToString());
            bool isNpcCanPlay = true;
            if (npc!=null)
            {
                count += 1;
                tfTask.GetChild(count).gameObject.SetActive(true);
                tfTask.GetChild(count).GetChild(0).GetComponent<Text>().text = string.Format(Singleton<Language>.Instance.Get("21460"), npc.npc_true_name, suit.cgNpcFavor);
                // Met when the NPC's level is at least the required favor.
                isNpcCanPlay = suit.cgNpcFavor <= npc.level;
                tfTask.GetChild(count).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/UIPartyMain/SiutMateria/1_taozhuanggushi_" + (isNpcCanPlay ? 3 : 2));
                tfTask.GetChild(count).GetChild(1).gameObject.SetActive(isNpcCanPlay);
            }
            // Unused rows up to index 3 are hidden: with only a level row, count goes from 1 to 2
            // and rows 2 and 3 are hidden; with no rows, rows 1 to 3 are hidden.
            count = count+1;
            for (int i = count; i < 4; i++)
            {
                tfTask.GetChild(i).gameObject.SetActive(false);
            }
            Button btnStart = tfChild.GetChild(5).GetComponent<Button>();
            //满足条件
            if (isAllowedGet&&isTaskFinish&&isLevelOk&&isNpcCanPlay)
            {
                btnStart.onClick.RemoveAllListeners();
                btnStart.interactable = true;
                btnStart.transform.GetChild(0).gameObject.SetActive(false);
                btnStart.onClick.AddListener(() => {
                    CreatDialogShow(suit.cgDt);
                });
            }
            else
            {
                btnStart.interactable = false;
                btnStart.transform.GetChild(0).gameObject.SetActive(true);
            }
            
        }

        /// <summary>
        /// 获取已完成任务
        /// </summary>
        public void GetCompeletedTask()
        {
            // Asks the server for the player's completed tasks; CompeletedTaskSmg stores the
            // reply.
            HttpPublishClient clientSmg = new HttpPublishClient(UnityEngine.JsonUtility.ToJson(new PlayerID() { uid = UserPlayer.Instance.uid }), "get_complete_task_list", CompeletedTaskSmg);
        }

        private Dictionary<string, int> completedTasksDic = new Dictionary<string, int>();
        public void CompeletedTaskSmg(string smg,int error)
        {
            // On error the earlier set is kept.
            if (error!=0)
            {
                return;
            }
            // Only the keys of data.task_list are stored; OnClickStory checks membership and
            // ignores the values.
            completedTasksDic.Clear();
            JSONNode jn = JSONNode.Parse(smg);
            JSONNode jnData = jn["data"]["task_list"];
            JSONClass jc =(JSONClass) jnData;
           foreach (string  key in jc.Keys())
            {
                completedTasksDic.Add(key, 0);
            }
        }

        private void CreatDialogShow(string treeid)
        {
            // Reuses the open dialog instance if one exists; otherwise creates it under
            // BackMainManage's parent plane and raises Blurback with true and false.
            TaskDialog.PartyTaskDialog UpWindows = TaskDialog.PartyTaskDialog.Instance;
            if (UpWindows == null)
            {
                string str = "Prefab/MainMenu/Dialogs_Task_Plane";
                GameObject assetOb = HttpInitCreat.InitHttpInitCreat(str, BackMainManage.Instance.parentPlane,Vector3.zero);
                Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("Blurback", true,false);
                UpWindows = assetOb.GetComponent<TaskDialog.PartyTaskDialog>();
            }
            else
            {
                UpWindows.gameObject.SetActive(true);
            }
            // Starts the dialog tree named by the suit's cgDt.
            UpWindows.Windows_Action(treeid, null, true, false,false);
        }

        /// <summary>
        /// 当当CG图解锁时加载加载动画
        /// </summary>
        private void LaodWaitAnimator()
        {
            // Places the wait animation relative to SuitShow at offset (-239, 58, 0).
            loadWait.LaodWaitRect(suitShow.transform, new Vector3(-239, 58, 0),this.gameObject);
        }
    }
}
