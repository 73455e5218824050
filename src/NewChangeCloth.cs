/*
 * Runs guided tutorials on the clothing-change screen. When the situation is "FirstChangeCloth",
 * Start spawns a teach overlay and raises the dress button above it. Each OnClickLightBtn handler
 * then moves the hand and prompt with SetPosition, raises the next target with SetOrder and wires
 * the next handler, so the six steps run strictly in order. The overlay's children are used by
 * index: child 0 is the hand, child 1 is the prompt panel holding the text, and child 2 is a
 * clickable button. Two dance ids start separate one-off hints.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Manage;
using Game.Logic;

public class NewChangeCloth : MonoBehaviour
{
    public Button dress;
    public Button iconDress;
    public Button shoes;
    public Button iconShoes;
    public GameObject back;
    public MenuManage menumag;
    private Button[] btngroup;
    public Button saveExit;
    public Button exit;
    public Transform menuCloth;

    //晋级进入
    public Button Enter;
    public Button unusualEnter;
    public GameObject ui_Root;
    public Button tielerate;
    public Button sockets;
    public Button hair;

    /// <summary>
    /// Overlay instance that SetPosition and every tutorial step use; Start assigns it, and a dance
    /// hint assigns it again after the first-change branch.
    /// </summary>
    GameObject teachobj;
    private string imagePath = "UI/NewTeach/";
    private int num = 1;
    GameObject rivalTeachpfb;

    void Awake()
    {
        // Runs before Start, so the friend uid is already cleared when this screen sets up.
        SaveFriendsInformation.frienduid = 0;
    }

    //设置引导
    private void SetPosition(Vector3 handpos,Vector3 porpos,string text)
    {
        // Assumes the prompt text sits at child 1 → 0 → 0 of the overlay; the button at child 2
        // follows the hand so the hand marks the spot to tap.
        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
        teachobj.transform.GetChild(1).localPosition = porpos;
        teachobj.transform.GetChild(0).localPosition = handpos;
        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
        teachobj.transform.GetChild(2).localPosition = handpos;
    }

    void Start () 
    {
        if (SituationSave.situation == "FirstChangeCloth")
        {
            saveExit.onClick.AddListener(BackToSceneNew);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBackNew", GameObject.Find("ForeCanvas").transform.GetChild(1).transform, Vector3.zero);
            // Alpha 0.001 makes the overlay background practically invisible while the Image stays
            // on it.
            teachobj.GetComponent<Image>().color = new Color(0, 0, 0, 0.001f);
            teachobj.transform.GetChild(0).position = dress.transform.position;
            // The dress button gets its own canvas at order 1501, so it draws and takes clicks
            // above the overlay.
            SetOrder(dress.gameObject);
            SetPosition(new Vector3(375, 525, 0),new Vector3(0,-300,0), Singleton<Language>.Instance.Get("21094"));
            teachobj.transform.GetChild(0).GetChild(0).localPosition = new Vector3(0,0,62733);
            // The first step is completed by tapping dress itself, so the overlay's child 2 button
            // stays hidden.
            teachobj.transform.GetChild(2).gameObject.SetActive(false);
            dress.onClick.AddListener(OnClickLightBtn1);
        }
        else
        {
            if (UserPlayer.Instance.Level <= 15)
            {
                GameObject lab = Resources.Load("Effect/Eft_Par/UI/Eft_UI_Prompt_02") as GameObject;
                GameObject obj = GameObject.Instantiate(lab, GameObject.Find("TitleRate").transform);
            }
            // Outside the first-change tutorial, iconDress loses its own canvas. The raycaster is
            // destroyed before the Canvas because it depends on it.
            Destroy(iconDress.GetComponent<GraphicRaycaster>());
            Destroy(iconDress.GetComponent<Canvas>());
        }

        // These dance checks run regardless of the first-change branch above.
        if (Singleton<DanceLogic>.Instance.CurrDance != null)
        {
            if (Singleton<DanceLogic>.Instance.CurrDance.Id == "3000132")//王者争霸
            {
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBackNew", GameObject.Find("ForeCanvas").transform.GetChild(1).transform, Vector3.zero);
                SetPosition(new Vector3(-444,722,0),new Vector3(0,-300,0), Singleton<Language>.Instance.Get("21095"));
                teachobj.transform.GetChild(0).GetChild(0).localPosition = new Vector3(0, 0, 62733);
                teachobj.transform.GetChild(2).gameObject.SetActive(false);
                SetOrder(tielerate.gameObject);
                tielerate.onClick.AddListener(DesTitleRateTeach);
            }
            else if (Singleton<DanceLogic>.Instance.CurrDance.Id == "3000125")//对手邀约
            {
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBackNew", GameObject.Find("ForeCanvas").transform.GetChild(1).transform, Vector3.zero);
                SetPosition(new Vector3(-444,722,0),new Vector3(0,-300,0), Singleton<Language>.Instance.Get("21096"));
                // This hint hides the hand and the tap button, fades the four clothing buttons
                // through ImageAlpha, and removes itself after 3 seconds.
                teachobj.transform.GetChild(0).gameObject.SetActive(false);
                teachobj.transform.GetChild(2).gameObject.SetActive(false);
                sockets.gameObject.AddComponent<ImageAlpha>();
                hair.gameObject.AddComponent<ImageAlpha>();
                dress.gameObject.AddComponent<ImageAlpha>();
                shoes.gameObject.AddComponent<ImageAlpha>();
                Destroy(teachobj.gameObject, 3f);
            }
        }
    }

    void DesTitleRateTeach()
    {
        // Undoes the SetOrder raise on tielerate, then removes the overlay, ending the hint on the
        // first tap.
        Destroy(tielerate.GetComponent<GraphicRaycaster>());
        Destroy(tielerate.GetComponent<Canvas>());
        Destroy(teachobj.gameObject);
    }


    void LoadRivalTeach()
    {
        // Opens a dialog and blurs the game camera. The nested button at child path 0 → 0 → 3
        // continues to GoToChapter.
        rivalTeachpfb = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Party/Object_To_DanceNew"));
        rivalTeachpfb.transform.position = new Vector3(0, 0, 100);
        rivalTeachpfb.transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("UI_Root").GetComponent<PartyPlayerDont>().game_Camera.GetComponent<RapidBlurEffect>().BlurIs = true;
        (rivalTeachpfb.transform.GetChild(0).GetChild(0).GetChild(3)).GetComponent<Button>().onClick.AddListener(GoToChapter);
    }

    void GoToChapter()
    {
        GameObject.Find("UI_Root").GetComponent<PartyPlayerDont>().game_Camera.GetComponent<RapidBlurEffect>().BlurIs = false;
        // Turns the blur off and presses Enter from code, then removes the dialog.
        Enter.onClick.Invoke();
        Destroy(rivalTeachpfb);

    }

    private void OnClickLightBtn1()
    {
        // Step 1: dress no longer needs its raised canvas. The next step waits on the overlay's
        // tap button.
        DestroyComponent(dress.gameObject);

        SetPosition(new Vector3(375, 710, 0),new Vector3(0,-300,0), Singleton<Language>.Instance.Get("21097"));
        teachobj.transform.GetChild(2).gameObject.SetActive(true);
        teachobj.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.AddListener(OnClickLightBtn2);
    }

    private void OnClickLightBtn2()
    {
        // Step 2 opens the dress panel from code, then highlights back.
        iconDress.onClick.Invoke();
        teachobj.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.RemoveListener(OnClickLightBtn2);
        teachobj.transform.GetChild(2).gameObject.SetActive(false);
        SetOrder(back);
        SetPosition(new Vector3(0, 0, 0),new Vector3(0,-300,0), Singleton<Language>.Instance.Get("21098"));
        // SetOrder already gave back a Canvas. The Button added here is reused by step 6.
        back.AddComponent<Button>().onClick.AddListener(OnClickLightBtn3);
    }

    private void OnClickLightBtn3()
    {
        back.GetComponent<Button>().onClick.RemoveListener(OnClickLightBtn3);
        // Order 1490 sits just below 1501, the order of the active target.
        back.GetComponent<Canvas>().sortingOrder = 1490;
        SetOrder(shoes.gameObject);
        teachobj.transform.GetChild(0).position = shoes.transform.parent.position;
        SetPosition(new Vector3(375,-250,0),new Vector3(0,-300,0),Singleton<Language>.Instance.Get("21099"));
        // Step 3 raises shoes; step 4 runs on the shoes click.
        shoes.onClick.AddListener(OnClickLightBtn4);
    }

    private void OnClickLightBtn4()
    {
        shoes.onClick.RemoveListener(OnClickLightBtn4);
        // Shoes keeps its canvas but drops below the active level; step 5 waits on the overlay's
        // tap button.
        shoes.GetComponent<Canvas>().sortingOrder = 1490;
        SetPosition(new Vector3(375,415,0),new Vector3(0,-300,0), Singleton<Language>.Instance.Get("21100"));
        teachobj.transform.GetChild(2).gameObject.SetActive(true);
        teachobj.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.AddListener(OnClickLightBtn5);
    }

    private void OnClickLightBtn5()
    {
        teachobj.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.RemoveListener(OnClickLightBtn5);
        teachobj.transform.GetChild(2).gameObject.SetActive(false);
        // Opens the shoes panel from code and raises back to 1501 again on the Canvas from step 2.
        iconShoes.onClick.Invoke();
        back.GetComponent<Canvas>().sortingOrder = 1501;
        SetPosition(new Vector3(0,0,0),new Vector3(0,-300,0), Singleton<Language>.Instance.Get("21101"));
        back.GetComponent<Button>().onClick.AddListener(OnClickLightBtn6);
    }

    private void OnClickLightBtn6()
    {
        back.GetComponent<Canvas>().sortingOrder = 1490;
        // The last step points at saveExit. For the first-change tutorial, Start wired saveExit to
        // BackToSceneNew, and the prompt moves to y = 300.
        SetOrder(saveExit.gameObject);
        SetPosition(new Vector3(-360,-800),new Vector3(0,300,0), Singleton<Language>.Instance.Get("21102"));
    }

    //设置按钮的层级
    private void SetOrder(GameObject obj)
    {
        // Gives obj an override-sorting canvas at 1501 plus a raycaster, so it draws and takes
        // clicks above the overlay.
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder = 1501;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }
    private void SetOrder2(GameObject obj)
    {
        // Same as SetOrder, but at order 1502, one level higher.
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder = 1502;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }

    //删除组件
    private void DestroyComponent(GameObject obj)
    {
        // Reverses SetOrder, destroying the raycaster before the Canvas it depends on.
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }

    //响应保存并退出按钮
    void BackToSceneNew()
    {
        // Marks the change as finished and records tutorial "step1" with value 1 for this uid. It
        // only stores "GameNewName" in PartyScreenLoad.senceName; this method starts no load.
        SituationSave.situation = "FinishedChange";
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step1", 1);
        PartyScreenLoad.senceName = "GameNewName";
    }
}
