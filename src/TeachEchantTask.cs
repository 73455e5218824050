/*
 * Runs a click-by-click guide on a creation screen, choosing one of three routes in CheckStep from
 * the step4 flag, the creation type and two task entries. Every route shares one overlay in
 * teachobj: child 0 is the hand, child 1 the prompt and child 2 a clickable catcher placed over
 * the hand. Each handler removes the lift from the button just used, lifts the next one with
 * SetOrder, moves the hand with SetPosition and adds the next handler. As a result, the steps only
 * advance in click order. Only the route ending in Teades2 posts step4 as done.
 */
using UnityEngine;
using Game.Logic;
using Game.Tool;
using UnityEngine.UI;
using System;
public class TeachEchantTask : MonoBehaviour
{
    GameObject teachobj;

    public Button DMenum;
    public Button LBKenum;
    public Button ZWEenum;

    public Button DMpart;
    public Button LBKpart;
    public Button ZWEpart;
    public Button showDown;
    public Button changeColor;
    public Button changeSituation;
    public Button Done;
    // Use this for initialization
    void Start()
    {
        CheckStep();
    }


    void CheckStep()
    {
        if (SaveTeachInfo.TeachInfoDic["step4"] == 0 && (CreatLogic.Instance.CreatType == eCreatType.CreatEft))
        {
            selectzewenum();
        }
        else
        {
            // Every key is checked, and each select method destroys any earlier overlay first, so
            // when several entries match, only the overlay of the last match stays on screen.
            foreach (string key in TaskListSave.tasklistDic.Keys)
            {
                if (key == "2020398" && (TaskListSave.tasklistDic[key] == 0) && (CreatLogic.Instance.CreatType == eCreatType.CreatColor))
                {
                    selectdmenum();
                }
                else if (SaveTeachInfo.TeachInfoDic["step4"] == 0 && (CreatLogic.Instance.CreatType == eCreatType.CreatEft))
                {
                    Debug.Log("aaaaaaaaa");
                    selectzewenum();
                }
                else if (key == "2020399" && (TaskListSave.tasklistDic[key] == 0))
                {
                    selectlbkenum();
                }

            }
        }
    }



    #region 纸娃娃捏脸
    /// <summary>
    /// Effect route: a click on LBKenum leads to selectzewpart, the catcher to closedesk3, showDown
    /// to selectchangesit and Done to Teades2.
    /// </summary>
    void selectzewenum()
    {
       
        if (teachobj != null)
        {
            GameObject.Destroy(teachobj.gameObject);
        }
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBackNew", GameObject.Find("Canvas").transform, Vector3.zero, 0);
        // The catcher stays hidden until the part list opens, so the first click has to land on
        // the lifted enum button itself.
        teachobj.transform.GetChild(2).gameObject.SetActive(false);

        SetOrder(LBKenum.gameObject);
        SetPosition(new Vector3(-327, -213, 0f), new Vector3(0, 272, 0), Language.Instance.Get("21112"));
        LBKenum.onClick.AddListener(selectzewpart);
    }
    /// <summary>
    /// Route for task "2020399": LBKenum, then the catcher through closedesk2, showDown through
    /// selectdone2 and Done through Teades.
    /// </summary>
    void selectlbkenum()
    {
        if (teachobj != null)
        {
            GameObject.Destroy(teachobj.gameObject);
        }
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBackNew", GameObject.Find("Canvas").transform, Vector3.zero, 0);
        teachobj.transform.GetChild(2).gameObject.SetActive(false);
        SetOrder(LBKenum.gameObject);
        SetPosition(new Vector3(-327, -213, 0f), new Vector3(0, 272, 0), Language.Instance.Get("21113"));
        LBKenum.onClick.AddListener(selectlbkpart);
    }
    void selectlbkpart()
    {
        // Handlers are added to LBKenum and removed from LBKenum here, so none remains.
        LBKenum.onClick.RemoveListener(selectlbkpart);
        DestroyComponent(LBKenum.gameObject);
        // The part list's parent is activated and lifted together with the part button, so both
        // draw above the overlay.
        LBKpart.transform.parent.gameObject.SetActive(true);
        SetOrder(LBKpart.transform.parent.gameObject);
        SetOrder(LBKpart.gameObject);
        teachobj.transform.GetChild(2).gameObject.SetActive(true);
        SetPosition(new Vector3(-285, -475, 0), new Vector3(0, 0, 0), string.Empty);
        teachobj.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(closedesk2);
    }
  
