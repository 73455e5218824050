/*
 * Switches between three tabs, each with an image, a button and a content object. Each click
 * handler sets the three images' sprites from psSpr, shows one content object and hides the
 * others. The NPC and dance lists are created from prefabs under the parent the first time they
 * are needed. Start wires the buttons and opens the NPC tab.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Npc.Favor;

public class PartySelect : MonoBehaviour {

    [SerializeField]
    private Image psGen;
    [SerializeField]
    private Image psNpc;
    private Button psGenBtn;
    private Button psNpcBtn;
    [SerializeField]
    private GameObject psGenObj;
    [SerializeField]
    private GameObject psNpcObj;
    [SerializeField]
    private Sprite[] psSpr;
    [SerializeField]
    private Image psDance;
    private Button psDanceBtn;
    [SerializeField]
    private GameObject psDanceObj;

	void Start () {
        // The button on psNpc is stored as psGenBtn and runs OnClickGen; the button on psGen runs
        // OnClickNpc.
        psGenBtn = psNpc.GetComponent<Button>();
        psNpcBtn = psGen.GetComponent<Button>();
        psGenBtn.onClick.AddListener(this.OnClickGen);
        psNpcBtn.onClick.AddListener(this.OnClickNpc);
        psDanceBtn = psDance.GetComponent<Button>();
        psDanceBtn.onClick.AddListener(this.OnClickDance);
        // Opening the NPC tab first creates the NPC list the first time this runs.
        this.OnClickNpc();
	}

    private void OnClickGen() {
        psGen.sprite = psSpr[0];
        if (psGenObj != null) psGenObj.SetActive(true);
        psNpc.sprite = psSpr[1];
        if (psNpcObj != null) psNpcObj.SetActive(false);
        psDance.sprite = psSpr[0];
        if (psDanceObj != null) psDanceObj.SetActive(false);
    }

    private void OnClickNpc()
    {
        psGen.sprite = psSpr[1];
        if (psGenObj != null) psGenObj.SetActive(false);
        psDance.sprite = psSpr[0];
        if (psDanceObj != null) psDanceObj.SetActive(false);
        psNpc.sprite = psSpr[0];
        // Reuses the list if it exists; otherwise it is created from the Npc_List prefab.
        if (psNpcObj != null)
        {
            psNpcObj.SetActive(true);
        }
        else
        {
            string namePath = "Npc_List";
            this.psNpcObj = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/" + namePath, this.transform.parent, Vector3.zero);
            // Gives the new list a reference to this selector through m_change_button.
            this.psNpcObj.GetComponent<NpcCount>().m_change_button = this.gameObject;
        }
    }

    private void OnClickDance()
    {
        psGen.sprite = psSpr[0];
        if (psGenObj != null) psGenObj.SetActive(false);
        psNpc.sprite = psSpr[0];
        if (psNpcObj != null) psNpcObj.SetActive(false);
        psDance.sprite = psSpr[1];
        if (psDanceObj != null)
        {
            psDanceObj.SetActive(true);
        }
        else
        {
            // Created on the first click only; later clicks reactivate the kept object.
            this.psDanceObj = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/Dance_List", this.transform.parent, Vector3.zero);
        }
    }

    private void OnDestroy()
    {
        // Removes the listeners added in Start.
        this.psGenBtn.onClick.RemoveAllListeners();
        this.psNpcBtn.onClick.RemoveAllListeners();
        this.psDanceBtn.onClick.RemoveAllListeners();
    }
}
