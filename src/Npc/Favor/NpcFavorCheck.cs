/*
 * Fills one row of a favor condition list with a name, a condition text and a finished mark.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 增加好感度的条件
/// </summary>
namespace Npc.Favor
{
    public class NpcFavorCheck : MonoBehaviour
    {
        private Text m_Name;
        private Text m_Check;
        private GameObject i_Finish;
        private void Awake()
        {
            //r_Rect[2].text 文本   r_Rect[3].text 名称      r_Rect[4] 是否完成
            RectTransform[] r_Rect = this.GetComponentsInChildren<RectTransform>();
            m_Name = r_Rect[3].GetComponentInChildren<Text>();
            m_Check = r_Rect[2].GetComponentInChildren<Text>();
            i_Finish = r_Rect[4].gameObject;
        }
        public void Set_Favor_Check(string name, string check, bool finish)
        {
            m_Name.text = name;
            m_Check.text = check;
            i_Finish.SetActive(finish);
        }
    }
}
