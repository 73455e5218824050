using System;
using System.Collections.Generic;
using Game.ModleMate;

/// <summary>
/// 玩家数据: filled from get_player_data (HttpPlayInfo) and refresh_player_data (NetRefresh), read
/// by the screens. Setting a balance shown on screen calls DelChange with the member's name;
/// setting a lottery charge calls DelUpdataAmple with the value and its lottery id.
/// </summary>
public class UserPlayer : Singleton<UserPlayer>
{
    /// <summary>
    /// True once the player object exists (it is made at sign-in, when uid is set).
    /// </summary>
    public static bool IsInitialized
    {
        get { return m_Instance != null; }
    }

    public Action<string> DelChange;
    public Action<int, int> DelUpdataAmple;

    public string uid;
    public string infoContent;
    public int Head;
    public int Current_exp;
    public int ClothTotal;
    public int IsShare;
    public int Recevor;
    public bool isDance;
    public bool playerName;
    public int wordSpeed;
    public int Love;//爱心

    //月卡 4060001-4060004
    public int Passport;
    public int MoneyBag;
    public int Expcard;
    public int Fan;

    public int MaxLoveAmple;
    public int MaxMasonryAmple;
    public int MaxMusicAmple;

    public List<int> ClothPlayerList = new List<int>();
    public List<int> deskposterlist = new List<int>();
    public List<string> TaskList = new List<string>();
    public List<ClothModle> ClothDanceList = new List<ClothModle>();
    public List<ClothModle> ClothFreeList = new List<ClothModle>();
    public List<ClothModle> ClothFreeChangeList = new List<ClothModle>();
    public UserMatch muserMatch = new UserMatch();

    private List<Materia> mMateriaList = new List<Materia>();
    private Lottery.LotterGift lotteryGift;
    private static int[] arrPower = new int[6];

    private string nick;
    private int level;
    private int coin;
    private int masonry;
    private int ingot;
    private int activeIngot;
    private int power;
    private int powerMax;
    private int nMatch;
    private int loveAmple;
    private int masonryAmple;
    private int musicAmple;

    private void Change(string type)
    {
        if (DelChange != null)
            DelChange(type);
    }

    private void UpdataAmple(int value, int lotteryId)
    {
        if (DelUpdataAmple != null)
            DelUpdataAmple(value, lotteryId);
    }

    public string Nick
    {
        get { return nick; }
        set { nick = value; Change("Nick"); }
    }

    public int Level
    {
        get { return level; }
        set { level = value; Change("Level"); }
    }

    /// <summary>
    /// 金币
    /// </summary>
    public int Coin
    {
        get { return coin; }
        set { coin = value; Change("Coin"); }
    }

    /// <summary>
    /// 钻石
    /// </summary>
    public int Masonry
    {
        get { return masonry; }
        set { masonry = value; Change("Masonry"); }
    }

    public int Ingot
    {
        get { return ingot; }
        set { ingot = value; Change("Ingot"); }
    }

    public int ActiveIngot
    {
        get { return activeIngot; }
        set { activeIngot = value; Change("ActiveIngot"); }
    }

    /// <summary>
    /// 体力
    /// </summary>
    public int Power
    {
        get { return power; }
        set { power = value; Change("Power"); }
    }

    /// <summary>
    /// Shown with Power ("30/120"), so it reports as "Power".
    /// </summary>
    public int PowerMax
    {
        get { return powerMax; }
        set { powerMax = value; Change("Power"); }
    }

    /// <summary>
    /// Contest coins; the exchange screens listen to "NMatch" to refresh their label.
    /// </summary>
    public int NMatch
    {
        get { return nMatch; }
        set
        {
            nMatch = value;
            Singleton<EventDispatch>.Instance.TriggerEvent("NMatch");
        }
    }

    //抽奖充能 2060001心碎 2060002魔力 2060012宝箱
    public int LoveAmple
    {
        get { return loveAmple; }
        set { loveAmple = value; UpdataAmple(value, 2060001); }
    }

    public int MasonryAmple
    {
        get { return masonryAmple; }
        set { masonryAmple = value; UpdataAmple(value, 2060002); }
    }

    public int MusicAmple
    {
        get { return musicAmple; }
        set { musicAmple = value; UpdataAmple(value, 2060012); }
    }

