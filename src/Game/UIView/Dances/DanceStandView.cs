/*
 * Fills a dance portrait panel with a name, a standing image, a picture and up to three hearts.
 * When the portrait is the player, the panel shows the shared animated player model from
 * GameObjectDont instead of the hearts. The model is set up the first time a player portrait is
 * shown, enabled on each show, and disabled again when the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;

namespace Game.UIView.Dances
{
    /// <summary>
    /// 舞会头像
    /// </summary>
    public class DanceStandView : MonoBehaviour
    {
        /// <summary>
        /// 立绘
        /// </summary>
        public Image stand;
        /// <summary>
        /// 图队
        /// </summary>
        public Image picImg;
        /// <summary>
        /// 爱心数值
        /// </summary>
        [SerializeField]
        private Image[] loveShow;
        /// <summary>
        /// 爱心特效
        /// </summary>
        [SerializeField]
        private GameObject[] eftLove;
        /// <summary>
        /// 爱心变化
        /// </summary>
        [SerializeField]
        private Sprite[] changeLove;
        /// <summary>
        /// 角色名称
        /// </summary>
        private Text nameTex;
        /// <summary>
        /// 爱心整体
        /// </summary>
        private GameObject loveTotal;
        /// <summary>
        /// 玩家立绘动画
        /// </summary>
        private PartyPlayerDont playerGame;
        /// <summary>
        /// 判定是否玩家
        /// </summary>
        private bool isPlayer;
        /// <summary>
        /// 初始化加载面板
        /// </summary>
        private void Awake()
        {
            nameTex = this.transform.GetChild(1).GetComponent<Text>();
            playerGame = GameObjectDont.GDInstance.PlayerDont;
        }
        /// <summary>
        /// 添加玩家角色动画
        /// </summary>
        private void InstantiatePartModle()
        {
            int index = -1;
            Vector3 size = new Vector3(1, 1, 1);
            // Values are passed by reference to the shared player display: scale 1, camera index
            // -1, rect position (-615, -30, 0) and position (0, 0, 90).
            playerGame.PartModleSize(ref size);
            playerGame.PartModleCamera(ref index);
            Vector3 v3 = new Vector3(-615f, -30f, 0);
            playerGame.PartModleRectPos(ref v3);
            Vector3 v31 = new Vector3(0, 0, 90);
            playerGame.PartModlePos(ref v31);
            playerGame.PartModleEnable(true);
        }
        /// <summary>
        /// 行为
        /// </summary>
        private void OnDisable()
        {
            stand.gameObject.SetActive(false);
            // The shared model is only disabled if this view has shown it.
            if(isPlayer)
            {
                playerGame.PartModleEnable(false);
            }
        }
        /// <summary>
        /// 更新面板
        /// </summary>
        public void UpdateStandName(string name, Sprite stands, Sprite pics, bool isPlay = false)
        {
            this.gameObject.SetActive(true);
            // Lookups repeat here in case this runs before Awake has cached them.
            if (nameTex == null)
            {
                nameTex = this.transform.GetChild(1).GetComponent<Text>();
            }
            nameTex.text = name;
            stand.sprite = stands;
            // A null sprite hides that image instead of leaving it blank.
            stand.gameObject.SetActive(stands != null);
            picImg.sprite = pics;
            picImg.gameObject.SetActive(pics != null);
            if (loveTotal == null)
            {
                Transform tf = this.transform.GetChild(2);
                loveTotal = tf.gameObject;
            }
            loveTotal.SetActive(!isPlay);
            if(isPlay)
            {
                loveTotal.SetActive(false);
                // The model is configured once, then enabled on every player show.
                if(!isPlayer)
                {
                    isPlayer = true;
                    InstantiatePartModle();
                }
                playerGame.PartModleEnable(true);
            }
        }
        /// <summary>
        /// 更新爱心变化
        /// </summary>
        /// <param name="old"></param>
        /// <param name="news"></param>
        public void UpdateLoveEft(int old, int news)
        {
            // Hearts below news are filled. The gain effect plays only for the hearts from old
            // upward. Example: old 1 and news 3 fill hearts 0 to 2 and play the effect on hearts 1
            // and 2.
            for (int i = 0; i < news; i++)
            {
                eftLove[i].SetActive(i >= old);
                loveShow[i].sprite = changeLove[1];
            }
            // The rest, up to the fixed count of three, are emptied with no effect. news must
            // therefore be between 0 and 3.
            for (int i = news; i < 3; i++)
            {
                loveShow[i].sprite = changeLove[0];
                eftLove[i].SetActive(false);
            }
        }
    }
}
