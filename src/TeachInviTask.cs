/*
 * Drives a click-through beginner guide whose steps depend on the saved state of specific tasks.
 * Start runs CheckStep once unless the saved "all_finish" flag is 1. CheckStep creates the first
 * overlay, and each later step is wired as a button listener that builds the next overlay. The
 * current overlay is held in teachobj, and Update hides it while the player information panel is
 * open. SetOrder lifts the button a step points at above the overlay, and SetPosition places the
 * hand and tip on the overlay currently in teachobj.
 */
using System;
using Game.Player;
using UnityEngine;
using UnityEngine.UI;

public class TeachInviTask : MonoBehaviour
{
    /// <summary>
    /// Current guide overlay; every step replaces it, and it stays null if no step matched.
    /// </summary>
    GameObject teachobj;
    public GameObject npcobj;
    public GameObject closenpc;
    public GameObject go;
    public Button addr;

    /// <summary>
    /// Folder prefix for the guide's sprites, joined with a sprite name in CheckStep and
    /// FirstClickNpc.
    /// </summary>
    private string path = "UI/Teach/Yindaodianji/";
    // Use this for initialization
    void Start()
    {
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1)
        {
            return;
        }
        // 检查当前步骤
        CheckStep();
    }

    // Update is called once per frame
    void Update()
    {
        // The empty catch also covers teachobj being null when no guide step was created.
        try
        {
            if (GameObject.Find("Player_Infomation/FrameBackPlane(Clone)"))
            {
                teachobj.gameObject.SetActive(false);
            }
            else
            {
                teachobj.gameObject.SetActive(true);
            }
        }
        catch
        {
        }
    }
    
    // 是否点击引导点击所有步骤
    private void CheckStep()
    {
        // The address button starts hidden, so it only shows if a qualifying task key or the
        // "step5" value below enables it.
        addr.gameObject.SetActive(false);
        // The branches are independent, so several matching keys can each create an overlay;
        // teachobj then keeps the last one.
        foreach (var ta in TaskListSave.tasklistDic.Keys)
        {
            // 企业npc点击
            if (ta == "2020003")
            {
                if (TaskListSave.tasklistDic["2020003"] == (int) GameEnum.Task.Tasking)
                {
                    teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage",
                        GameObject.Find("BackUI").transform, Vector3.zero, 0);
                    teachobj.GetComponent<Image>().sprite =
                        Resources.Load<Sprite>(path + "1_shuoming_2");
                    // Child 0 of the explanation image is its confirm button, which leads to Go.
                    teachobj.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(Go);
                }
                else if (TaskListSave.tasklistDic["2020003"] == (int) GameEnum.Task.Receive)
                {
                }
            }
            // 查看npc
            if (ta == "2020005")
            {
                if (TaskListSave.tasklistDic["2020005"] == (int) GameEnum.Task.Tasking)
                {
                    teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack",
                        GameObject.Find("BackUI").transform, Vector3.zero, 0);
                    npcobj.SetActive(true);
                    SetOrder(npcobj);
                    SetPosition(npcobj.transform.position, new Vector3(0, 0, 0),Language.Instance.Get("21115"));
                    // Clicking the NPC starts the chain FirstClickNpc, then LightClose, then
                    // FinishLightClose.
                    npcobj.GetComponent<Button>().onClick.AddListener(FirstClickNpc);
                    npcobj.GetComponent<Image>().sprite =
                        Resources.Load<Sprite>("UI/UIInvitation/4_chakanNPC_2");
                }
                else if (TaskListSave.tasklistDic["2020005"] == (int) GameEnum.Task.Receive)
                {
                }
            }
            // 任务相关
            if (Convert.ToInt32(ta) >= 2020400 && ta != "2020422" && ta != "2020423")
            {
                addr.gameObject.SetActive(true);
                if (ta == "2020400" && TaskListSave.tasklistDic.ContainsKey("2020400") &&
                    TaskListSave.tasklistDic["2020400"] == (int) GameEnum.Task.Tasking)
                {
                    teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat(
                        "Prefab/NewPlayerTeach/TeachBack", GameObject.Find("BackUI").transform,
                        Vector3.zero, 0);
                    SetOrder(addr.gameObject);
                    SetPosition(addr.transform.position, new Vector3(0, -300, 0),Language.Instance.Get("21116"));
                }
            }
        }

        if (SaveTeachInfo.TeachInfoDic["step5"] == (int) GameEnum.Task.ShenPi)
        {
            addr.gameObject.SetActive(true);
        }
    }

    private void FirstClickNpc()
    {
        // The dark overlay is removed before the explanation image appears on ForeCanvas.
        Destroy(teachobj.gameObject);
        teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage",
            GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);
        teachobj.GetComponent<Image>().sprite =
            Resources.Load<Sprite>(path + "1_shuoming_8");
        teachobj.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(LightClose);
    }

    private void LightClose()
    {
        teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat(
            "Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform,
            Vector3.zero, 0);
        // The close button is looked up by name, so it must exist in the scene at this point.
        closenpc = GameObject.Find("LookForSb_No_Btn");
        SetOrder(closenpc);
        SetPosition(closenpc.transform.position, new Vector3(0, 0, 0),Language.Instance.Get("21117"));
        closenpc.GetComponent<Button>().onClick.AddListener(FinishLightClose);
    }

    private void FinishLightClose()
    {
        // The close button's raised sort order is removed so it stops drawing above later
        // overlays.
        DestroyComponent(closenpc);
        // 删掉本地的层级目录
        Destroy(teachobj);
        teachobj = teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat(
            "Prefab/NewPlayerTeach/TeachBack", GameObject.Find("BackUI").transform, Vector3.zero, 0);
        SetPosition(go.transform.position, Vector3.zero, string.Empty);
        SetOrder(go);
        // Flipping the hand on both axes makes it point from the opposite side.
        teachobj.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(-1,-1,1) ;
    }

    // 生成手对应的界面
    private void Go()
    {
        // Points the new overlay at go, with the tip panel shifted 300 units down.
        teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack",
            GameObject.Find("BackUI").transform, Vector3.zero, 0);
        SetOrder(go.gameObject);
        SetPosition(go.transform.position, new Vector3(0, -300, 0),Language.Instance.Get("21118"));
    }

    // 设置引导位置
    private void SetPosition(Vector3 handpos, Vector3 porpos, string text)
    {
        // The overlay prefab is expected to have the hand at child 0, with HandAlpha, and the tip
        // panel at child 1, with its Text at depth three.
        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
        // porpos is a local offset for the tip, while handpos is a world position, so the hand
        // lands exactly on the target.
        teachobj.transform.GetChild(1).localPosition = porpos;
        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
        teachobj.transform.GetChild(0).position = handpos;
    }

    private void GoYindao()
    {
    }

    private void SendStep()
    {
    }

    //设置层级
    private void SetOrder(GameObject obj)
    {
        // A nested Canvas with overrideSorting and order 1501 draws this object above the overlay.
        // The GraphicRaycaster is needed so the object can still be clicked through its own
        // Canvas.
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder = 1501;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }

    void DestroyComponent(GameObject obj)
    {
        // The raycaster is removed before the Canvas because it depends on that Canvas.
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }
}
