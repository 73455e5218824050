/*
 * Fills a favor reward check panel: one text line shows the experience still needed, each of nine
 * NpcFavorCheck children gets its entry's name, check and an unlocked flag, and the foreground is
 * resized to cover only the locked rows.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Npc.Favor 
{
    public class NpcCheck : MonoBehaviour
    {
        private NpcFavorCheck[] m_Npc_Check;

        [SerializeField]
        private RectTransform r_Foreground;
        [SerializeField]
        private Text t_Exp_Check;

        private void Awake()
        {
            m_Npc_Check = GetComponentsInChildren<NpcFavorCheck>();
        }

        public void OnClickCheck()
        {
            gameObject.SetActive(false);
        }

        public void Set_Npc_Check(NpcFavorMode favor,int n_exp,int star_Lv)
        {
            t_Exp_Check.text = Singleton<Language>.Instance.Get("21323") + n_exp + Singleton<Language>.Instance.Get("21324");
            for (int i = 0; i < 9; i++)
            {
                var m_favor = favor.M_Favor[i];
                m_Npc_Check[i].Set_Favor_Check(m_favor.m_Name, m_favor.m_Check, star_Lv > i);
            }
            // Nine rows of 160 units plus a margin of 10; with star_Lv 3, rows 0 to 2 are unlocked
            // and the height is 10 + 6 * 160 = 970.
            r_Foreground.sizeDelta = new Vector2(1080, 10 + (9 - star_Lv) * 160);
        }
    }
}
