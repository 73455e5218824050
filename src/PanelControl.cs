/*
 * On click, hides both activeFalse objects, shows both activeTrue objects, disables the parent's
 * Button and enables anotherBtn's. The listener is added in Start, so a Button must be on this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelControl : MonoBehaviour {
    public GameObject btnGroup;
    public GameObject activeTrue;
    public GameObject activeFalse;
    public GameObject anotherBtn;
    public GameObject activeTrue2;
    public GameObject activeFalse2;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClickChangePanel);
    }

    void OnClickChangePanel() {

        transform.parent.GetComponent<Button>().interactable=false;
        anotherBtn.GetComponent<Button>().interactable = true;
        activeFalse.SetActive(false);
        activeFalse2.SetActive(false);
        activeTrue.SetActive(true);
        activeTrue2.SetActive(true);

    }
}
