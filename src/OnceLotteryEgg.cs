/*
 * Drives the single-egg opening animation. On wake it subscribes to Hand_OpenClose, moves itself
 * out of a "LotteryGoods(Clone)" parent, and centres itself. It calls MovePosition on the parent's
 * MoveMainMenu with true on Start and with false on destroy. OpenEgg plays a timed sequence on
 * child objects and then raises Han_LotEggOpen. The object destroys itself only when
 * Hand_OpenClose carries 12.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Game.Tool;

public class OnceLotteryEgg : MonoBehaviour {

    private GameObject openEffect;

    // Use this for initialization
    void Awake () {
        openEffect = Resources.Load("Effect/Eft_Par/UI/Eft_UI_Choujiang_11") as GameObject;
        openEffect.transform.localPosition = new Vector3(0,-192,0);
        Singleton<EventDispatch>.Instance.AddEvent<int>(HandlerID.Hand_OpenClose, CloseAnimOne);
        try {
            // The empty catch swallows the exception when there is no parent, so Awake still
            // reaches the position reset.
            if(transform.parent.name == "LotteryGoods(Clone)")
            { 
            transform.SetParent(transform.parent.parent);
            }
        } catch { }
        transform.localPosition = Vector3.zero;
    }
    private void Start()
    {
        try
        {
            transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
        }
        catch { }
    }
    private void OnDestroy()
    {
        try
        {
            transform.parent.GetComponent<MoveMainMenu>().MovePosition(false);
        }
        catch { }
    }
    private void CloseAnimOne(int int_open)
    {
        if (int_open == 12)
        {
            // The handler is removed before the destroy so the dispatcher holds no reference to
            // the dead object.
            Singleton<EventDispatch>.Instance.RemoveEvent<int>(HandlerID.Hand_OpenClose, CloseAnimOne);
            Destroy(gameObject);
        }
       
    }
	
    public void OpenEgg()
    {
        PlaySounds.Instance.PlayBtnSounds(12);
        // Disabling the button keeps a second tap from starting another sequence.
        GetComponent<Button>().interactable = false;
        StartCoroutine(waitforseconds(transform.GetChild(3).gameObject, true, 0.3f));
        transform.GetChild(2).gameObject.SetActive(false);
    }

    IEnumerator waitforseconds(GameObject egg,bool openorclose,float time)
    {
        // Children run in a fixed order: child 4 shows, then child 1 hides after 1.8 s. The egg
        // appears after another time seconds (0.3 from OpenEgg), so the event fires about 2.1 s
        // after the tap.
        yield return StartCoroutine(SetFalse());
        transform.GetChild(4).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(time);
        egg.SetActive(openorclose);
        Singleton<EventDispatch>.Instance.TriggerEvent(HandlerID.Han_LotEggOpen, true);
    }
    IEnumerator SetFalse()
    {
        // Even a zero-second wait resumes no earlier than the next frame.
        yield return new WaitForSeconds(0.0f);
    }
}
