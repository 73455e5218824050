/*
 * Adds a special-girl option to the dance NPC menu. The option is created once from a prefab, and
 * the menu's existing exit and shop buttons are used too. OnEnable wires the exit button once.
 * MuenNpcOptionShow then creates or shows the special option and moves the shop option below it.
 * Choices are reported through the "SpecialGirl" event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.Tool;
using Game.ModleMate;

namespace Game.UIView.Dances
{
    /// <summary>
    /// 舞会特殊Npc特殊选项
    /// </summary>
    public class DanceSpecialGirl : DanceMuenNpc, IMuenNpcOption
    {
        private List<Button> mMenuOption;
        private string npcID;
        GameObject mExit;
        private bool isEnable;
        void OnEnable()
        {
            // isEnable makes this run on the first enable only, so the exit listener is not added
            // again on later enables.
            if (!isEnable)
            {
                isEnable = true;
                UpdateOption();
                // mExit is set here, so MuenNpcOptionShow can only be used after this component
                // has been enabled once.
                mExit = mNpcOption[7].gameObject;
                mNpcOption[7].onClick.AddListener(() =>
                {
                    MuenNpcOptionAction(false);
                    // Exit hides the menu and sends event code 6.
                    Singleton<EventDispatch>.Instance.TriggerEvent<int,string[],string[],bool>("SpecialGirl",6,null,null,true);
                });
            }
        }
        void OnDisable()
        {
            // The special option is hidden every time the menu closes.
            OnClickMenu();
        }
        void OnDestroy()
        {
            base.OnDestroy();
            if (null == mMenuOption) return;
            mMenuOption[0].onClick.RemoveAllListeners();
        }
        /// <summary>
        /// 点击按钮
        /// </summary>
        private void OnClickMenu()
        {
            if (null == mMenuOption) return;
            mMenuOption[0].gameObject.SetActive(false);
        }
        /// <summary>
        /// 创建舞会特殊Npc选项
        /// </summary>
        /// <param name="optionName"></param>
        /// <param name="optionIndex"></param>
        private void CreatSpecialNpcMenuOption(string optionName, int optionIndex)
        {
            // Options stack 160 units apart from y 880. Index 0 sits at 880, and index 1 at 1040.
            Vector3 v3 = new Vector3(177.5f, 880 + optionIndex * 160, 0f);
            GameObject cloneMenu = HttpInitCreat.InitHttpInitCreat("Prefab/Talk/DanceSpcailGril", this.transform, v3, 0);
            cloneMenu.transform.GetChild(0).GetComponent<Text>().text = optionName;
            Button butMenuOption = cloneMenu.GetComponent<Button>();
            mMenuOption.Add(butMenuOption);
            butMenuOption.onClick.AddListener(() =>
            {
                // The button sends its index plus one. The first option therefore reaches
                // SpecialNpcMenuOptionMgr as 1.
                SpecialNpcMenuOptionMgr(optionIndex + 1);
            });
        }
        /// <summary>
        /// 点击菜单显示选项
        /// </summary>
        /// <param name="index"></param>
        private void SpecialNpcMenuOptionMgr(int index)
        {
            switch (index)
            {
                case 1:
                    // Choice 1 becomes a fixed event code and closes the menu. Any other value is
                    // passed on unchanged.
                    index = 5000047;
                    gameObject.SetActive(false);
                    break;
            }
            Singleton<EventDispatch>.Instance.TriggerEvent<int, string[], string[], bool>("SpecialGirl", index, null, null, true);
        }
        /// <summary>
        /// 更新需求选项位置
        /// </summary>
        private void NpcMenuSpecial(int optionPos, DanceNPC danceNpc)
        {
            if (NpcIsSpecialShop(danceNpc.NPCId))
            {
                mNpcOption[0].gameObject.SetActive(true);
                // The shop option moves to the slot given, so it sits at 1040 when the special
                // option takes slot 0.
                rNpcOption[0].anchoredPosition3D = new Vector3(177.5f, 880 + optionPos * 160, 0f);
            }
            else
            {
                mNpcOption[0].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 显示Npc选择选项菜单
        /// </summary>
        /// <param name="danceNpc"></param>
        public void MuenNpcOptionShow(DanceNPC danceNpc, string danceName)
        {
            mExit.SetActive(true);
            // The special option is created on first show only and is reused afterwards.
            if (null == mMenuOption)
            {
                mMenuOption = new List<Button>();
                CreatSpecialNpcMenuOption(Singleton<Language>.Instance.Get("21354"), 0);
            }
            // When the NPC has a special option (SpicalGril > 0), that option takes slot 0 and the
            // shop option moves down. Otherwise the shop option uses slot 0.
            if (danceNpc.SpicalGril > 0)
            {
                mMenuOption[0].gameObject.SetActive(true);
                NpcMenuSpecial(1, danceNpc);
            }
            else
            {
                NpcMenuSpecial(0, danceNpc);
                mMenuOption[0].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 点击Npc选项进行判断
        /// </summary>
        /// <param name="isSelfAction">判定是否直接按下选项</param>
        public void MuenNpcOptionAction(bool isSelfAction = false)
        {
            this.gameObject.SetActive(isSelfAction);
        }
    }
}
