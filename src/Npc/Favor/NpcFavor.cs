/*
 * Shows one NPC entry in a list. Set_Favor_Infomation either greys the entry out and masks its
 * texts when favor is 0, or shows the name, faction and favor markers and binds the button that
 * opens the detail view through NpcCount. is_Addliter keeps the listener from being added twice
 * and is cleared when the listeners are removed. Awake hides the entry until a caller activates
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系统主界面 转 人境 NPC界面
/// </summary>
namespace Npc.Favor
{
    public class NpcFavor : MonoBehaviour
    {
        [SerializeField]
        private Text[] m_Infomation;
        [SerializeField]
        private Image[] m_Npc_Pic_Favor;

        private NpcModle m_Npc_Current;//人物当前的Clone
        [SerializeField] private Button b_Npc_Display;
        private Color32 halfColor = new Color32(150, 150, 150, 255);//一半颜色
        private Color32 allColor = new Color32(255, 255, 255, 255);//全颜色

        private NpcDisplay n_Display;

        private Image m_Nor_Npc;

        private bool is_Addliter = false;
        /// <summary>
        /// Grey placeholder shown instead of name and faction while favor is 0.
        /// </summary>
        private string entemy = "<color=#969696FF> ? ? ? ? ?</color>";
        private string nor_Path2 = "UI/UIPartyMain/Npc/3_NPC_2";
        private void Awake()
        {
            is_Addliter = false;
            m_Nor_Npc = b_Npc_Display.GetComponent<Image>();
            this.gameObject.SetActive(false);
        }
        public void Set_Favor_Infomation(NpcModle m_Npc)
        {
            if (m_Npc.Npc_Favor == 0)
            {
                m_Npc_Pic_Favor[0].color = halfColor;
                m_Npc_Pic_Favor[0].transform.parent.GetComponent<Image>().color = halfColor;
                m_Nor_Npc.color = halfColor;
                //添加图片
                m_Npc_Pic_Favor[0].sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(m_Npc.npc_npc_head);
                //文本
                m_Infomation[0].text = entemy;
                m_Infomation[1].text = entemy;
                //按键
                is_Addliter = false;
                for (int i = 1; i < 11; i++)
                {
                    m_Npc_Pic_Favor[i].gameObject.SetActive(false);
                }
                // Clearing the listeners here matches is_Addliter being reset above, so a later
                // nonzero favor binds OnNpcDisplay again.
                b_Npc_Display.onClick.RemoveAllListeners();
            }
            else
            {
                if (!is_Addliter)
                {
                    b_Npc_Display.onClick.AddListener(OnNpcDisplay);
                    is_Addliter = true;
                }
                m_Npc_Current = m_Npc;

                //文本设置
                m_Infomation[0].text = m_Npc.npc_familyname;
                m_Infomation[1].text = Game.Tool.FontTool.NpcFactionTool(m_Npc.npc_faction);

                m_Npc_Pic_Favor[0].sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(m_Npc.npc_npc_head);
                m_Npc_Pic_Favor[0].color = allColor;
                m_Npc_Pic_Favor[0].transform.parent.GetComponent<Image>().color = allColor;
                m_Nor_Npc.color = allColor;

                // Marker i is shown when i is at most the favor level; favor 3 shows markers 1, 2
                // and 3.
                int current_Favor = m_Npc.Npc_Favor + 1;
                for (int i = 1; i < 11; i++)
                {
                    m_Npc_Pic_Favor[i].gameObject.SetActive(current_Favor > i);
                }
            }
        }

        private void OnNpcDisplay()
        {
            if (is_Addliter)
            {
                NpcCount.Instance.OnNpcDisplay(m_Npc_Current);
            }
        }
    }
}
