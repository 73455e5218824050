/*
 * Runs the main-menu new-player tutorial from the step values in SaveTeachInfo.TeachInfoDic. Start
 * requests the tutorial info and the task list. It then destroys this object when all_finish is 1,
 * or otherwise runs CheckStep. CheckStep hides menu children 2 to 10 and re-shows some of them,
 * wiring first-click listeners according to the step values and the player level. Each first-click
 * handler removes itself and calls LoadTeachImage. LoadTeachImage shows an image on ForeCanvas
 * and, for certain sprite names, sends the next step value through HttpTeachInfoSet and arms the
 * next handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMainTeach : MonoBehaviour
{
	string Path = "UI/Teach/";
    public GameObject mainMenu;
    public Button Mother,Accept,Complete;

    void Start()
    {
        // The lookups below read whatever TeachInfoDic holds at this point, and every key read in
        // this class must already exist or the dictionary indexer throws KeyNotFoundException.
        new HttpTeachInfoGet(UserPlayer.Instance.uid);
        new GetTaskList(UserPlayer.Instance.uid);
        // Each Complete click re-runs CheckStep, so the visible menu buttons are re-derived from
        // the current step values.
        Complete.onClick.AddListener(CheckStep);
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1) //是否完成教学，0代表未完成
        {
            // Destroying the object also stops Update, so the challenge button is no longer hidden
            // once the tutorial is finished.
            Destroy(gameObject);
            return;
        }
        else
        {
            CheckStep();
        }

    }
    /// <summary>
    /// 完成教学调用弹窗教学
    /// </summary>
    void CheckStep()
    {
        // Everything from child 2 to child 10 is hidden first, and the branches below re-show only
        // what the steps and level allow. For example, with step2 at 3, step5 at 0 and level 4,
        // children 2, 3, 5 and 6 reappear, while 4, 7, 8, 9 and 10 stay hidden.
        for (int i = 2; i < 11; i++)
        {
            mainMenu.transform.GetChild(i).gameObject.SetActive(false);
        }
        // A step2 value of 0 shows the first image, whose loading itself sets step2 to 1 and arms
        // Mother. A value of 1 arms Mother and a value of 2 arms Accept.
        if (SaveTeachInfo.TeachInfoDic["step2"] == 0)
        {
            LoadTeachImage("1_xinshouyindao_1");
        }
        else if (SaveTeachInfo.TeachInfoDic["step2"] == 1)
        {
            Mother.onClick.AddListener(FirstClickMother);
        }
        else if (SaveTeachInfo.TeachInfoDic["step2"] == 2)
        {
            Accept.onClick.AddListener(FirstClickAccept);
        }
        else if (SaveTeachInfo.TeachInfoDic["step2"] >= 3)
        { 
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            // The empty ZeroClickTask is registered so that the step5 branch can later swap it for
            // FirstClickTask through RemoveListener.
            mainMenu.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(ZeroClickTask);
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
        }
        // At step5 of 1, child 8 is shown along with the image whose loading moves step5 to 2.
        if (SaveTeachInfo.TeachInfoDic["step5"] == 1)
        {

            mainMenu.transform.GetChild(8).gameObject.SetActive(true);
            LoadTeachImage("1_xinshouyindao_10");
        }
        if (SaveTeachInfo.TeachInfoDic["step5"] == 2)
        {
            // Child 8 and its first-click hooks need level 2, so below that they stay hidden even
            // with step5 at 2.
            if (UserPlayer.Instance.Level >= 2)
            {
                mainMenu.transform.GetChild(8).gameObject.SetActive(true); 
                if (SaveTeachInfo.TeachInfoDic["step6"] == 0)
                {
                    mainMenu.transform.GetChild(5).GetComponent<Button>().onClick.RemoveListener(ZeroClickTask);
                    mainMenu.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(FirstClickTask);

                }
                if (SaveTeachInfo.TeachInfoDic["step7"] == 0)
                {
                    mainMenu.transform.GetChild(8).GetComponent<Button>().onClick.AddListener(FirstClickQingB);

                }
            }
         
        }

        // The level gates are checked independently, so a level-6 player also passes the level-4
        // block and can get two images in one call.
        if (UserPlayer.Instance.Level >= 6)
        {
            mainMenu.transform.GetChild(9).gameObject.SetActive(true);
            if (SaveTeachInfo.TeachInfoDic["step8"] == 0)
            {

                mainMenu.transform.GetChild(9).GetComponent<Button>().onClick.AddListener(FirstClickGift);
                LoadTeachImage("1_xinshouyindao_13");
            }
        }
        if (UserPlayer.Instance.Level >= 4)
        {
            mainMenu.transform.GetChild(2).gameObject.SetActive(true);
            mainMenu.transform.GetChild(3).gameObject.SetActive(true);
            if (SaveTeachInfo.TeachInfoDic["step11"] == 0)
            {
                LoadTeachImage("1_xinshouyindao_14");
            }
        }
    }

    void Update()
    {
        //打好指环之前不出现挑战选择界面
        if (SaveTeachInfo.TeachInfoDic["step5"]<2)
        {
            // GameObject.Find only returns active objects, so once the button is hidden this check
            // finds nothing until something reactivates it.
            if (GameObject.Find("UIDelegate_Btn") != null)
            {
                GameObject.Find("UIDelegate_Btn").SetActive(false);
            }
        }
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    void LoadTeachImage(string spritePath)
    {
        GameObject go = GameObject.Instantiate(Resources.Load("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find("ForeCanvas").transform);
        go.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        go.GetComponent<Image>().sprite = Resources.Load<Sprite>(Path + spritePath);
        // Only the listed sprite names have side effects. Each one reports the step value it
        // completes; for example, the first image sets step2 to 1 and arms Mother, just as
        // CheckStep would on its next pass.
        if (spritePath == "1_xinshouyindao_1")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid,"step2",1);
            Mother.onClick.AddListener(FirstClickMother);
        }
        if (spritePath == "1_xinshouyindao_2")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 2);
            Accept.onClick.AddListener(FirstClickAccept);
        }
        if (spritePath == "1_xinshouyindao_3")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 3);
            SituationSave.situation = "nodelegate";
        }
        if (spritePath == "1_xinshouyindao_10")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step5", 2);
            // Below level 2 these hooks are not armed here; CheckStep arms them later, once step5
            // is 2 and the level is reached.
            if (UserPlayer.Instance.Level >= 2)
            {
                mainMenu.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(FirstClickTask);
                mainMenu.transform.GetChild(8).GetComponent<Button>().onClick.AddListener(FirstClickQingB);
            }
        }
        if (spritePath == "1_xinshouyindao_11")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step6", 1);
        }
        if (spritePath == "1_xinshouyindao_12")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step7", 1);

        }
        if (spritePath == "1_xinshouyindao_13")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step8", 1);
        }
        if (spritePath == "1_xinshouyindao_16")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step9", 1);
            TeachMainTask.ChangeUIError("GameMainTask 149 step9");
        }
        if (spritePath == "1_xinshouyindao_14")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step11", 1);

        }
    }
    /// <summary>
    /// 点击了母任务
    /// </summary>
    void FirstClickMother()
    {
        // This follows a fixed child-index path inside the spawned task view, so it requires that
        // view to be open when Mother is clicked and breaks if the prefab hierarchy changes.
        GameObject.Find("TaskViewBackGround(Clone)").transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(FirstClickTaskBtn);
    }
    void FirstClickTaskBtn()
    {
        LoadTeachImage("1_xinshouyindao_2");
        Mother.onClick.RemoveListener(FirstClickMother);
    }
    void FirstClickAccept()
    {
        mainMenu.transform.GetChild(5).gameObject.SetActive(true);
        mainMenu.transform.GetChild(6).gameObject.SetActive(true);
        // The dialog plane clone must exist when Accept is clicked; otherwise Find returns null
        // and AddComponent throws.
        GameObject.Find("Dialogs_Task_Plane(Clone)").AddComponent<DiaTaskOnDestroy>();
        Accept.onClick.RemoveListener(FirstClickAccept);
    }
    void ZeroClickTask()
    {
    }
    /// <summary>
    /// 点击了任务
    /// </summary>
    void FirstClickTask()
    {
        // Each first-click handler unhooks itself before showing its image, so the image appears
        // once per arming.
        mainMenu.transform.GetChild(5).GetComponent<Button>().onClick.RemoveListener(FirstClickTask);
        LoadTeachImage("1_xinshouyindao_11");
    }
    void FirstClickQingB()
    {
        mainMenu.transform.GetChild(8).GetComponent<Button>().onClick.RemoveListener(FirstClickQingB);
        LoadTeachImage("1_xinshouyindao_12");
    }
    /// <summary>
    /// 点击了礼物
    /// </summary>
    void FirstClickGift()
    {
        mainMenu.transform.GetChild(9).GetComponent<Button>().onClick.RemoveListener(FirstClickGift);
        LoadTeachImage("1_xinshouyindao_16");
    }
    /// <summary>
    /// NPC对话帮助
    /// </summary>
    public void Diatask()
    {
        // Loading this sprite moves step2 to 3 and sets SituationSave.situation.
        LoadTeachImage("1_xinshouyindao_3");
    }
}
