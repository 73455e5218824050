/*
 * Shows a table of the NPCs linked to a dance, and opens an NPC's information panel when a
 * "CheckNpc" event carries that NPC's id. Awake subscribes ShowNpcInfo to that event and caches
 * the BackUI object. OnDestroy removes the subscription and the close button's listeners.
 * ResetInvitationNpc builds the table prefab on its first call and afterwards only reactivates
 * this object, then adds one option per NPC. The table and the info panel are each created once
 * and reused by later calls.
 */
using Npc.Favor;
using System.Collections.Generic;
using Game.Logic;
using Game.Tool;
using Game.ModleMate;
using Game.UIView.Dances;

namespace Invitation
{
    public class InvitationNpc : UnityEngine.MonoBehaviour
    {
        private UnityEngine.GameObject mNpcTable;
        private TalkLookOption mNpcPlane;
        private NpcDisplay mGameNpcInfo;

        private UnityEngine.GameObject backUI;

        void Awake()
        {
            // OnDestroy removes this subscription; without that, the dispatcher would keep a
            // delegate to a destroyed component.
            Singleton<EventDispatch>.Instance.AddEvent<string>("CheckNpc",ShowNpcInfo);

            // This lookup runs only once. ShowNpcInfo uses backUI without a null check, so an
            // active object named BackUI must exist when this component wakes.
            backUI = UnityEngine.GameObject.Find("BackUI");
        }

        public void ShowNpcInfo(string mId)
        {
            NpcModle info = Singleton<NpcModleMgr>.Instance.GetNpcModle(mId);
            // Unknown ids and NPCs whose mTypeFavor is 2 return before any panel is created or
            // shown.
            if (info == null || info.mTypeFavor == 2)
                return;


            // The first request instantiates the panel under child 1's child 0. Later requests
            // reactivate that instance, so the panel is never built twice.
            if (mGameNpcInfo == null)
            {
                string mountPath = "Prefab/MainMenu/Npc_Infomation";
                UnityEngine.GameObject obj = HttpInitCreat.InitHttpInitCreat(mountPath, transform.GetChild(1).GetChild(0), UnityEngine.Vector3.zero);

                mGameNpcInfo = obj.GetComponent<NpcDisplay>();
            }
            else
            {
                mGameNpcInfo.gameObject.SetActive(true);
            }

            backUI.GetComponent<MoveMainMenu>().MovePosition(true);

            // The same BackUI object that was just moved is handed to the panel, together with the
            // value 1.
            mGameNpcInfo.Set_Npc_Infomation(info, 1, backUI);
        }

        public void ResetInvitationNpc(Game.ModleMate.Dance mDance)
        {
            // A null dance destroys only this component, not its GameObject, and that runs
            // OnDestroy's cleanup.
            if (mDance == null)
            {
                Destroy(this);
                return;
            }

            // The close-button listener is added only in this first-call branch, so repeated
            // resets do not stack click handlers.
            if (mNpcTable == null)
            {
                mNpcTable = HttpInitCreat.InitHttpInitCreat("Prefab/Talk/Talk_Find_Table",
                    transform, UnityEngine.Vector3.zero);

                // Both stand images take materials from the same asset key: the outer image with
                // the "_0" suffix, the inner one with none.
                transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand("4000058", "_0");
                transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand("4000058", null);
                mNpcPlane = mNpcTable.GetComponent<TalkLookOption>();

                mNpcPlane.TLOnoBtn.GetComponentInChildren<UnityEngine.UI.Text>().text = Singleton<Language>.Instance.Get(20008.ToString());
                mNpcPlane.TLETexPromt.text = Singleton<Language>.Instance.Get(21297.ToString());

                mNpcPlane.TLOnoBtn.onClick.AddListener(OnClickAction);
            }
            else
            {
                gameObject.SetActive(true);
            }

            List<DanceNPC> danceNpcList = mDance.NPC;

            int m_NpcCount = 0;
            // A null NPC list counts as zero, so the loop below adds nothing.
            if (danceNpcList != null)
            {
                m_NpcCount = danceNpcList.Count;
            }


            for (int i = 0; i < m_NpcCount; i++)
            {
                mNpcPlane.TLOlookForAddOption(danceNpcList[i], NpcState.NoneNS);
            }
        }

        /// <summary>
        /// Hides the table without destroying it, so the next ResetInvitationNpc only reactivates
        /// it. The shared blur is switched off first when it exists.
        /// </summary>
        void OnClickAction()
        {
            if (InvitationConent.Blur != null)
            {
                InvitationConent.Blur.BlurIs = false;
            }
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<string>("CheckNpc", ShowNpcInfo);

            if (InvitationConent.Blur != null)
            {
                InvitationConent.Blur.BlurIs = false;
            }
            if (mNpcPlane != null)
            {
                // The null check covers components destroyed before ResetInvitationNpc ever built
                // the table.
                mNpcPlane.TLOnoBtn.onClick.RemoveAllListeners();
            }
        }
    }
}
