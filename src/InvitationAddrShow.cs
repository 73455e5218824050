/*
 * Shows the count and task marker for one special dance type chosen in the inspector. Awake caches
 * the Text in child 2 and the object in child 4, resets them, and subscribes to "SpecialAddr".
 * When that event fires, the display refreshes from the SpecialDanceMgr entry. A click raises
 * "SpecialAddrSel" with this component's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvitationAddrShow : MonoBehaviour
{
    [SerializeField]
    private eSpecialDance eSpecial;

    Text mSpecialDanceCount;
    GameObject mIsTask;
    Button mSpecialBtn;

    void Awake()
    {
        mSpecialBtn = GetComponent<Button>();
        mSpecialBtn.onClick.AddListener(OnClickSprical);

        mSpecialDanceCount = transform.GetChild(2).GetComponent<Text>();
        mIsTask = transform.GetChild(4).gameObject;

        mSpecialDanceCount.text = "0";
        mIsTask.SetActive(false);

        Singleton<EventDispatch>.Instance.AddEvent("SpecialAddr", SpecialAddrShow);
    }

    void OnDestroy()
    {
        mSpecialBtn.onClick.RemoveListener(OnClickSprical);

        Singleton<EventDispatch>.Instance.RemoveEvent("SpecialAddr", SpecialAddrShow);
    }

    void SpecialAddrShow()
    {
        ISpecialDance specialDance    = SpecialDanceMgr.Get(eSpecial);
        // A null entry leaves the count and marker as they were.
        if(specialDance != null)
        {
            // The cast requires the returned entry to be a SpecialDance; any other implementation
            // throws InvalidCastException.
            SpecialDance  specialDance1   = (SpecialDance)specialDance;
            int  MaxNum                   = specialDance1.MaxNum;
            mSpecialDanceCount.text       = specialDance1.MaxNum.ToString();

            // The task marker shows only when IsTask is positive.
            mIsTask.SetActive(specialDance1.IsTask > 0);
        }
    }

    void OnClickSprical()
    {
        EventDispatch  eventDispatch = Singleton<EventDispatch>.Instance;
        eventDispatch.TriggerEvent<eSpecialDance>("SpecialAddrSel", eSpecial);
    }
}
