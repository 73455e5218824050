/*
 * Plays a branching dialog tree on one UI panel. Windows_Action fetches the first node from
 * DialogLogic, and Windows_Dialog_Left_Right renders each node: the left and right speakers,
 * option and term choices, text and shake, background, music and feature actions. The dialog
 * advances by one of three paths: the next-line button, a choice in the option manager, or a term
 * button. All three resolve the next node by id through Dialog_Option_Next_Words, and a null node
 * ends playback. Setting Is_finish to true unmutes the shared audio, calls
 * PartyMainDown.SetBobyGame(false) and raises PartyTaskDialogEvent, unless isFinShow is set. The
 * flags is_option and is_terms block the next-line button while a choice is pending. isReviewMode
 * enables term choices and suppresses the quest and first-meet sends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Game.UIView.Dances;
using Game.Tool;
using Game.Sockets;

/// <summary>
/// 对话分支逻辑控制中心
/// </summary>

namespace TaskDialog {
    /// <summary>
    /// Party param
    /// </summary>
    public class PartyTaskDialog : MonoBehaviour {
        /// <summary>
        /// 单例
        /// </summary>
        public static PartyTaskDialog Instance {
            get;
            private set;
        }
        /// <summary>
        /// 播放结束
        /// </summary>
        public delegate void PartyTaskDialogDelegate();
        /// <summary>
        /// Raised by the Is_finish setter when isFinShow is off. It is also raised directly by the
        /// next-line button when an isFinShow dialog reaches its end. Handlers are never removed
        /// here.
        /// </summary>
        public event PartyTaskDialogDelegate PartyTaskDialogEvent;

        /// <summary>
        /// 左边角色動畫播放器
        /// </summary>
        [SerializeField]
        private PartyDialogPlayer dialog_player_left;
        /// <summary>
        /// 右边角色動畫播放器
        /// </summary>
        [SerializeField]
        private PartyDialogPlayer dialog_player_right;
        /// <summary>
        /// 选择对话分支 mgr
        /// </summary>
        [SerializeField]
        private TalkGenOptMgr dialog_player_option;
        /// <summary>
        /// 对话框
        /// </summary>
        [SerializeField]
        private TalkWord dialog_player_word;
        /// <summary>
        /// 背景
        /// </summary>
        [SerializeField]
        private Image dialog_back_background;
        [SerializeField]
        private Image dialog_fore_background;
        /// <summary>
        /// CG 图片
        /// </summary>
        [SerializeField]
        private Image dialog_CG;
        /// <summary>
        /// The body trans.
        /// </summary>
        private RectTransform bodyTrans;
        /// <summary>
        /// 下一句
        /// </summary>
        private Button dialog_next;
        /// <summary>
        /// 树
        /// </summary>
        private Trees tree_current;
        /// <summary>
        /// the TreesID.
        /// </summary>
        private string TreeId;
        /// <summary>
        /// 左右人是否有立絵
        /// </summary>
        private bool is_stand;
        /// <summary>
        /// 是否有选项
        /// </summary>
        private bool is_option;
        /// <summary>
        /// 是否等待章节
        /// </summary>
        private bool is_terms;
        /// <summary>
        /// 振动管理
        /// </summary>
        private bool isShock;
        /// <summary>
        /// 播放结束
        /// </summary>
        /// <value>The is_finish.</value>
        public bool Is_finish {
            get {
                return is_finish;
            }
            // Every assignment of true reruns the finish steps, with no check of the previous
            // value. The callers that assign it include OnDestroy, the tenth-child button and
            // CancelPlay. Assigning false only stores the value.
            set {
                is_finish = value;
                if (is_finish == true) {
                    // When isFinShow is set these steps are skipped here. The next-line button's
                    // finish branch performs them itself after clearing isFinShow.
                    if (!isFinShow) {
                        isFan = false;
                        GameObjectDont.GDInstance.Mute(false);
	                    // PartyMainDown may not exist in the scene, so this call is guarded.
	                    if (PartyMainDown.Instance != null) {
	                        PartyMainDown.Instance.SetBobyGame(false);
	                    }
	                    if (PartyTaskDialogEvent != null)
	                        PartyTaskDialogEvent();
					}
                }
            }
        }
        /// <summary>
        /// 播放结束
        /// </summary>
        private bool is_finish;
        /// <summary>
        /// 用于模擬協成Wait
        /// </summary>
        private WaitForSeconds wait = new WaitForSeconds (0.05f);
        /// <summary>
        /// -1
        /// </summary>
        private string strZero = "-1";
        /// <summary>
        /// 返回值为否，立即结束
        /// </summary>
        private bool isFan = false;
        /// <summary>
        /// Set from Windows_Action's isFinishShow. While it is true, ending the dialog leaves the
        /// panel active (SetActive(isFinShow)), and the finish steps run only from the next-line
        /// button.
        /// </summary>
        private bool isFinShow = false;
        /// <summary>
        /// Supplies the stand picture and name for speaker fields of "-1", and is passed to
        /// FontTool.WordsSplit.
        /// </summary>
        private NpcModle m_Npc;
        /// <summary>
        /// Public, and not assigned here except for the reset to 0. It is sent with
        /// TradeVersion.endEventName when an isFinShow dialog ends.
        /// </summary>
        public int eventID;
        /// <summary>
        /// Number of the CG last started by PlayCG. StopCG fades out only when its argument matches
        /// this value.
        /// </summary>
        private string CGID;
        private bool isReviewMode;
        /// <summary>
        /// When true, term choices are offered and the quest and first-meet sends are skipped.
        /// </summary>
        public bool IsReviewMode {
            get { return isReviewMode; } set { isReviewMode = value; }
        }

        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake () {
            // A second instance destroys only this component, not its GameObject, and still goes
            // on to wire the tenth-child button below.
            if (Instance != null && Instance != this) {
                Destroy (this);
            } else {
                Instance = this;
            }
            // Clicking the button on the tenth child marks the dialog finished and destroys the
            // whole panel. Windows_Action shows this button only when mFan is true.
            transform.GetChild(9).GetComponent<Button>().onClick.AddListener(()=>{
                    Is_finish = true;
                    try {
                        Destroy(gameObject.GetComponent<AudioSource>());
                        Destroy(gameObject);
                    } catch {
                        Debug.Log("PartyTaskDialog 80 line error");
                    }
                });
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start () {
            // The next-line button is taken from the TalkWord's WordNext object. Both
            // subscriptions are undone in OnDestroy.
            dialog_next = dialog_player_word.WordNext.GetComponent<Button> ();
            dialog_player_option.TGOMevent += Dialog_Option;
            dialog_next.onClick.AddListener (Dialog_Not_Option_Next_Words);
        }

        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        void OnDestroy () {
            if (dialog_next != null) {
                dialog_next.onClick.RemoveAllListeners ();
            }
            dialog_player_option.TGOMevent -= Dialog_Option;
            // Destruction counts as finishing, so the finish steps run here unless isFinShow is
            // still set.
            Is_finish = true;
            try {
                Destroy (gameObject.GetComponent<AudioSource> ());
                // GetChild(9) throws when there are fewer than ten children. The empty catch lets
                // destruction carry on.
                transform.GetChild (9).GetComponent<Button> ().onClick.RemoveAllListeners ();
            } catch {
            }
        }

        /// <summary>
        /// 按對話分支选择下一句
        /// </summary>
        private void Dialog_Option_Next_Words (string id) {
            // Shared by the option, term and next-line paths. A null node hides the CG, leaves the
            // panel active only if isFinShow is set, finishes the dialog and removes any music
            // AudioSource. Any other node is rendered.
            tree_current = DialogLogic.Instance.Dialog_Logic_Tree_Option (id);
            if (tree_current == null) {
                dialog_CG.gameObject.SetActive (false);
                gameObject.SetActive (isFinShow);
                Is_finish = true;
                Destroy (gameObject.GetComponent<AudioSource> ());
            } else {
                Windows_Dialog_Left_Right (tree_current);
            }
        }

        /// <summary>
        /// Dialogs the option.
        /// </summary>
        private void Dialog_Option()
        {
            // Clearing is_option first re-enables the next-line button for the node about to be
            // rendered. If that node has options, Windows_Dialog_Option sets the flag again.
            is_option = false;
            Dialog_Option_Next_Words (dialog_player_option.Wordid);
        }

        /// <summary>
        /// 按鈕选择下一句
        /// </summary>
        private void Dialog_Not_Option_Next_Words () {
            // For an isFinShow dialog, the end is reached when there is no current node or its
            // Direct_id is "-1". This branch does what the setter skipped, fires the end event
            // with eventID, then clears isFinShow and eventID.
            if (isFinShow)
            {
                if (tree_current == null || tree_current.Direct_id == strZero)
                {
                    isFan = false;
                    GameObjectDont.GDInstance.Mute(false);
                    // Assigned while isFinShow is still true, so the setter only stores the value.
                    // The lines below do its work explicitly.
                    Is_finish = true;
                    Destroy(gameObject.GetComponent<AudioSource>());
                    isFinShow = false;

                    if (PartyMainDown.Instance != null) {
                        PartyMainDown.Instance.SetBobyGame(false);
                    }
                    if (PartyTaskDialogEvent != null)
                        PartyTaskDialogEvent();

                    Singleton<EventDispatch>.Instance.TriggerEvent(TradeVersion.endEventName, eventID);
                    eventID = 0;
                    return;
                }
            }
            // While an option list or term overlay is pending, the button does nothing. Those
            // choices advance the dialog themselves.
            if (is_option||is_terms)
                return;
           // Without isFinShow, a Direct_id of "-1" is passed on like any other id, so the dialog
           // ends only if DialogLogic returns null for it.
           if (tree_current != null) {
                Debug.Log("下一句句子ID : " + tree_current.Direct_id);
                Dialog_Option_Next_Words (tree_current.Direct_id);
            } else {
                // With no current node, the panel is hidden unless isFinShow is set, the dialog
                // finishes, and the music is removed.
                gameObject.SetActive (isFinShow);
                Is_finish = true;
                Destroy (gameObject.GetComponent<AudioSource> ());
            }
        }

        /// <summary>
        /// 加载对话一方左/右
        /// </summary>
        /// <param name="fac">NPC 表情</param>
        /// <param name="name">名字</param>
        /// <param name="stand">NPC 立繪</param>
        /// <param name="dialog_player">动画播放器</param>
        private void Windows_Dialog_Player (string fac, string name, string stand, PartyDialogPlayer dialog_player) {
            // A side is shown when its stand or name is non-null. A "-1" stand or name is replaced
            // from m_Npc, and a facial of "-1" becomes "0". For example, stand "-1", name "-1" and
            // facial "-1" show m_Npc.npc_pic, m_Npc.npc_true_name and facial "0".
            string npc_facial = fac;
            string npc_name = name;
            string npc_stand = stand;
            if (stand != null || name != null) {
                dialog_player.gameObject.SetActive (true);
                dialog_player.is_left_right = true;
                if (npc_stand != "主角" && npc_stand == "-1") {
                    npc_stand = m_Npc.npc_pic;
                }
                if (npc_name == "-1" && npc_name != "主角") {
                    npc_name = m_Npc.npc_true_name;
                }
                if (npc_facial == "-1" || npc_facial == "0") {
                    npc_facial = "0";
                }
                // A "主角" stand draws no portrait on the player and shows the body object instead.
                // It also sets is_stand, so the other side's call keeps the body visible. When
                // bodyTrans is null, "主角" goes through the else branch as an ordinary stand name.
                if (npc_stand == "主角" && bodyTrans != null) {
                    dialog_player.Facial_Name_Stand (string.Empty, "主角", string.Empty, false);
                    bodyTrans.gameObject.SetActive (true);
                    is_stand = true;
                } else {
                    // The last argument is true only for the tree ids DT866 and DT867.
                    dialog_player.Facial_Name_Stand (npc_facial, npc_name, npc_stand, TreeId == "DT866" || TreeId == "DT867");
                    if (bodyTrans != null)
                        bodyTrans.gameObject.SetActive (is_stand);
                }
            } else {
                // A side with neither stand nor name is hidden and its is_left_right is cleared.
                // Windows_Dialog_Option reads that flag to choose the side for the options.
                dialog_player.is_left_right = false;
                dialog_player.gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// 加载选择对话分支
        /// </summary>
        /// <param name="option">Option.</param>
        private void Windows_Dialog_Option (Option [] option) {
            // Only the first option is checked. A jump id of "-1" with empty text hides the list,
            // and is_option keeps its current value.
            if (option [0].Option_Jump_id == "-1" && option [0].Option_Jump_word == string.Empty) {
                dialog_player_option.gameObject.SetActive (false);
                return;
            }
            dialog_player_option.gameObject.SetActive (true);
            is_option = true;
            // Options are placed on the left if the left side is showing, otherwise on the right.
            if (dialog_player_left.is_left_right) {
                dialog_player_option.TGOMoptionInst (option, GenOption.LeftGN);
            } else {
                dialog_player_option.TGOMoptionInst (option, GenOption.RightGN);
            }
        }

        /// <summary>
        /// Windows_s the dialog_ terms.
        /// </summary>
        /// <param name="terms">Terms.</param>
        private void Windows_Dialog_Terms(Terms[] terms)
        {
            // With fewer than two terms there is no choice to make, so nothing is built.
            if (terms == null || terms.Length <= 1)
                return;
            // The choice overlay is only built in review mode, and only then does is_terms block
            // the next-line button.
            if (isReviewMode == true)
            {
                is_terms = true;
                // The overlay is created under the panel's parent, not the panel. It gets its own
                // Canvas with sorting order 800 and a GraphicRaycaster, so it sorts separately and
                // receives clicks.
                GameObject termBack = HttpInitCreat.InitHttpInitCreat("Prefab/TaskView/TermBack", transform.parent, Vector3.zero, 0);
                termBack.AddComponent<Canvas>().overrideSorting = true;
                termBack.GetComponent<Canvas>().sortingOrder = 800;
                termBack.AddComponent<GraphicRaycaster>();
                for (int i = 0; i < terms.Length; i++)
                {
                    GameObject _terms = HttpInitCreat.InitHttpInitCreat("Prefab/TaskView/TermJump", termBack.transform, Vector3.zero, 0);
                    // Each button label is the language text for key "30227" followed by its
                    // 1-based index. For example, the third term's label ends in 3.
                    _terms.transform.GetChild(0).GetComponent<Text>().text = Singleton<Language>.Instance.Get("30227") + (i + 1).ToString();
                    // Copying into a local gives each lambda its own term. Capturing i instead
                    // would read its value after the loop ends, which equals terms.Length.
                    Terms _term = terms[i];
                    _terms.GetComponent<Button>().onClick.AddListener(() => OnClickSelectTerm(_term, termBack));
                }
            }
        }

        /// <summary>
        /// 玩家点击回应之后关闭选项盖板
        /// </summary>
        /// <param name="terms">Terms.</param>
        /// <param name="obj">GameObject.</param>
        void OnClickSelectTerm(Terms terms, GameObject obj)
        {
            // Clears is_terms so the next-line button works again, then moves on and destroys the
            // overlay along with its buttons.
            is_terms = false;
            Dialog_Option_Next_Words(terms.Terms_Goal);
            Destroy(obj);
        }

        /// <summary>
        /// Windows_s the dialog_ left_ right.
        /// </summary>
        /// <param name="tree">Tree.</param>
        private void Windows_Dialog_Left_Right (Trees tree) {
            // is_stand is reset for each node, so the body's visibility depends only on this
            // node's two speakers, handled left first and then right.
            is_stand = false;
            string facial = tree.Left_NPC_Facial;
            Windows_Dialog_Player (facial, tree.Left_NPC_Name, tree.Left_NPC_Stand, dialog_player_left);
            Debug.Log ("<color=#FFB6C1>Left:   " + tree.Left_NPC_Name + "   " + tree.Left_NPC_Stand + "</color>");
            facial = tree.Right_NPC_Facial;
            Windows_Dialog_Player (facial, tree.Right_NPC_Name, tree.Right_NPC_Stand, dialog_player_right);
            Debug.Log ("<color=#6495ED>Right:   " + tree.Right_NPC_Name + "   " + tree.Right_NPC_Stand + "</color>");
            Option[] option = tree.Option;
            Windows_Dialog_Option (option);
            Terms[] terms = tree.Terms;
            Windows_Dialog_Terms(terms);
            string word = tree.Word;
            bool is_shock = false;
            // WordsSplit also reports through is_shock whether this line should shake the panel.
            dialog_player_word.SetWord (FontTool.WordsSplit (word, m_Npc, out is_shock), 0);
            // A shaking line starts DialogShock. Otherwise, if a shake is still marked as running,
            // the flag is cleared and the panel is put back at the origin.
            if (is_shock) {
                StartCoroutine (DialogShock ());
            } else if (isShock) {
                isShock = false;
                StopCoroutine (DialogShock ());
                gameObject.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
            }
            // The background material is loaded with tree.Back used as both the bundle name and
            // the asset name. A null Back hides the background.
            if (tree.Back != null) {
                dialog_back_background.gameObject.SetActive (true);
                dialog_back_background.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(tree.Back, tree.Back);
            } else {
                dialog_back_background.gameObject.SetActive(false);
            }

            // A node with a MusicID loops that clip from Resources under AbundleSound/DanceMusic
            // and mutes GameObjectDont, and the finish steps unmute it. Nodes without a MusicID
            // leave the earlier music playing.
            if (tree.MusicID != null)
            {
                AudioSource MusicAu = gameObject.GetComponent<AudioSource>();
                try
                {
                    // When GetComponent finds no AudioSource, setting loop throws and the catch
                    // adds a new one.
                    MusicAu.loop = true;
                }
                catch
                {
                    MusicAu = gameObject.AddComponent<AudioSource>();
                }
                MusicAu.clip = Resources.Load<AudioClip>("AbundleSound/DanceMusic/" + tree.MusicID);
                MusicAu.loop = true;
                MusicAu.Play();
                GameObjectDont.GDInstance.Mute(true);
            }

            // Feature actions run last, after the node is fully displayed.
            string features = tree.Features;
            string features_par_1 = tree.Features_Par_X;
            string features_par_2 = tree.Features_Par_Y;
            Dialog_Features_Deal (features, features_par_1, features_par_2);
        }

        /// <summary>
        /// 对话框振动
        /// </summary>
        private IEnumerator DialogShock () {
            // Shakes the panel twice. Each cycle moves y to +10, 0, -10 and 0, with 0.05 s before
            // each step, so the whole shake takes about 0.4 s and ends at the origin.
            isShock = true;
            RectTransform dialog = gameObject.GetComponent<RectTransform> ();
            Vector3 vecpos = new Vector3 (0, 10, 0);
            for (int i = 0; i < 2; i++) {
                yield return wait;
                dialog.anchoredPosition3D = vecpos;
                yield return wait;
                dialog.anchoredPosition3D = vecpos * 0;
                yield return wait;
                dialog.anchoredPosition3D = vecpos * -1;
                yield return wait;
                dialog.anchoredPosition3D = vecpos * 0;
            }
            isShock = false;
        }

        /// <summary>
        /// 加载对话特殊功能
        /// </summary>
        /// <param name="features">功能号</param>
        /// <param name="featuresPar1">功能参数1</param>
        /// <param name="featuresPar2">功能参数2</param>
        private void Dialog_Features_Deal (string features, string featuresPar1, string featuresPar2) {
            // Unknown or null feature names fall through to default and do nothing.
            switch (features) {
                case "add_quest_trigger":
                    QuestTrigger (featuresPar1, featuresPar2);
                    break;
                case "set_first_meet": {
                    FirstMeet (featuresPar1);
                    PlaySounds.Instance.PlayBtnSounds(7);//选择对话中的确定按钮
                    }
                    break;
                case "event_cg":
                        PlayCG(featuresPar1);
                        break;
                case "event_cg_close":
                        StopCG(featuresPar1);
                        break;

                default:
                    break;
            }
        }
        /// <summary>
        /// 播放CG
        /// </summary>
        /// <param name="CGNumber">CG的编号</param>
        private void PlayCG(string CGNumber)
        {
            try
            {
                // Alpha starts at 0, and CGAlphaAdd adds 0.01 every 0.02 s, so full opacity takes
                // about 100 calls, roughly 2 s. Any exception is only logged.
                CGID = CGNumber;
                dialog_CG.gameObject.SetActive(true);
                dialog_CG.sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleCG(CGNumber);
                dialog_CG.SetNativeSize();
                dialog_CG.color = new Color(1, 1, 1, 0);
                InvokeRepeating("CGAlphaAdd",0,0.02f);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }
        /// <summary>
        /// 停止播放CG
        /// </summary>
        /// <param name="CGNumber">CG编号</param>
        private void StopCG(string CGNumber)
        {
            try
            {
                // A close request fades out only the CG now showing. The fade-in is cancelled
                // first so that the two repeating calls do not both change alpha.
                if (CGID == CGNumber)
                {
                    CancelInvoke("CGAlphaAdd");
                    InvokeRepeating("CGAlphaLess", 0, 0.02f);
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }
        /// <summary>
        /// 播放CG
        /// </summary>
        private void CGAlphaAdd()
        {
            dialog_CG.color += new Color(0, 0, 0, 0.01f);
            if (dialog_CG.color.a >= 1)
            {
                CancelInvoke("CGAlphaAdd");
            }
        }
        /// <summary>
        /// 停止播放CG
        /// </summary>
        private void CGAlphaLess()
        {
            // Mirrors CGAlphaAdd, taking 0.01 off every 0.02 s from whatever alpha remains. At 0
            // the image is hidden and the repeat stops.
            dialog_CG.color -= new Color(0, 0, 0, 0.01f);
            if (dialog_CG.color.a <= 0)
            {
                dialog_CG.gameObject.SetActive(false);
                CancelInvoke("CGAlphaLess");
            }
            
        }
        /// <summary>
        /// 接任务触发
        /// </summary>
        private void QuestTrigger (string quest, string number) {
            // In review mode the node plays without sending the quest update.
            if(isReviewMode == true)
            return;
            // With no NetQuestNumber present, a new bare GameObject is created to host one.
            if (NetQuestNumber.Instance == null) {
                GameObject go = new GameObject ();
                go.AddComponent<NetQuestNumber> ();
            }
            NetQuestNumber.Instance.SendQuestNumber (quest, number);
        }

        /// <summary>
        /// 设置NPC见面
        /// </summary>
        /// <param name="npc_id">Npc_id id</param>
        private void FirstMeet (string npc_id) {
            if(isReviewMode == true)
            return;
            if (NetSetFirstMeet.Instance == null) {
                // Unlike QuestTrigger, this component is added to the panel's own GameObject, so
                // it is destroyed with the panel.
                gameObject.AddComponent<NetSetFirstMeet> ();
            }
            NetSetFirstMeet.Instance.SendFirstMeet (npc_id);
        }

        /// <summary>
        /// Windows_s the action.
        /// </summary>
        /// <param name="trees_id">Trees identifier.</param>
        /// <param name="mFan">If set to <c>true</c> m fan.</param>
        public void Windows_Action (string trees_id, NpcModle m_npc = null, bool mFan = false, bool isFinishShow = false, bool isCanvas = false) {
            // Flags are recorded first. Assigning false to Is_finish only stores it, and the
            // tenth-child button is shown only when mFan is true.
            isFan = mFan;
            isFinShow = isFinishShow;
            Is_finish = false;
            m_Npc = m_npc;
            TreeId = trees_id;

            transform.GetChild (9).gameObject.SetActive (isFan);
            tree_current = DialogLogic.Instance.Dialog_Logic_Tree_First (trees_id);
            gameObject.GetComponent<Canvas> ().overrideSorting = isCanvas;
            if (tree_current == null) {
                // With no first node, isFinShow is forced to false, so the panel hides and the
                // finish steps and event run at once.
                isFinShow = false;
                gameObject.SetActive (isFinShow);
                Is_finish = true;
                Destroy (gameObject.GetComponent<AudioSource> ());
            } else {
                // When PartyMainDown exists, its body object is moved into this panel at sibling
                // index 3 and a fixed position. The panel is then moved last among its siblings so
                // it draws on top.
                if (PartyMainDown.Instance != null){
                    PartyMainDown.Instance.SetBobyGame(true);
                    bodyTrans = PartyMainDown.Instance.BobyGame;
                    bodyTrans.transform.SetParent (transform);
                    bodyTrans.transform.SetSiblingIndex (3);
                    bodyTrans.anchoredPosition3D = new Vector3 (-615, -29, 0);
                }
                transform.SetAsLastSibling ();
                Windows_Dialog_Left_Right (tree_current);
			}
        }

        /// <summary>
        /// Raises the disable event.
        /// </summary>
        public void OnEnableAction () {
            // Shows the panel only when isFinShow is set, and clears the finish flag directly,
            // which skips the setter's side effects.
            gameObject.SetActive (isFinShow);
            is_finish = false;
        }

        /// <summary>
        /// 取消播放对话
        /// </summary>
        public void CancelPlay () {
            // Hides the panel before finishing, removes any music AudioSource, and destroys a
            // scene object named "jumpall" if one exists. The panel itself is not destroyed.
            gameObject.SetActive (false);
            Is_finish = true;
            if (GetComponent<AudioSource>() != null)
            {
                Destroy (GetComponent<AudioSource> ());
            }
            if (GameObject.Find ("jumpall") != null) {
                Destroy (GameObject.Find ("jumpall"));
            }
        }

    }

}
