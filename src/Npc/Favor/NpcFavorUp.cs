/*
 * Runs a favor gain popup. It animates an experience bar in hundredths, where each full 100 is one
 * level, along with a ten-star row and texts. Add_Exp_First or Add_Exp_Bar writes the new level
 * and experience into the NpcModle and then starts NpcUpLevelAnim. The isJump flag is shared
 * between that coroutine and OnDisEnable: the first OnDisEnable during the animation makes it jump
 * to the end, and the animation also sets the flag when it finishes. Once the flag is set,
 * OnDisEnable raises EventFavor and destroys the popup.
 */
using System.Collections;
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;

namespace Npc.Favor
{
    public class NpcFavorUp : MonoBehaviour
    {
        public NpcFavorStar[] star;

        public delegate void DeleFavor();

        public event DeleFavor EventFavor;
        /// <summary>
        /// npc xinxi
        /// </summary>
        private NpcFavorMode npc_favor;

        [SerializeField] private Image exp_bar;
        public Image pic;

        /// <summary>
        /// Text order: 0 name, 1 remaining or max-level text, 2 condition text, 3 change amount.
        /// </summary>
        private Text[] exp;

        public GameObject su_Confirm;

        /// <summary>
        /// 判断参数变化前的数据
        /// </summary>
        private int curr_exp;

        private int up_exp;

        private int level;

        private bool isJump = false;  //判断二级界面出现后 一级界面运动是否继续

        WaitForSeconds wait = new WaitForSeconds(0.05f);
        // Use this for initialization
        private void Awake()
        {
            exp = this.gameObject.GetComponentsInChildren<Text>();
            PlaySounds.Instance.PlayBtnSounds(7);

        }

        /// <summary>
        /// 设置经验条的长度
        /// </summary>
        /// <param name="up_exp">升级经验</param>
        /// <param name="curr_exp">当前经验</param>
        private void Reset_Exp_Bar(int up_exp, int curr_exp)
        {
            // Truncated to whole percent: 7 of 30 gives 23, so 0.23; a non-positive up_exp leaves
            // the bar empty.
            exp_bar.fillAmount = (int)(((float)curr_exp / (float)up_exp) * 100) * 0.01f;

            if (up_exp <= 0)
            {
                exp_bar.fillAmount = 0;
            }
        }

        /// <summary>
        /// 设置npc 当前星星获取级数  也已经获取到几颗星
        /// </summary>
        /// <param name="level">快乐值</param>
        private void StarLevelShow(int level)
        {
            int current = level;
            // Needs ten stars; level 4 lights stars 0 to 3.
            for (int i = 0; i < 10; i++)
            {
                star[i].OnDisableReset(current > i);
            }


        }

        /// <summary>
        /// 追加多少快乐值 升级
        /// </summary>
        /// <param name="exps"></param>
        private void DifferUpLevelExp(int exps)
        {
            exp[1].text = Singleton<Language>.Instance.Get("21323") + exps;
        }

        /// <summary>
        /// 增加或减少快乐值
        /// </summary>
        /// <param name="exps"></param>
        public void Exp_Play(int exps)
        {
            // Only the size of the change is shown, so a loss of 5 reads the same as a gain of 5.
            exps = Mathf.Abs(exps);
            exp[3].text = Singleton<Language>.Instance.Get("21328") + exps;
        }

        /// <summary>
        /// 加载人物图片
        /// </summary>
        /// <param name="_pic"></param>
        private void SetNpcPic(string _pic)
        {
            if (pic != null)
            {
                pic.sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(_pic);
                pic.SetNativeSize();
            }
        }

        private void EffectNpcStar(int length)
        {
            star[length].OnDisableTrue();
        }


        /// <summary>
        /// 增加快乐值 首次增加
        /// </summary>
        /// <param name="npc"></param>
        public void Add_Exp_First(NpcModle npc)
        {
            SetNpcPic(npc.npc_npc_head);
            StarLevelShow(0);
            exp_bar.fillAmount = 0;
            npc_favor = null;
            exp[0].text = npc.npc_true_name;
            exp[1].text = string.Empty;
            exp[2].text = string.Empty;
            exp[3].text = string.Empty;
            // The model starts at level 1 with 0 of 30 experience. The animation from 0 to 100 at
            // old level 0 fills the bar once and lights the first star; the condition text stays
            // as is because npc_favor is null.
            npc.Npc_Favor = 1;
            npc.curr_exp = 0;
            npc.upexp = 30;
            StartCoroutine(NpcUpLevelAnim(0, 100, 0));
        }

