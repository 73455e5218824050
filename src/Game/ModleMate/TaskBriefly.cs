/*
 * Holds references for one task summary entry: its RectTransform, a button and that button's
 * Image, title and state texts, and a lazily collected array of child Images from which
 * onRewardDisable hides four.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.ModleMate
{
    public class TaskBriefly : MonoBehaviour
    {
        RectTransform sur_brif;

        [SerializeField]
        Button sub_brif;

        Image usi_brif;
        public Text ust_brifTitle;
        public Text ust_brifState;
        public Image taskImage;
        Image[] ust_Reward;
        void Awake()
        {
            sur_brif = GetComponent<RectTransform>();
            // usi_brif stays null when no button is assigned in the inspector.
            if (null != sub_brif)
            {
                usi_brif = sub_brif.GetComponent<Image>();
            }
        }
        public RectTransform  sur_Brif
        {
            get
            {
                return sur_brif;
            }
        }
        public Button sub_Brif
        {
            get
            {
                return sub_brif;
            }
        }
        public Image usi_Brif
        {
            get { return usi_brif; }

        }
        public  Image [] Reward
        {
            get
            {
                // Collected once on first access, in hierarchy order and including any Image on
                // this object itself, then reused.
                if (ust_Reward == null)
                {
                    ust_Reward = GetComponentsInChildren<Image>();
                }
                return ust_Reward;
            }
        }
        void RewardDisable(Image[] rewards)
        {
            Image[] R_reward = rewards;
            // Hides entries 2 to 5 of that array, so the entry needs at least six Images.
            for (int i = 2; i < 6; i++)
            {
                R_reward[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 屏蔽掉带光环特效
        /// </summary>
        public void onRewardDisable()
        {
            RewardDisable(Reward);
        }

    }
}