    void selectlbkshowdown()
    {
        DestroyComponent(LBKpart.gameObject);
        SetOrder(showDown.gameObject);
        showDown.onClick.AddListener(selectdone);
    }



    void selectzewpart()
    {
        // Any exception here is logged in red, and the remaining steps of the block are skipped.
        try
        {
            LBKenum.onClick.RemoveListener(selectzewpart);
            DestroyComponent(LBKenum.gameObject);
            LBKpart.transform.parent.gameObject.SetActive(true);
            SetOrder(LBKpart.transform.parent.gameObject);

            SetOrder(LBKpart.gameObject);
            teachobj.transform.GetChild(2).gameObject.SetActive(true);
            SetPosition(new Vector3(-285, -475, 0), new Vector3(0, 0, 0), string.Empty);
            teachobj.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(closedesk3);
        }
        catch (Exception e)
        {
            Debug.Log("<color=#ff0000>出错:</color>" + e.Message);
        }
    }

  
    void selectchangesituation()
    {
        DestroyComponent(ZWEpart.gameObject);
        SetOrder(changeSituation.gameObject);
        changeSituation.onClick.AddListener(selectdone);
    }
    #endregion


    #region 捏脸本
    /// <summary>
    /// Route for task "2020398" on the colour creation type: DMenum, the catcher through closedesk,
    /// showDown through selectchangecolor, the colour button through selectdone and Done through
    /// Teades.
    /// </summary>
    void selectdmenum()
    {
        if (teachobj != null)
        {
            GameObject.Destroy(teachobj.gameObject);
        }
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBackNew", GameObject.Find("Canvas").transform, Vector3.zero, 0);
        teachobj.transform.GetChild(2).gameObject.SetActive(false);
        SetOrder(DMenum.gameObject);
        SetPosition(new Vector3(-327, -213, 0f), new Vector3(0, 300, 0), Language.Instance.Get("21114"));

        DMenum.onClick.AddListener(selectdmpart);
    }
    void selectdmpart()
    {
        DMenum.onClick.RemoveListener(selectdmpart);
        DestroyComponent(DMenum.gameObject);
        DMpart.transform.parent.gameObject.SetActive(true);
        SetOrder(DMpart.transform.parent.gameObject);

        SetOrder(DMpart.gameObject);
        teachobj.transform.GetChild(2).gameObject.SetActive(true);
        SetPosition(new Vector3(-285, -475, 0), new Vector3(0, 0, 0), string.Empty);
        teachobj.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(closedesk);
    }
    void closedesk()
    {
        // The catcher sits over the part button, so the click it receives is forwarded to DMpart's
        // own handlers before the lift is torn down.
        DMpart.onClick.Invoke();
        teachobj.transform.GetChild(2).gameObject.SetActive(false);
        DestroyComponent(DMpart.gameObject);
        DestroyComponent(DMpart.transform.parent.gameObject);

        SetOrder(showDown.gameObject);
        SetPosition(new Vector3(385, -90, 0), new Vector3(0, 0, 0), string.Empty);
        showDown.onClick.AddListener(selectchangecolor);
    }
    void closedesk2()
    {
        // Same forwarding as closedesk, for LBKpart; the next showDown click goes to selectdone2.
        LBKpart.onClick.Invoke();
        teachobj.transform.GetChild(2).gameObject.SetActive(false);
        DestroyComponent(LBKpart.gameObject);
        DestroyComponent(LBKpart.transform.parent.gameObject);

        SetOrder(showDown.gameObject);
        SetPosition(new Vector3(385, -90, 0), new Vector3(0, 0, 0), string.Empty);
        showDown.onClick.AddListener(selectdone2);
    }
    void closedesk3()
    {
        LBKpart.onClick.Invoke();
        teachobj.transform.GetChild(2).gameObject.SetActive(false);
        DestroyComponent(LBKpart.gameObject);
        DestroyComponent(LBKpart.transform.parent.gameObject);

        SetOrder(showDown.gameObject);
        SetPosition(new Vector3(385, -90, 0), new Vector3(0, 0, 0), string.Empty);
        showDown.onClick.AddListener(selectchangesit);
    }
    void selectchangesit()
    {
        SetOrder(Done.gameObject);
        Destroy(showDown.GetComponent<GraphicRaycaster>());
        Destroy(showDown.GetComponent<Canvas>());
        SetPosition(new Vector3(0, -860, 0), new Vector3(0, 0, 0), string.Empty);
        Done.onClick.AddListener(Teades2);
    }
    void selectchangecolor()
    {
        DestroyComponent(showDown.gameObject);
        // Found by name, so the colour panel must be active under exactly this name at this step;
        // selectdone looks it up again by the same name.
        GameObject colorUI = GameObject.Find("CreatClothMake (1)");
        changeColor = colorUI.GetComponent<Button>();
        SetOrder(colorUI);
        SetOrder(colorUI.transform.GetChild(0).gameObject);
        // At 1505 the child sorts above its parent, which SetOrder set to 1501, so the child's
        // button takes the click.
        colorUI.transform.GetChild(0).gameObject.GetComponent<Canvas>().sortingOrder = 1505;
        SetPosition(new Vector3(-140, -700, 0), new Vector3(0, 0, 0), string.Empty);
        colorUI.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(selectdone);
    }
    void selectdone()
    {
        DestroyComponent(GameObject.Find("CreatClothMake (1)"));
        DestroyComponent(GameObject.Find("CreatClothMake (1)").transform.GetChild(0).gameObject);
        SetOrder(Done.gameObject);
        SetPosition(new Vector3(0, -860, 0), new Vector3(0, 0, 0), string.Empty);
        Done.onClick.AddListener(Teades);

        // This route also sends a task-list request once it reaches its final button.
        new GetTaskList(UserPlayer.Instance.uid);

    }
    void selectdone2()
    {
        SetOrder(Done.gameObject);
        SetPosition(new Vector3(0, -860, 0), new Vector3(0, 0, 0), string.Empty);
        Done.onClick.AddListener(Teades);

    }
    void Teades()
    {
        Destroy(teachobj.gameObject);
        Destroy(Done.GetComponent<GraphicRaycaster>());
        Destroy(Done.GetComponent<Canvas>());
    }
    void Teades2()
    {
        // This ending removes its own listener and posts step4 as 1; CheckStep picks the effect
        // route only while step4 reads 0.
        Done.onClick.RemoveListener(Teades2);
        Destroy(Done.GetComponent<GraphicRaycaster>());
        Destroy(Done.GetComponent<Canvas>());
        Destroy(teachobj.gameObject);

        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step4", 1);
    }
    #endregion

    /// <summary>
    /// Lifts obj above the overlay with its own Canvas at order 1501, plus a GraphicRaycaster so
    /// the nested Canvas still receives clicks.
    /// </summary>
    void SetOrder(GameObject obj)
    {
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder = 1501;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }
    /// <summary>
    /// Removes what SetOrder added, the raycaster first because it requires the Canvas.
    /// </summary>
    void DestroyComponent(GameObject obj)
    {
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }
    /// <summary>
    /// Here the hand and the catcher take positions local to the overlay. Any exception, such as a
    /// missing child or component, is caught and ignored, which also skips every assignment after
    /// the failing one.
    /// </summary>
    void SetPosition(Vector3 handpos, Vector3 porpos, string text)
    {
        try
        {
            teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
            teachobj.transform.GetChild(1).localPosition = porpos;
            teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
            teachobj.transform.GetChild(0).localPosition = handpos;
            teachobj.transform.GetChild(2).localPosition = handpos;
        }
        catch { 
        }


    }
}
