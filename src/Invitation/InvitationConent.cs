/*
 * Drives a paged view of party dance invitations, one at a time, in a single InvitationSelect
 * widget. ConentAwake must run first: it reads the invitation list from GameStartLogic, creates
 * the sprite cache and shows either an empty state or the first invitation. The Next and Last
 * buttons move the zero-based partyNum inside 0..count-1, toggle their own visibility, refill the
 * widget through Set_InvitationModle and update the "- n/N -" counter. ISonClick checks the
 * player's power against the current dance's cost, then either starts power recovery or hands the
 * dance to the dressing scene.
 */
using Game.ModleMate;
using Game.Tool;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Invitation
{
    public class InvitationConent : MonoBehaviour
    {
        /// <summary>
        /// The one widget reused for every invitation; its RectTransform is cached in Awake.
        /// </summary>
        [SerializeField]
        private InvitationSelect ICselectL;
        [SerializeField]
        private Button btnNext;
        [SerializeField]
        private Button btnLast;
        private RectTransform select_left;
        private PartyInvitation ICParty;
        private GameStartLogic ICstartOpen;
        /// <summary>
        /// Index last pushed into the widget; starting at -1 keeps the first call with 0 from being
        /// skipped as a repeat.
        /// </summary>
        private int nextIndex = -1;
        /// <summary>
        /// Party count captured in ConentAwake, used by the wrap-around checks in
        /// Set_InvitationModle.
        /// </summary>
        private int index;
        private int currIndex;
        private InvitationSelect ICcurrSelect;
        /// <summary>
        /// Resources folder prefix; a card sprite is loaded from this plus the dance's ITemplate.
        /// </summary>
        private string ICpath = "UI/UIInvitation/";
        [SerializeField]
        private Sprite ICinitialSpr;
        [SerializeField]
        private Button mNpcDance;
        [SerializeField]
        private Text ICtex;
        private GameObject mInvitationNpc;
        private GameObject mInvitationInfonation;
        public GameObject enterButton;
        public GameObject dancePromtNum;
        /// <summary>
        /// Static, so the Blur property hands the main camera's blur to other classes; each Awake
        /// reassigns it.
        /// </summary>
        private static RapidBlurEffect mBlur;
        private int leftRight = -1;
        public int partyNum;
        /// <summary>
        /// 已经加载的vip图片路径
        /// </summary>
        private Dictionary<string, Sprite> ICvipSpr;
        private bool ICisParty;
        /// <summary>
        /// Counter suffix built once in ConentAwake; with 5 invitations it is "/5 -", so the text
        /// reads like "- 3/5 -".
        /// </summary>
        private string ICtotal;

        public static RapidBlurEffect Blur
        {
            get
            {
                return mBlur;
            }
        }

        /// <summary>
        /// Hides both arrows until ConentAwake decides which ones apply.
        /// </summary>
        private void Awake()
        {
            select_left = ICselectL.GetComponent<RectTransform>();
            mBlur = Camera.main.GetComponent<RapidBlurEffect>();
            btnNext.onClick.AddListener(nextNovel);
            btnLast.onClick.AddListener(lastNovel);
            btnNext.gameObject.SetActive(false);
            btnLast.gameObject.SetActive(false);
            Game.Sockets.HttpLoop.Instance.SetCamera(1);
            mNpcDance.onClick.AddListener(OnClickNpcInfomation);
            m_Npc = Singleton<NpcModleMgr>.Instance.Npc;
            EffectCloth.ClearEffect();
        }

        /// <summary>
        /// Clamps partyNum + 1 to count - 1. Example: with 2 invitations, going from 0 to 1 hides
        /// Next and shows Last. With 3 invitations, going from 1 to 2 only hides Next.
        /// </summary>
        private void nextNovel()
        {
            int num = partyNum + 1;
            if (num > ICParty.PIPartyCount - 1)
            {
                num = ICParty.PIPartyCount - 1;
            }
            partyNum = num;
            if (partyNum >= ICParty.PIPartyCount - 1)
            {
                btnNext.gameObject.SetActive(false);
            }
            if (partyNum == 1 && ICParty.PIPartyCount >= 2)
            {
                btnLast.gameObject.SetActive(true);
            }
            Set_InvitationModle(ICselectL, partyNum);
            // Each child's InvitationAnim is replaced with a fresh instance, so its startup logic
            // runs again for the new content; Unity defers Destroy to the end of the frame.
            for (int i = 0; i < ICselectL.transform.childCount; i++)
            {
                InvitationAnim invitationAnim = ICselectL.transform.GetChild(i).gameObject.GetComponent<InvitationAnim>();
                if (invitationAnim != null)
                {
                    Destroy(invitationAnim);
                }
                ICselectL.transform.GetChild(i).gameObject.AddComponent<InvitationAnim>();
            }
            // partyNum is zero-based, so 1 is added for display.
            ICPartyTex(1);
        }

        /// <summary>
        /// Mirrors nextNovel: clamps at 0 and hides Last there. Next reappears when leaving the
        /// last item; with 3 invitations, going from 2 to 1 matches count - 2.
        /// </summary>
        private void lastNovel()
        {
            int num = partyNum - 1;
            if (num < 0)
            {
                num = 0;
            }
            partyNum = num;
            if (partyNum <= 0)
            {
                btnLast.gameObject.SetActive(false);
            }
            if (partyNum == ICParty.PIPartyCount - 2 && ICParty.PIPartyCount >= 2)
            {
                btnNext.gameObject.SetActive(true);
            }
            Set_InvitationModle(ICselectL, partyNum);
            for (int i = 0; i < ICselectL.transform.childCount; i++)
            {
                InvitationAnim invitationAnim = ICselectL.transform.GetChild(i).gameObject.GetComponent<InvitationAnim>();
                if (invitationAnim != null)
                {
                    Destroy(invitationAnim);
                }
                ICselectL.transform.GetChild(i).gameObject.AddComponent<InvitationAnim>();
            }
            ICPartyTex(1);
        }

        /// <summary>
        /// Returns early when n_index is already shown. An index one past the end maps to 0 and -1
        /// maps to index - 1 when currIndex sits at the matching edge; the callers here clamp, so
        /// they pass 0..count-1. It then fetches the dance and its sprite, falling back to
        /// ICinitialSpr, and fills the widget.
        /// </summary>
        private void Set_InvitationModle(InvitationSelect select, int n_index)
        {
            if (nextIndex == n_index)
            {
                return;
            }
            nextIndex = n_index;
            if (currIndex == index - 1 && n_index == index)
            {
                nextIndex = 0;
            }
            if (currIndex == 0 && n_index == -1)
            {
                nextIndex = index - 1;
            }
            Dance dance = ICParty.DanceUserGet(nextIndex);
            string itemplate = dance.ITemplate;
            Sprite sprite = null;
            // Only successful loads are cached, so a missing template is retried on every visit
            // and logged before the fallback is used.
            if (!ICvipSpr.ContainsKey(itemplate))
            {
                Sprite sprite2 = Resources.Load(ICpath + itemplate, typeof(Sprite)) as Sprite;
                if (sprite2 != null)
                {
                    ICvipSpr.Add(itemplate, sprite2);
                }
                sprite = sprite2;
            }
            else
            {
                sprite = ICvipSpr[itemplate];
            }
            if (sprite == null)
            {
                UnityEngine.Debug.Log(itemplate);
                sprite = ICinitialSpr;
            }
            // Integer Random.Range excludes the upper bound, giving 0..9 and 0..5; both are
            // re-rolled every time an invitation is shown.
            dance.RandomImage = Random.Range(0, 10);
            dance.RandomScentence = Random.Range(0, 6);
            select.ISsetInvitation(dance, sprite);
        }

        /// <summary>
        /// Sets ICParty and ICvipSpr, which every navigation method uses; Awake does not. With no
        /// invitations, the counter shows "- 0/0 -", the entry, the select widget, the NPC button
        /// and child 2 are hidden, and the empty prompt appears. Otherwise Next appears only for
        /// two or more invitations, and a single invitation sets is_EndAnimator.
        /// </summary>
        public void ConentAwake()
        {
            // Children are picked by position, so reordering the hierarchy changes which objects
            // are shown.
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(6).gameObject.SetActive(true);
            gameObject.AddComponent<Game.Sockets.NetRefresh>().MsgSendCheak();
            ICvipSpr = new Dictionary<string, Sprite>();
            ICstartOpen = GameStartLogic.Instance;
            ICParty = ICstartOpen.Invitation;
            index = ICParty.PIPartyCount;
            ICtotal = "/" + index + " -";
            if (ICParty.PIPartyCount == 0)
            {
                ICtex.text = "- 0" + ICtotal;
                enterButton.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(false);
                ICselectL.gameObject.SetActive(false);
                mNpcDance.gameObject.SetActive(false);
                dancePromtNum.SetActive(true);
            }
            else
            {
                if (ICParty.PIPartyCount > 1)
                {
                    btnNext.gameObject.SetActive(true);
                }
                ICselectL.gameObject.SetActive(true);
                Set_InvitationModle(ICselectL, 0);
                if (ICParty.PIPartyCount == 1)
                {
                    ICselectL.is_EndAnimator = true;
                }
            }
            // Shows "- 1/N -" for the first invitation.
            ICPartyTex(1);
        }

        private void ICPartyTex()
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (ICParty.PIPartyCount == 0)
            {
                ICtex.text = "- 0" + ICtotal;
            }
            else
            {
                stringBuilder.Append("- ");
                stringBuilder.Append(partyNum);
                stringBuilder.Append(ICtotal);
                ICtex.text = stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Adds change to the zero-based partyNum for display; the empty case ignores it.
        /// </summary>
        private void ICPartyTex(int change)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (ICParty.PIPartyCount == 0)
            {
                ICtex.text = "- 0" + ICtotal;
            }
            else
            {
                stringBuilder.Append("- ");
                stringBuilder.Append(partyNum + change);
                stringBuilder.Append(ICtotal);
                ICtex.text = stringBuilder.ToString();
            }
        }

        private void OnClickDanceInfomation()
        {
            if (mInvitationInfonation != null)
            {
                mInvitationInfonation.SetActive(true);
            }
            else
            {
                mInvitationInfonation = HttpInitCreat.InitHttpInitCreat("Prefab/Invitation/Dance_Promt_Infomation", ParentTransform.TransParent, Vector3.zero);
            }
        }

        /// <summary>
        /// Creates the NPC panel on first use and reuses it afterwards. It turns the camera blur
        /// on, adds InvitationNpc if the prefab lacks it, and fills the panel with the current
        /// dance.
        /// </summary>
        private void OnClickNpcInfomation()
        {
            if (ICParty.PIPartyCount == 0)
            {
                return;
            }
            if (mInvitationNpc == null)
            {
                mInvitationNpc = HttpInitCreat.InitHttpInitCreat("Prefab/Invitation/Npc_Infomation", ParentTransform.TransParent, Vector3.zero);
            }
            mBlur.BlurIs = true;
            InvitationNpc invitationNpc = mInvitationNpc.GetComponent<InvitationNpc>();
            if (invitationNpc == null)
            {
                invitationNpc = mInvitationNpc.AddComponent<InvitationNpc>();
            }
            UnityEngine.Debug.Log(partyNum);
            Dance dance = ICParty.DanceUserGet(partyNum);
            invitationNpc.ResetInvitationNpc(dance);
        }

        /// <summary>
        /// Stops with an error prompt when ConentAwake never ran, and silently when there are no
        /// invitations.
        /// </summary>
        public void ISonClick()
        {
            Debug.Log("前往舞会 : 1111111111111");
            if (ICParty == null)
            {
                Game.Sockets.HttpLoop.Instance.ErrorSmgPrompt(0, null, Singleton<Language>.Instance.Get("70000"));
                return;
            }
            if (ICParty.PIPartyCount == 0)
            {
                return;
            }
            Dance dance = ICParty.DanceUserGet(partyNum);
            // A PowerCost of 0 means the cost comes from the dance level through ArrPower; any
            // other value is used as is.
            int num = (dance.PowerCost == 0) ? UserPlayer.Instance.ArrPower(dance.Level) : dance.PowerCost;
            if (UserPlayer.Instance.Power < num)
            {
                // Not enough power: a teaching image is placed under ForeCanvas and recovery is
                // offered.
                GameObject gameObject = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform, Vector3.zero);
                gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_16");
                PowerRecover();
            }
            else if (dance != null)
            {
                // Clears the invitation list and sets the dress panel before the event and scene
                // load, so the next scene starts from that state.
                ICParty.DanceUserListClear();
                PartModleData.instance.plane = PanelEnum.DressEnum;
                // Listeners get null rather than an empty string when the dance has no BG.
                string song = null;
                if (!string.IsNullOrEmpty(dance.BG))
                {
                    song = dance.BG;
                }
                Singleton<EventDispatch>.Instance.TriggerEvent("SetCurDance", dance, song);
                ICstartOpen.LoadScence("GameCloth");
                ICstartOpen.loadOverDo();
            }
        }

        /// <summary>
        /// Finds PlayerInfo by object name. If powerBuyCount is nonzero, PlayerInfo.PowerRecover
        /// handles it; otherwise a prompt window shows a localized message formatted with a
        /// newline.
        /// </summary>
        private void PowerRecover()
        {
            PlayerInfo component = GameObject.Find("Player_Background").GetComponent<PlayerInfo>();
            if (PlayerInfo.powerBuyCount != 0)
            {
                component.PowerRecover("20153");
            }
            else
            {
                GameObject gameObject = UIViewWindows.ShowWindows("Prefab/ScenePath/_PromptInfoView", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel1, component.transform.parent);
                _PromptInfo component2 = gameObject.GetComponent<_PromptInfo>();
                component2.Enter(string.Format(Singleton<Language>.Instance.Get("21062"), "\n"));
            }
        }

        /// <summary>
        /// Any exception from clearing, such as ICParty still being null before ConentAwake, is
        /// swallowed; ICstartOpen is set in the catch so the scene load still works.
        /// </summary>
        public void InvitationMain()
        {
            try
            {
                ICParty.DanceUserListClear();
            }
            catch
            {
                ICstartOpen = GameStartLogic.Instance;
            }
            ICstartOpen.LoadScence("GameMain");
            ICstartOpen.loadOverDo();
        }

        /// <summary>
        /// Same guard as InvitationMain, logging that the party list has not finished loading.
        /// </summary>
        public void OnClickSel()
        {
            try
            {
                ICParty.DanceUserListClear();
            }
            catch
            {
                ICstartOpen = GameStartLogic.Instance;
                UnityEngine.Debug.Log("当前舞会列表未加载完成...");
            }
            SceneManager.LoadScene("GameAddr");
            ICstartOpen.LoadScence("GameAddr");
        }

        /// <summary>
        /// Adds HttpNpcInfo only once, but sends its check with NpcCheckSort as the callback on
        /// every enable.
        /// </summary>
        private void OnEnable()
        {
            if (m_HttpNpcInfo == null)
            {
                m_HttpNpcInfo = gameObject.AddComponent<Game.Sockets.HttpNpcInfo>();
            }
            m_HttpNpcInfo.MsgSendCheak(NpcCheckSort);
        }

        private void NpcCheckSort()
        {
        }

        private Game.Sockets.HttpNpcInfo m_HttpNpcInfo;
        private List<NpcModle> m_Npc;
    }
}
