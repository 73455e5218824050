/*
 * Runs a guided tutorial on a shop screen with four buttons. Start reads the accepted task id, the
 * task list and the saved teach-step flags. From these it decides which buttons stay visible,
 * whether scrolling is locked, and which button gets a highlight overlay plus a one-shot click
 * handler. Clicking that button removes the overlay, sends its step flag as 1 and opens a dialog
 * tree through PlayDia. When the dialog raises its event, the matching Finish method calls into
 * PartyMainShop and may place a new overlay or load another scene. teachobj carries the current
 * overlay between these calls. SendFirstMeet posts a uid and npc id as JSON to "set_first_meet".
 */
using Game.Tool;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstOpenShop : MonoBehaviour
{
    /// <summary>
    /// Filled by GetComponentsInChildren in hierarchy order. Indices 0 to 3 are used everywhere, so
    /// the shop needs at least four buttons in that order.
    /// </summary>
    private Button[] bShop;
    private GameObject teachobj;
    /// <summary>
    /// Taken from the singleton when the component is created. If it is null, PlayDia builds a
    /// dialog prefab and stores its component here.
    /// </summary>
    private TaskDialog.PartyTaskDialog changeDialog = TaskDialog.PartyTaskDialog.Instance;
    /// <summary>
    /// Expects teachobj to have the hand at child 0, carrying HandAlpha, and the prompt panel at
    /// child 1 with its Text three levels down. The hand goes to a world position and the panel to
    /// a local one.
    /// </summary>
    private void SetPosition(Vector3 handpos, Vector3 porpos, string text)
    {
        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
        teachobj.transform.GetChild(1).localPosition = porpos;
        teachobj.transform.GetChild(0).position = handpos;
        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
    }
    // Start is called before the first frame update
    private void Start()
    {
        bShop = gameObject.GetComponentsInChildren<Button>();
        // For this task id, button 2 is hidden. An unfinished step15 highlights button 3.
        // Otherwise the first meet with 4000057 is sent, and GameEnchant loads if step4 is still
        // 0. The return keeps the task-list loop below from running.
        if (SingetonMono<TaskDialog.TaskAccpet>.Instance.TaskidSave == "2020401")
        {
            bShop[2].gameObject.SetActive(false);
            if (SaveTeachInfo.TeachInfoDic["step15"]==0)
            {
                // The ScrollRect is three parents above button 0. Turning off vertical scrolling
                // keeps the highlighted button under the hand, which is placed at the button's
                // position only once.
                bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
                bShop[2].gameObject.SetActive(false);
                teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero);
                SetOrder(bShop[3].gameObject);
                SetPosition(bShop[3].transform.position, new Vector3(0, 300, 0), Language.Instance.Get("21091"));
                bShop[3].onClick.AddListener(TalkZWE);
            }
            else 
            {
                new SendFirstMeet(UserPlayer.Instance.uid,"4000057");
                if (SaveTeachInfo.TeachInfoDic["step4"]==0)
                {
                    GameStartLogic.Instance.LoadScence("GameEnchant");
                    CreatLogic.Instance.CreatType = eCreatType.CreatEft;
                    GameStartLogic.Instance.loadOverDo();
                }
            }
            return;
        }
        else if (SingetonMono<TaskDialog.TaskAccpet>.Instance.TaskidSave == "2020399" || SingetonMono<TaskDialog.TaskAccpet>.Instance.TaskidSave == "2020422" || SingetonMono<TaskDialog.TaskAccpet>.Instance.TaskidSave == "2020423" )
        {
            bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
            bShop[1].gameObject.SetActive(false);
            bShop[2].gameObject.SetActive(false);
            bShop[3].gameObject.SetActive(false);
            return;
        }
        else if (SingetonMono<TaskDialog.TaskAccpet>.Instance.TaskidSave == "2020400")
        {
            bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
            bShop[2].gameObject.SetActive(false);
            bShop[3].gameObject.SetActive(false);
        }
        // The branches are tested in order for each key, and every branch but the last returns, so
        // the first key that hits an earlier branch decides the layout. Example: step13 is 1 and
        // the first key is "2020398", so only button 0 shows and the first meet with 4000038 is
        // sent. With an empty task list nothing more happens.
        foreach (string dic in TaskListSave.tasklistDic.Keys)
        {
            // This check does not depend on the key, so an unfinished step13 wins over every task
            // id.
            if (SaveTeachInfo.TeachInfoDic["step13"] == 0)
            {
                bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
                bShop[1].gameObject.SetActive(false);
                bShop[2].gameObject.SetActive(false);
                bShop[3].gameObject.SetActive(false);
                teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero);
                SetOrder(bShop[0].gameObject);
                SetPosition(bShop[0].transform.position, new Vector3(0, -100, 0), Language.Instance.Get("21092"));
                bShop[0].onClick.AddListener(TalkYLL);
                return;
            }
            else if(dic=="2020398" || dic == "2020422" || dic == "2020423")
            {
                bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
                bShop[1].gameObject.SetActive(false);
                bShop[2].gameObject.SetActive(false);
                bShop[3].gameObject.SetActive(false);
                new SendFirstMeet(UserPlayer.Instance.uid, "4000038");
                return;
            }
            else if (SaveTeachInfo.TeachInfoDic["step14"] == 0)
            {
                bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
                bShop[2].gameObject.SetActive(false);
                bShop[3].gameObject.SetActive(false);
                teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero);
                SetOrder(bShop[1].gameObject);
                SetPosition(bShop[1].transform.position, new Vector3(0, -600, 0), Language.Instance.Get("21093"));
                bShop[1].onClick.AddListener(TalkLBK);
                return;
            }
            else if (dic == "2020399")
            {
                bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
                bShop[2].gameObject.SetActive(false);
                bShop[3].gameObject.SetActive(false);
                new SendFirstMeet(UserPlayer.Instance.uid, "4000050");
                return;
            }
            else if (dic == "2020400")
            {
                bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
                bShop[2].gameObject.SetActive(false);
                bShop[3].gameObject.SetActive(false);
                return;
            }
            else if (SaveTeachInfo.TeachInfoDic["step15"] == 0)
            {
                bShop[0].transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
                bShop[2].gameObject.SetActive(false);
                teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero);
                SetOrder(bShop[3].gameObject);
                SetPosition(bShop[3].transform.position, new Vector3(0, 0, 0), Language.Instance.Get("21091"));
                bShop[3].onClick.AddListener(TalkZWE);
                return;
            }
            else
            {
                new SendFirstMeet(UserPlayer.Instance.uid, "4000057");
                // The loop can reach this branch for several keys, so the listener is removed
                // before it is added to keep TalkJD from stacking.
                if (SaveTeachInfo.TeachInfoDic["step16"] == 0)
                {
                    bShop[2].onClick.RemoveListener(TalkJD);
                    bShop[2].onClick.AddListener(TalkJD);
                }
                else if(SaveTeachInfo.TeachInfoDic["step16"] == 1 && dic=="2020401" && TaskListSave.tasklistDic["2020401"] == 0)
                {
                    bShop[2].onClick.AddListener(TalkJD);
                }
            }
        }
    }
    /// <summary>
    /// Removes itself first so a second click can't replay the dialog. The overlay and the button's
    /// raised canvas are dropped, and step13 is sent as 1 right away instead of when the dialog
    /// ends. FinishYLL runs on the dialog's event.
    /// </summary>
    private void TalkYLL()
    {
        bShop[0].onClick.RemoveListener(TalkYLL);
        Destroy(teachobj);
        DestroyComponent(bShop[0].gameObject);
        PlayDia("DT868", NpcModleMgr.Instance.GetNpcModle("4000038"),FinishYLL);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step13", 1);
    }

    /// <summary>
    /// Same sequence as TalkYLL for button 1, dialog DT448, NPC 4000050 and step14.
    /// </summary>
    private void TalkLBK()
    {
        bShop[1].onClick.RemoveListener(TalkLBK);
        Destroy(teachobj);
        DestroyComponent(bShop[1].gameObject);
        PlayDia("DT448", NpcModleMgr.Instance.GetNpcModle("4000050"),FinishLBK);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step14", 1);
    }
    /// <summary>
    /// Same sequence for button 2, dialog DT447, NPC 4000049 and step16.
    /// </summary>
    private void TalkJD()
    {
        bShop[2].onClick.RemoveListener(TalkJD);
        Debug.Log("JiDang");
        Destroy(teachobj);
        DestroyComponent(bShop[2].gameObject);

        PlayDia("DT447", NpcModleMgr.Instance.GetNpcModle("4000049"),FinishJD);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step16", 1);
    }
    private void TalkZWE()
    {
        bShop[3].onClick.RemoveListener(TalkZWE);
        Destroy(teachobj);
        DestroyComponent(bShop[3].gameObject);
        // Adds an AudioSource with the clip only if the dialog object has none, so repeated calls
        // never add a second one.
        if (TaskDialog.PartyTaskDialog.Instance != null && TaskDialog.PartyTaskDialog.Instance.gameObject.GetComponent<AudioSource>() == null)
        {
            AudioSource audio = TaskDialog.PartyTaskDialog.Instance.gameObject.AddComponent<AudioSource>();
            audio.clip = Resources.Load<AudioClip>("AbundleSound/BackMusic/2090005");
        }
        PlayDia("DT454", NpcModleMgr.Instance.GetNpcModle("4000057"),FinishZWE);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step15", 1);
    }
    /// <summary>
    /// Finds the PlayDialogTree on ForeCanvas's fourth child, plays the shop talk at path, then
    /// yields for zero seconds.
    /// </summary>
    IEnumerator ShopTalk(int num, string path)
    {

        GameObject.Find("ForeCanvas").transform.GetChild(3).GetComponent<PlayDialogTree>().PlayShopTalk(path);

        yield return new WaitForSeconds(0);
    }
    /// <summary>
    /// Waits until the ShopTalk coroutine has finished.
    /// </summary>
    IEnumerator ShopBehaviour(int num, string path)
    {
        yield return StartCoroutine(ShopTalk(num, path));
    }
    /// <summary>
    /// On first use, creates the dialog prefab under BackMainManage's parentPlane and fires
    /// "Blurback". Later calls only reactivate it. Each Finish handler unsubscribes itself, so the
    /// next dialog does not also fire an earlier callback.
    /// </summary>
    private void PlayDia(string treeid,NpcModle npc,TaskDialog.PartyTaskDialog.PartyTaskDialogDelegate partyevent)
    {
        
        if (changeDialog == null)
        {
            string path = "Prefab/MainMenu/Dialogs_Task_Plane";
            GameObject dialogs = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, BackMainManage.Instance.parentPlane, Vector3.zero);
            Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("Blurback", true, false);
            changeDialog = dialogs.GetComponent<TaskDialog.PartyTaskDialog>();
        }
        else
        {
            changeDialog.gameObject.SetActive(true);
        }

        changeDialog.PartyTaskDialogEvent += partyevent;
        changeDialog.Windows_Action(treeid, npc, false, false, false);
        
    }
    /// <summary>
    /// Calls YLL on the shop, then places a fresh overlay with no text on Option3 and raises
    /// Option3 above it. It hands the overlay to TeachMainTask so that component holds the
    /// reference.
    /// </summary>
    private void FinishYLL()
    {
        Debug.Log("finishyll");
        GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().YLL();
        changeDialog.PartyTaskDialogEvent -= FinishYLL;
        teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero);
        SetPosition(GameObject.Find("Option3").transform.position, new Vector3(0, 0, 0), string.Empty);
        SetOrder(GameObject.Find("Option3").gameObject);
        GameObject.Find("NewPlayerTeachObject").GetComponent<TeachMainTask>().teachobj = teachobj;
    }
    private void FinishLBK()
    {
        GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().LBK();
        Debug.Log("finishlbk");
        changeDialog.PartyTaskDialogEvent -= FinishLBK;
        teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero);
        SetPosition(GameObject.Find("Option3").transform.position, new Vector3(0, 0, 0), string.Empty);
        SetOrder(GameObject.Find("Option3").gameObject);
        GameObject.Find("NewPlayerTeachObject").GetComponent<TeachMainTask>().teachobj = teachobj;
    }
    /// <summary>
    /// Runs whatever listeners remain on button 2; TalkJD already removed itself on click, so it
    /// does not run again. The shop button at child path 4/3/2 then gets LoadTeach.
    /// </summary>
    private void FinishJD()
    {
        bShop[2].onClick.Invoke();
        Debug.Log("finishjd");
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step16", 1);
        changeDialog.PartyTaskDialogEvent -= FinishJD;
        GameObject.Find("Shop(Clone)").transform.GetChild(4).GetChild(3).GetChild(2).GetComponent<Button>().onClick.AddListener(LoadTeach);
    }
    /// <summary>
    /// Removes itself so the image overlay is created only once.
    /// </summary>
    private void LoadTeach()
    {
        GameObject.Find("Shop(Clone)").transform.GetChild(4).GetChild(3).GetChild(2).GetComponent<Button>().onClick.RemoveListener(LoadTeach);
        teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform, Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_14");
    }
    /// <summary>
    /// Sends step15 again, switches the background music and loads the GameEnchant scene through
    /// the same three calls Start uses.
    /// </summary>
    private void FinishZWE()
    {
        Debug.Log("finishzwe");
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step15", 1);
        changeDialog.PartyTaskDialogEvent -= FinishZWE;

        BackMusic music = (BackMusic)SoundMusic.Get(eSoundMusic.BackMusic);
        music.Play("Sans Toi (a)_03-34");
        GameStartLogic.Instance.LoadScence("GameEnchant");
        CreatLogic.Instance.CreatType = eCreatType.CreatEft;
        GameStartLogic.Instance.loadOverDo();
        GameObject.Find("NewPlayerTeachObject").GetComponent<TeachMainTask>().teachobj = teachobj;
    }
    /// <summary>
    /// Maps an npc id to the shop method of the same pair. An id that matches none of the four does
    /// nothing.
    /// </summary>
    private void PlayFavorNext(string id)
    {
        if (id == "4000038")
        {
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().YLL();

        }
        else if (id == "4000050")
        {
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().LBK();

        }
        else if (id == "4000049")
        {
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().JD();

        }
        else if (id == "4000057")
        {
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().ZWE();

        }
    }
    /// <summary>
    /// A nested Canvas with overrideSorting at order 1501, plus its own GraphicRaycaster, lets the
    /// button draw and take clicks above the overlay. DestroyComponent undoes this.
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
        // The GraphicRaycaster is destroyed before the Canvas because Unity won't remove a Canvas
        // while a component that requires it is still attached.
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }
}
public class FirstMeetClass
{
    public string uid;
    public string npc_id;
}
/// <summary>
/// Building an instance sends the request; the object is not kept afterwards.
/// </summary>
public class SendFirstMeet
{
    public SendFirstMeet(string uid,string npc_id)
    {
        FirstMeetClass first = new FirstMeetClass()
        {
            uid = uid,
            npc_id = npc_id
        };
        new Game.Sockets.HttpPublishClient(JsonUtility.ToJson(first), "set_first_meet",  SendFirstMeetSmg, 1);
    }
    /// <summary>
    /// The reply is ignored whether or not error is set.
    /// </summary>
    private void SendFirstMeetSmg(string smg, int error)
    {
        if (error != 0)
            return;
    }
}
