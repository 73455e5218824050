/*
 * Runs one tutorial sequence when key 2020400 in TaskListSave.tasklistDic holds 0. It spawns a
 * TeachBack overlay under ForeCanvas, lifts addrCaster above it, and points the hand and tip at
 * it. Each click moves the highlight on: addrCaster leads to GameEnter, and GameEnter leads to
 * child 4 of InvitationAddr, at which point step5 is reported for the user through
 * HttpTeachInfoSet. If a target is not in the scene yet, WaitForObject polls every frame and
 * reruns the same handler once the target appears.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TeachAddrTask : MonoBehaviour
{
    public Button addrCaster;

    /// <summary>
    ///     之前保存的TeachBack节点
    /// </summary>
    private GameObject teachobj;

    private string danceID2020400 = "2020400";

    // Use this for initialization
    private void Start()
    {
        CheckStep();
    }

    private void CheckStep()
    {
        // Dictionary keys are unique, so this body runs at most once.
        foreach (var str in TaskListSave.tasklistDic.Keys)
            if (str == danceID2020400 && TaskListSave.tasklistDic[danceID2020400] == 0)
            {
                teachobj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack",
                    GameObject.Find("ForeCanvas").transform);
                SetOrder(addrCaster.gameObject);
                // The tip text comes from language key 21108, and the tip panel sits at the
                // origin.
                SetPosition(addrCaster.transform.position, new Vector3(0, 0, 0), Language.Instance.Get("21108"));
                addrCaster.onClick.AddListener(FirstClickCaster);
            }
    }

    private void SetPosition(Vector3 handpos, Vector3 porpos, string text)
    {
        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
        teachobj.transform.GetChild(1).localPosition                                      = porpos;
        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
        teachobj.transform.GetChild(0).position = handpos;
    }

    public void FirstClickCaster()
    {
        // Removing the listener first means a second click cannot rerun this step; removing the
        // Canvas returns the button to normal draw order.
        addrCaster.onClick.RemoveListener(FirstClickCaster);
        DestroyComponent(addrCaster.gameObject);
        if (GameObject.Find("GameEnter") == null)
        {
            // Retries on a later frame once the object exists.
            StartCoroutine(WaitForObject("GameEnter", FirstClickCaster));
            return;
        }

        var gameObject = GameObject.Find("GameEnter");
        SetOrder(gameObject);
        SetPosition(gameObject.transform.position, Vector3.zero, string.Empty);
        gameObject.GetComponent<Button>().onClick.AddListener(FirstClickTaskTitle);
    }

    public void FirstClickTaskTitle()
    {
        var enter = GameObject.Find("GameEnter");
        // GameEnter may already be gone on a retry, hence the null check.
        if (enter != null) enter.GetComponent<Button>().onClick.RemoveListener(FirstClickTaskTitle);
        if (GameObject.Find("InvitationAddr") == null)
        {
            StartCoroutine(WaitForObject("InvitationAddr", FirstClickTaskTitle));
            return;
        }

        // No click handler is added here, so this highlight is the last one in the sequence.
        var gameObject = GameObject.Find("InvitationAddr").transform.GetChild(4).gameObject;
        SetOrder(gameObject);
        SetPosition(gameObject.transform.position, Vector3.zero, string.Empty);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step5", 2);
    }

    private void SetOrder(GameObject obj)
    {
        // A separate Canvas with overrideSorting at order 1501 draws the target above the overlay,
        // and the GraphicRaycaster keeps it clickable.
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder    = 1501;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }

    private IEnumerator WaitForObject(string name, System.Action next)
    {
        while (GameObject.Find(name) == null) yield return null;
        next();
    }

    private void DestroyComponent(GameObject obj)
    {
        // GraphicRaycaster requires a Canvas, so it is destroyed first.
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }
}