        /// <summary>
        /// 增加快乐值
        /// </summary>
        public void Add_Exp_Bar(int current_exp, int upexp, int levels, NpcModle npc)
        {
            Debug.Log(current_exp + ":" + upexp + ":" + levels);
            SetNpcPic(npc.npc_pic);
            exp[0].text = npc.npc_true_name;
            npc_favor = Singleton<NpcFavorModeMgr>.Instance.Get_Favor_Dic(npc.npc_id);
            StarLevelShow(npc.Npc_Favor);
            DifferUpLevelExp(upexp - current_exp);
            //设置快乐值
            float oldd = ((upexp == 0) ? 0 : ((npc.curr_exp) * 1f / upexp));
            // Target is the level difference plus the new fraction. For example, old level 2 with
            // 10 experience, new level 3 with 6 of 40: oldd is 0.25 and curr is 1.15, so the bar
            // runs from 25 to 115 with an old level of 2.
            float curr = ((float)(levels - npc.Npc_Favor)) + (current_exp * 1f / upexp);

            exp_bar.fillAmount = oldd;
            int num = npc.Npc_Favor;
            npc.Npc_Favor = levels;
            npc.curr_exp = current_exp;
            npc.upexp = upexp;

            StartCoroutine(NpcUpLevelAnim((int)(oldd * 100), (int)(curr * 100), num));
        }

        /// <summary>
        /// 好感度数值增加
        /// </summary>
        /// <param name="old"></param>
        /// <param name="curr"></param>
        /// <param name="_oldLevel"></param>
        /// <returns></returns>
        private IEnumerator NpcUpLevelAnim(int old, int curr, int _oldLevel)
        {
            // At level 10 or above there is nothing to animate: the max text shows and the bar is
            // full.
            if (_oldLevel >= 10)
            {
                exp[1].text = Singleton<Language>.Instance.Get("21329");
                exp[1].gameObject.SetActive(true);
                exp_bar.fillAmount = 1.00f;
            }
            else
            {
                int _currBar = old;

                int upLevel = 0;
                int addLevel = 0;
                int oldLevel = _oldLevel;
                yield return new WaitForSeconds(0.1f);
                Debug.Log(old + ":" + curr + ":" + oldLevel);
                // No gain to show, so the remaining text appears at once.
                if (_currBar >= curr)
                {
                    exp[1].gameObject.SetActive(true);
                }
                else
                {
                    while (true)
                    {
                        //判断界面对话框是否打开
                        if (isJump)
                        {
                            // Jump to the end: with curr 115, currentLevel is 1, the bar shows
                            // 0.15, and the stars go straight to old level plus 1. The condition
                            // text is cleared when no level was gained.
                            int currentLevel = curr / 100;
                            exp_bar.fillAmount = curr * 1f / 100 - currentLevel;
                            StarLevelShow(_oldLevel + currentLevel);

                            SetNpcLevel((_oldLevel + currentLevel) >= 10 ? 10 : _oldLevel + currentLevel, currentLevel <= 0);
                            break;
                        }
                        else
                        {
                            // One hundredth per frame step; each time the count crosses a multiple
                            // of 100, the level goes up once, and the stars and condition text
                            // refresh.
                            _currBar++;
                            addLevel = _currBar / 100;
                            exp_bar.fillAmount = (_currBar * 1f / 100) - addLevel;

                            if (upLevel < addLevel)
                            {
                                upLevel = addLevel;
                                oldLevel++;

                                StarLevelShow(oldLevel);
                                SetNpcLevel((oldLevel) >= 10 ? 10 : oldLevel,false);
                            }
                        }



                        yield return HttpLoop.waitFDS;
                        if (_currBar >= curr)
                        {
                            exp[1].gameObject.SetActive(true);
                            break;
                        }
                    }
                }
            }

            // The confirm object is hidden for one second after the bar settles. isJump is set so
            // the next OnDisEnable closes the popup instead of skipping.
            su_Confirm.SetActive(false);
            isJump = true;
            yield return new WaitForSeconds(1);
            su_Confirm.SetActive(true);
        }

        private void SetNpcLevel(int level, bool isShow = false)
        {
            if (isShow)
            {
                exp[2].text = string.Empty;
                return;
            }
            // Condition texts start at level 2, so level 3 reads M_Favor[1]; a failed lookup
            // blanks the text.
            if (npc_favor != null && level >= 2)
            {
                try
                {
                    exp[2].text = npc_favor.M_Favor[level - 2].m_Check;
                }
                catch
                {
                    exp[2].text = string.Empty;
                }
            }
        }
        /// <summary>
        /// 删除数值的增长 防止误操作
        /// </summary>
        public void OnDisEnable()
        {
            // The first call during the animation only makes it skip to the end; later calls
            // notify listeners and destroy the popup.
            if (!isJump)
            {
                isJump = true;
                return;
            }
            if (EventFavor != null)
            {
                EventFavor();
            }
            Destroy(this.gameObject);
        }
    }
}
