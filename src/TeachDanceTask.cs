/*
 * Drives two new-player guides on a dance screen, plus a prompt effect for players at level 15 or
 * below. Start attaches that effect under xianguang and, for one dance id, shows a one-time image
 * whose completion is posted to the server. Update hides the effect while any of five named panels
 * is open and, for another dance id, polls CheckStepChapter2 every frame. That chapter is a small
 * state machine kept in the situation string. Each step spawns an overlay in teachobj, lifts one
 * button above it, and wires that button's click to remove the lift and then advance or close the
 * guide.
 */
using UnityEngine;
using Game.Logic;
using Game.Tool;
using UnityEngine.UI;
public class TeachDanceTask : MonoBehaviour
{

    private GameObject teachobj;
    public GameObject eft2;
    public GameObject xianguang;
    public GameObject xianliao;
    public GameObject tasksakan;
    public GameObject rival;
    private string situation = string.Empty;
    private string path = "UI/Teach/Yindaodianji/"; 

    // Use this for initialization
    void Start()
    {
        if (UserPlayer.Instance.Level <= 15)
        {
            GameObject teachEft = Resources.Load("Effect/Eft_Par/UI/Eft_UI_Prompt_01") as GameObject;
            eft2 = GameObject.Instantiate(teachEft, xianguang.transform);
            eft2.transform.localPosition = new Vector3(20, 0, 0);
        }
        if (DanceLogic.Instance.CurrDance.Id == "3000130")
        {
            CheckStepChapter5();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (UserPlayer.Instance.Level <= 15)
        {
            if (eft2 != null)
            {
                // GameObject.Find returns null when no active object has that name, and a Unity
                // object converts to false when null. So the effect is hidden while any one of
                // these panels is open and shown again once all of them are closed.
                if (GameObject.Find("Dance_Party_Main/TargetUIForm(Clone)") || GameObject.Find("ForeCanvas/Task_Plane(Clone)") || GameObject.Find("Dance_Party_Main/Shop_Refresh_Prompt(Clone)")
                    || GameObject.Find("Npc_FavorNew(Clone)") || GameObject.Find("Npc_Favor(Clone)"))
                {
                    eft2.SetActive(false);
                }
                else
                {
                    eft2.SetActive(true);
                }
            }
        }
        if (DanceLogic.Instance.CurrDance != null)
        {
            if (DanceLogic.Instance.CurrDance.Id == "3000007")
            {
                CheckStepChapter2();
            }

        }
    }

    /// <summary>
    /// Expects teachobj to have the prompt text at child 1/0/0 and the hand at child 0 with a
    /// HandAlpha; handpos is a world position while porpos is local to the overlay.
    /// </summary>
    void SetPosition(Vector3 handpos, Vector3 porpos, string text)
    {
        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
        teachobj.transform.GetChild(1).localPosition = porpos;
        teachobj.transform.GetChild(0).position = handpos;
        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
    }

    #region 5关引导
    private void CheckStepChapter5()
    {
        // Shows the image only while the stored step11 flag is zero, then posts 1 for that flag.
        if (SaveTeachInfo.TeachInfoDic["step11"] == 0)
        {
            if (teachobj == null)
            {
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);
            }
            teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_12");
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step11", 1);
        }
    }
    #endregion

    #region 2引导

    private void CheckStepChapter2()
    {
        // Update calls this every frame, so each branch changes situation first and fires once.
        // Example: with situation empty, Player_Main_Windows open and no TargetUIForm, the first
        // branch runs. On the next frame situation is "finishloadingxianguang", so only the second
        // branch can match, and it waits for Npc_Main_Windows.
        if ((situation == string.Empty) && (GameObject.Find("Player_Main_Windows") != null) && (GameObject.Find("TargetUIForm(Clone)") == null))
        {
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);
            situation = "finishloadingxianguang";
            SetOrder(xianguang);
            SetPosition(xianguang.transform.position, new Vector3(0, 0, 0), Language.Instance.Get("21109"));
            // Listeners run in the order they were added, so the lift is removed before DestroyTea
            // removes the overlay.
            xianguang.GetComponent<Button>().onClick.AddListener(() =>
            {
                DestroyComponent(xianguang);
            });
            xianguang.GetComponent<Button>().onClick.AddListener(DestroyTea);
        }
        if ((situation == "finishloadingxianguang") && (GameObject.Find("Npc_Main_Windows") != null))
        {
            situation = "finishloadingxianliao";
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);
            SetOrder(xianliao);
            SetPosition(xianliao.transform.position, new Vector3(0, 400, 0), Language.Instance.Get("21110"));
            xianliao.GetComponent<Button>().onClick.AddListener(() =>
            {
                DestroyComponent(xianliao);
            });
            // FirstClickXianliao sets situation to "finishxianliao", the only state in which the
            // third branch below can match.
            xianliao.GetComponent<Button>().onClick.AddListener(FirstClickXianliao);
        }
        if ((situation == "finishxianliao") && (GameObject.Find("Npc_Main_Windows") != null) && tasksakan.activeInHierarchy)
        {
            situation = "finishtask";
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);
            SetOrder(tasksakan);
            SetPosition(tasksakan.transform.position, new Vector3(0, 450, 0), Language.Instance.Get("21111"));
            tasksakan.GetComponent<Button>().onClick.AddListener(() =>
            {
                DestroyComponent(tasksakan);
            });
            tasksakan.GetComponent<Button>().onClick.AddListener(DestroyTea);
        }
    }

    private void DestroyTea()
    {
        Destroy(teachobj.gameObject);
    }

    private void FirstClickXianguang()
    {
        situation = "finishxianguang";
        Destroy(teachobj.gameObject);
    }

    private void FirstClickXianliao()
    {
        situation = "finishxianliao";
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero, 0);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_5");
    }
    #endregion

    /// <summary>
    /// Gives obj its own Canvas with overrideSorting at order 1501, so it draws by that order
    /// instead of its parent's. The added GraphicRaycaster lets the nested Canvas keep receiving
    /// clicks; DestroyComponent undoes both.
    /// </summary>
    private void SetOrder(GameObject obj)
    {
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder = 1501;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }

    private void DestroyComponent(GameObject obj)
    {
        // The raycaster goes first because GraphicRaycaster requires a Canvas on the same object.
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }
}
