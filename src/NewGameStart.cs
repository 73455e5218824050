/*
 * Runs the loading screen before play. Awake resets the teach info, creates the CSV readers and
 * starts loading GameMain. On the first run in the process, a coroutine reloads the configuration
 * and managers step by step, and then a repeating timer fills a simulated progress bar. StartGame
 * is called both by that timer and through SaveTeachInfo.teachInfoAction, and only the second of
 * those calls goes on to choose the next scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Diagnostics;
using Game.Sockets;
using System.Collections.Generic;
using Game.ModleMate;

/// <summary>
/// 跳场景，加载读取资源，
/// </summary>
public class NewGameStart : MonoBehaviour
{
    /// <summary>
    /// This 0.05-second wait sits between config steps, so their work is spread across frames.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.05f);

    static string mContent="";
    /// <summary>
    /// The field is static, so it survives a reload of this scene. Only the first NewGameStart in
    /// the process runs ReadResetConfig.
    /// </summary>
    static bool isFirst = false;
    static Button mEnterBtn = null;

    GameStartLogic PSstart;
    Game.Sockets.HttpPlayInfo mPlayInfo;
    Scrollbar mPromptTex;
    float speed = 0;
    /// <summary>
    /// This is the StartGame handshake. A value of 0 means no call yet, 1 means a call came before
    /// the bar filled, and 2 means the bar filled before any other call.
    /// </summary>
    private int isTeachCall;
    #region 测试名字
    /// <summary>
    /// 测试名字
    /// </summary>
    /// <param name="cont"></param>
    public static void PromptStart(string cont)
    {
        DateTime tiem = DateTime.Now;

        // The hour, minute and second are not zero-padded, so 09:05:03 with "x" appends "9:5:3 x".
        // No separator is added between entries.
        mContent = mContent + tiem.Hour + ":" + tiem.Minute + ":" + tiem.Second + " " + cont;
    }
    #endregion


    public void PromptSpeeds(int speed)
    {
        mPromptTex.size = speed * 0.01f;

    }
    private void Awake()
    {
        UnityEngine.Debug.Log("<color=#0fff00>New Game Start</color>");
        isTeachCall = 0;
        // Once cleared, a step1 or step2 entry that is not filled again before StartGame reads it
        // makes the lookup throw, and StartGame then falls back to GameMain.
        SaveTeachInfo.TeachInfoDic.Clear();
        // This registration lets SaveTeachInfo call StartGame, and that call is one half of the
        // handshake.
        SaveTeachInfo.teachInfoAction = StartGame;
        Game.Sockets.HttpLoop.Instance.SetCamera(1);
        new ReadQuestCsv();
        new ReadNameCsv();
        new ReadInvitationTaskCsv();
        mEnterBtn = this.GetComponent<Button>();
        mPromptTex = this.transform.GetChild(2).GetChild(1).GetComponent<Scrollbar>();

        CallAwake();
        PromptStart(Language.Instance.Get("21267"));
    }

    private void CallAwake()
    {
        PSstart = GameStartLogic.StartParty();
        PSstart.LoadScence("GameMain");
        

        IconModleMgr.Clear();

        new HttpTeachInfoGet(UserPlayer.Instance.uid);
        mContent = string.Empty;
        if (!isFirst)
        {
            isFirst = true;//如果这次初始化失败了，那么下次初始化从这里开始
            StartCoroutine(ReadResetConfig());
        }
        else
        {
            mPlayInfo = new HttpPlayInfo();
            // Later runs skip the config reload and start the progress timer at once.
            InvokeRepeating("JiaLoadResouce", 0.01f, 0.05f);
        }

    }

    IEnumerator ReadResetConfig()
    {
        yield return wait;
        #region 刷新多语言
        yield return wait;
        Language.LanguageInit();
        #endregion
        #region 刷新衣服替换方式

        yield return wait;
        Singleton<ClothModleMgr>.GetInstance();
        #endregion

        yield return wait;
        Singleton<EffectFile>.Instance.Init();

        yield return wait;
        Singleton<Game.Logic.DanceLogic>.GetInstance();

        #region 添加默认服饰

        yield return wait;
        List<int> mList = new List<int>();
        mList.Add(ClothModle.ID_1);
        mList.Add(ClothModle.ID_2);
        mList.Add(ClothModle.ID_3);
        mList.Add(ClothModle.ID_4);


        yield return wait;
        ClothModleMgr.Instance.AddReset(mList);

        #endregion
        #region 数据库表重载
        yield return wait;
        PartModleData.Init();

        yield return wait;
        Singleton<NpcModleMgr>.GetInstance();

        yield return wait;
        Singleton<ClothColorMgr<ColorMgr>>.Instance.ReadClothColor();
        yield return wait;
        Singleton<ClothColorMgr<PartMgr>>.Instance.ReadPartColor();

        #endregion
        #region 创建礼包起始
        yield return wait;
        string Genpath = "/FileCSV/GenList.txt";
        GenStream.Instance.Path(ref Genpath);
        #endregion

        #region 开始运行游戏
        // mPlayInfo is set before the timer starts, so JiaLoadResouce can wait on its isHttpPlayer
        // flag.
        mPlayInfo = new HttpPlayInfo();
        //读取头像集合信息

        yield return wait;
        Singleton<PlayerHeadMgr>.GetInstance();
        #endregion

        #region 特需服创建Creat
        SpecialDanceMgr.Creat();
        Game.Award.AwardMgr.Creat();
        #endregion
        yield return wait;
        Game.Logic.Shop.ShopLogic.InitReset();
        // The timer starts only after every step above: first after 0.01 s, then every 0.05 s.
        InvokeRepeating("JiaLoadResouce", 0.01f, 0.05f);
        StopCoroutine(ReadResetConfig());
        yield break;
    }
    void JiaLoadResouce()
    {
        // Each tick adds between 0 and 0.05, about 0.025 on average. The bar therefore passes 1
        // after roughly 40 ticks, which is about 2 seconds.
        float mSpeed = UnityEngine.Random.Range(0, 0.05f);
        speed = speed + mSpeed;

        if (speed > 1)
        {
            PromptSpeeds(100);

            // Once the bar is full it stays at 100. While an mPlayInfo exists with isHttpPlayer
            // still false, this check repeats on every tick.
            if (mPlayInfo == null || mPlayInfo.isHttpPlayer)
            {
                // The timer is cancelled before StartGame, so it never makes a second call.
                CancelInvoke("JiaLoadResouce");
                StartGame();
            }
        }
        else
        {
            PromptSpeeds((int)(speed * 100));
        }
    }
    /// <summary>
    /// Times a million GameObject.Find lookups against a million GetChild lookups and logs each
    /// total in seconds.
    /// </summary>
    IEnumerator TestTime()
    {
        yield return HttpLoop.waitFDS;
        Transform tran = this.transform.parent;
        const string GameFindName = "ForeCanvas/StartGame";
        int length = 1000000;
        Stopwatch stopwatch = new Stopwatch();

        stopwatch.Start();
        Image img;
        for (int i = 0; i < length; i++)
        {
            img = GameObject.Find(GameFindName).GetComponent<Image>();
        }

        stopwatch.Stop();
        UnityEngine.Debug.Log(stopwatch.Elapsed.TotalSeconds);
        stopwatch.Reset();

        stopwatch.Start();
        for (int i = 0; i < length; i++)
        {
            img = tran.GetChild(0).GetComponent<Image>();
        }

        stopwatch.Stop();
        UnityEngine.Debug.Log(stopwatch.Elapsed.TotalSeconds);
    }
    /// <summary>
    /// 跳转到指定场景
    /// </summary>
   public void StartGame()
    {
        #region 正常开始
        try
        {
            UnityEngine.Debug.Log("当前进入：speed:"+speed+"isTeachCall:"+isTeachCall);
            if (speed<1)
            {
                // When the first call arrives before the bar is full, StartGame marks 1 and
                // returns. The timer's later call then passes both checks.
                isTeachCall = 1;
                return;
            }
            else if(speed>=1 && isTeachCall==0)
            {
                // When the bar is full and there was no earlier call, StartGame marks 2 and
                // returns. The other caller's call then proceeds.
                isTeachCall = 2;
                return;
            }
            ClothModle.InitDiCNewGet();

            // When this flag is set, CountionPrompt is shown instead. Its buy2 button clears the
            // flag and calls StartGame again, which passes the handshake because isTeachCall is
            // already nonzero.
            if (CountionDance.IsCountion)
            {
                CountionPrompt();
                return;
            }

            // step1 = 1 with step2 >= 1 goes to GameMain. step1 = 0 with step2 = 1 goes to
            // GameNewName as "NotConcertChange", and any other pair goes there as "NewPeople".
            if (SaveTeachInfo.TeachInfoDic["step1"] == 1 && SaveTeachInfo.TeachInfoDic["step2"] >= 1)
            {
                GameStartLogic.Instance.LoadScence("GameMain");
                GameStartLogic.Instance.loadOverDo();
            }
            else if (SaveTeachInfo.TeachInfoDic["step1"] == 0 && SaveTeachInfo.TeachInfoDic["step2"] == 1)
            {
                SituationSave.situation = "NotConcertChange";
                GameStartLogic.Instance.LoadScence("GameNewName");
                GameStartLogic.Instance.loadOverDo();
            }
            else
            {
                SituationSave.situation = "NewPeople";
                GameStartLogic.Instance.LoadScence("GameNewName");
                GameStartLogic.Instance.loadOverDo();
            }
        }
        #endregion
        #region 最低层最小化开始
        catch
        {
            // Any exception above, including a missing step1 or step2 key, ends in GameMain.
            GameStartLogic.Instance.LoadScence("GameMain");
            GameStartLogic.Instance.loadOverDo();
        }
        #endregion
    }

    void CountionPrompt()
    {

        GameObject buyGB = UIViewWindows.ShowWindows("Prefab/Shop/Shop_Refresh_Prompt", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel1, this.transform.parent, true, false);

        Transform tran = buyGB.transform;
        tran.GetChild(0).GetChild(1).gameObject.SetActive(false);
        tran.GetChild(1).GetChild(0).gameObject.SetActive(false);
        tran.GetChild(1).GetChild(2).gameObject.SetActive(false);

        Text conText = tran.GetChild(0).GetChild(2).GetComponent<Text>();
        conText.text = Language.Instance.Get("21268");
        // The language text holds a literal backslash-n, which is replaced here with a real line
        // break.
        conText.text = conText.text.Replace("\\n", "\n");
        conText.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 190);

        Image conImage = tran.GetChild(1).GetChild(1).GetComponent<Image>();
        conImage.sprite =Game.Tool.HttpInitCreat.LoadSprite("UI/null");
        conImage.SetNativeSize();
        conImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-293, 30, 0);

        Button buy1 = tran.GetChild(1).GetChild(3).GetComponent<Button>();
        Button buy2 = tran.GetChild(1).GetChild(4).GetComponent<Button>();
        buy1.onClick.AddListener(()=> {
            // Both buttons lose their listeners before Destroy, which takes effect only at the end
            // of the frame, so a second click in that gap does nothing.
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            Destroy(buyGB);
            Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Party/CountionBody", null, new Vector3(0,1,90), 1);
        });

        buy2.onClick.AddListener(() => {
            //放弃
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            Destroy(buyGB);
            SerializeMode serializeMode = new SerializeMode();
            serializeMode.Set();
            // After the abandon_chapter request is sent, the local flag is cleared so that the
            // repeated StartGame does not reopen this prompt.
            new HttpPublishClient(JsonUtility.ToJson(serializeMode), "abandon_chapter", null, 1);
            CountionDance.ResetIsCountion();
            StartGame();
        });
    }
}
