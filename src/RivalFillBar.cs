/*
 * Shows one side's PK score as two stacked fill bars and a total. Each instance is tagged in the
 * inspector as player, npc or enemy. Start subscribes to RivalManger events, and the player and
 * npc handlers each react only for their own tag, reading bar value and score from RivalManger. A
 * bar value above 1 overflows into the second image and plays the overflow effect once, until the
 * bar returns to 0.
 */
using UnityEngine;
using Game.Party;
using Game.Logic;
using UnityEngine.UI;

/// <summary>
/// PK的填充条;1.自己  2.敌人  3.NPC
/// </summary>
public class RivalFillBar : MonoBehaviour
{
    #region 变量
    public Image mFillFirst;        //背景填充条第一--更是总填充条
    public Image mFillTwo;          //背景填充条第二
    public Image mNpcStand;       //npc站位
    public Text mPlayerOrNpcTotal;    //玩家或NPC的总分
    public Text mPlayerOrNpcName;     //玩家或NPC的名字
    public GameObject eEftPlay;     //溢出的特效播放
    /// <summary>
    /// Added to the shown score; it grows only on updates where the bar value is exactly 0.
    /// </summary>
    private int nCurrTotal;         //当前分值总和
    [SerializeField]                //给自己、敌人、NPC 分类
    private PlayerNpc ePlayerNpc = PlayerNpc.player;
    private RivalManger mRivalMgr;  //保存一份RM的引用
    /// <summary>
    /// Set when the effect plays and cleared only when the bar drops to 0 or below.
    /// </summary>
    private bool isEftPlay;         //当特效播放后，反复判断，防止重复播放
    #endregion

    #region 功能
    void Start()
    {
        mRivalMgr = RivalManger.RMInstance;
        mRivalMgr.RMeventWorkOut += FilOverFlow;
        mRivalMgr.RMeventWorkNpcOut += PFBworNpckOut;
        // The total label's parent starts hidden.
        mPlayerOrNpcTotal.transform.parent.gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// 进入自己或NPC了填充条
    /// </summary>
    public void EnemyOrNpcSet()
    {
        mNpcStand.gameObject.SetActive(true);
        NpcStandSet();
    }
    /// <summary>
    /// 总分、两条填充条进行设置
    /// </summary>
    /// <param name="total"></param>
    /// <param name="fill"></param>
    public void TotalScoreSetBar(int total, float fill)
    {
        mPlayerOrNpcTotal.text = total.ToString();
        // Up to 1 fills the first bar; beyond that the first is full and the excess goes to the
        // second, e.g. 1.4 gives 1 and 0.4.
        if (fill <= 1)
        {
            mFillTwo.fillAmount = 0;
            mFillFirst.fillAmount = fill;
        }
        else
        {
            mFillTwo.fillAmount = fill - 1;
            mFillFirst.fillAmount = 1;
        }
    }
    /// <summary>
    /// NPC设置
    /// </summary>
    private void PFBworNpckOut()
    {
        if (ePlayerNpc == PlayerNpc.npc)
        {
            float fill = 0;
            fill = mRivalMgr.RMNpcBar;
            if (!isEftPlay && fill >= 1)
            {
                isEftPlay = true;
                // Turning the effect off and on restarts it if it was already active.
                eEftPlay.SetActive(false);
                eEftPlay.SetActive(true);
            }
            FillFirstOrTwoSet(fill);
            TotalScoreSet(fill, mRivalMgr.RMNpcSocre);
        }
    }


    /// <summary>
    /// 设置总分-- 在玩家或npc--的分值包个不增的情况
    /// </summary>
    /// <param name="fill">当前填充条</param>
    /// <param name="score">当前分值</param>
    private void TotalScoreSet(float fill, int score)
    {
        if (fill == 0)
        {
            nCurrTotal += score;
        }
        mPlayerOrNpcTotal.text = (score + nCurrTotal).ToString();
    }

    /// <summary>
    /// 1.自己填充条--播放特效
    /// </summary>
    private void FilOverFlow()
    {
        if (ePlayerNpc == PlayerNpc.player)
        {
            float fill = 0;
            fill = mRivalMgr.RMPlayerBar;  // 关联RM脚本
            if (!isEftPlay && fill >= 1)
            {
                isEftPlay = true;
                eEftPlay.SetActive(false);
                eEftPlay.SetActive(true);
            }
            FillFirstOrTwoSet(fill);
            TotalScoreSet(fill, mRivalMgr.RMPlayerSocre);
        }
    }


    /// <summary>
    /// 玩家或NPC的填充设置
    /// </summary>
    /// <param name="fRFBfill"></param>
    private void FillFirstOrTwoSet(float fRFBfill)
    {
        // 0 or below empties both bars and rearms the effect. Above 1 only the second bar is set
        // and the first keeps its last value; e.g. 1.3 sets the second to 0.3.
        if (fRFBfill <= 0)
        {
            isEftPlay = false;
            mFillTwo.fillAmount = 0;
            mFillFirst.fillAmount = 0;
            return;
        }
        if (fRFBfill > 1)
        {
            mFillTwo.fillAmount = fRFBfill - 1;
        }
        else
        {
            mFillFirst.fillAmount = fRFBfill;
        }
    }

    /// <summary>
    /// NPC设置
    /// </summary>
    private void NpcStandSet()
    {
        // Only npc bars load the current dance NPC's name and stand materials; the parent image
        // gets the "_0" variant of the same ID.
        if (ePlayerNpc == PlayerNpc.npc)
        {
            NpcModle npcStand = Singleton<DanceLogic>.Instance.mCurrDanceNpc.PartyNpc;
            string id = npcStand.npc_id;
            mPlayerOrNpcName.text = npcStand.npc_firstname;
            Material npcSP = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(id, null);
            Transform npcParent = mNpcStand.transform.parent;
            npcParent.GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(id, "_0");
            mNpcStand.material = npcSP;
        }
    }
    #region 枚举
    /// <summary>
    /// 枚举:玩家、NPC
    /// </summary>
    private enum PlayerNpc
    {
        player,
        npc,
        enemy
    }
    #endregion
}