    /// <summary>
    /// Prize lists of the lottery, read on first use.
    /// </summary>
    public Lottery.LotterGift LotteryGift
    {
        get
        {
            if (lotteryGift == null)
            {
                lotteryGift = new Lottery.LotterGift();
            }
            return lotteryGift;
        }
    }

    /// <summary>
    /// Sets the held count of a cloth on its model (IconModle.Num and ClothModle.Num read it); a
    /// cloth newly held (made or bought) joins ClothPlayerList and IconModleMgr's lists as
    /// get_player_data's clothes do (one IconModleMgr.SetClothIconNum has just added is left to it);
    /// one no longer held (a recoloured one) leaves them. isEnchant marks the cloth
    /// enchanted; with isServer (the whole list from get_player_data)
    /// the flag is taken as given, so an unenchanted cloth is cleared too. isNew has no effect
    /// here: no caller shows what it changes.
    /// </summary>
    public void listClothesUpdata(int id, int num, bool isNew, bool isEnchant = false, bool isServer = false)
    {
        IconModle icon = IconRead.Intante.FindIconId(id);
        if (icon == null)
        {
            return;
        }
        icon.Num = num;
        if (num <= 0)
        {
            ClothPlayerList.Remove(id);
            IconModleMgr.Intante.RemoveIcon(id);
        }
        else if (!ClothPlayerList.Contains(id) && IconModleMgr.Intante.FindIconId(id) == null)
        {
            ClothPlayerList.Add(id);
            IconModleMgr.Intante.ReaderData();
        }
        if (isServer || isEnchant)
        {
            icon.IsEnchant = isEnchant;
        }
    }

    #region 任务
    /// <summary>
    /// False when the task is already held.
    /// </summary>
    public bool AddTaskList(string taskId)
    {
        if (TaskList.Contains(taskId))
        {
            return false;
        }
        TaskList.Add(taskId);
        return true;
    }

    public void RemoveTaskList(string taskId)
    {
        TaskList.Remove(taskId);
    }

    public bool InTaskList(string taskId)
    {
        return TaskList.Contains(taskId);
    }
    #endregion

    #region 素材
    public void AddMateria(int id)
    {
        Materia materia = MateriaStream.Instance.GetMateria(id);
        if (materia != null && !mMateriaList.Contains(materia))
        {
            mMateriaList.Add(materia);
        }
    }

    /// <summary>
    /// The materials the player still holds.
    /// </summary>
    public List<Materia> GetPlayerMateria()
    {
        return mMateriaList.FindAll(m => m.HoldNum > 0);
    }

    /// <summary>
    /// True when at least num of the material is held.
    /// </summary>
    public bool IsMateriaNum(int id, int num)
    {
        Materia materia = MateriaStream.Instance.GetMateria(id);
        return materia != null && materia.HoldNum >= num;
    }
    #endregion

    /// <summary>
    /// Ids of the outfit worn outside a party, as change_dress sends them.
    /// </summary>
    public List<int> ClothFreeChangeIDGet()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < ClothFreeChangeList.Count; i++)
        {
            ids.Add(ClothFreeChangeList[i].CCDid);
        }
        return ids;
    }

    #region 体力
    /// <summary>
    /// 游戏初始化体力变量: power cost of a party per star level 1-5 (Variable.csv
    /// "party_power1".."party_power5"); level 0 costs 0.
    /// </summary>
    public static void SetPower()
    {
        for (int i = 1; i < arrPower.Length; i++)
        {
            arrPower[i] = Game.Tool.FontTool.tryParse(ZhLanguage.GetVariable("party_power" + i));
        }
    }

    public int ArrPower(int level)
    {
        return arrPower[level];
    }
    #endregion

    /// <summary>
    /// The player's contest entry.
    /// </summary>
    public class UserMatch
    {
        public List<ClothModle> ClothMatchList = new List<ClothModle>();

        /// <summary>
        /// A name entered for the contest outfit goes to the "userMatchName" listener, which saves it.
        /// </summary>
        public string Name
        {
            set { Singleton<EventDispatch>.Instance.TriggerEvent<string>("userMatchName", value); }
        }

        /// <summary>
        /// Ids the cloth table does not hold are skipped.
        /// </summary>
        public void SetClothMatchList(List<int> ids)
        {
            ClothMatchList = new List<ClothModle>();
            for (int i = 0; i < ids.Count; i++)
            {
                ClothModle cloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(ids[i]);
                if (cloth != null)
                {
                    ClothMatchList.Add(cloth);
                }
            }
        }
    }
}
