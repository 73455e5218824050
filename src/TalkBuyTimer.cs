/*
 * Handles a buy button used once per component. The first click asks DanceManage to restore time
 * or influence, whichever of the two is at zero, then destroys TBTcan.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Manage;
using Game.Logic;

public class TalkBuyTimer : MonoBehaviour {
    /// <summary>
    /// Must be assigned before the buy button is clicked.
    /// </summary>
    public DanceManage danceManage { private get; set; }
    public delegate void TBtimerDelegate();
    public event TBtimerDelegate TBtimerEvent;
    bool isTimer = false;
    [SerializeField]
    Button buy;
    [SerializeField]
    Button fail;
    public Button su_Fail {
        get { return fail;}
    }
    public GameObject TBTcan;
    public static TalkBuyTimer TBTinstance;
    void Awake() {
        TBTinstance = this;
        buy.onClick.AddListener(()=> {
            TBbuyBtn();
        });
        ((RectTransform)transform.parent).gameObject.AddComponent<GraphicRaycaster>();
    }

    void TBbuyBtn() {
        if (!isTimer) {
            // DanceTime zero calls InfluenceTime(2); otherwise DanceInfluence zero calls
            // InfluenceTime(1). If neither is zero nothing is requested, but the click is still
            // used up.
            if (DanceLogic.Instance.DanceTime == 0) {
                danceManage.InfluenceTime(2);
            } else if (DanceLogic.Instance.DanceInfluence == 0) {
                danceManage.InfluenceTime(1);
            }
            isTimer = true;
            Destroy(TBTcan);
        }
    }
}
