using Game.Tool;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TaskDialog;

/// <summary>
/// Test tool: the attached button plays the dialogue tree whose id is typed into treesid; the third
/// sibling button returns to the main scene.
/// </summary>
public class Dialogtool : MonoBehaviour {
    public InputField treesid;

    private void Awake() {
        GetComponent<Button>().onClick.AddListener(() => {
            PlayTree(treesid.text);
        });
        transform.parent.GetChild(2).GetComponent<Button>().onClick.AddListener(BackToMain);
    }

    /// <summary>
    /// Creates the task dialog panel on first use, otherwise reactivates it, then starts the tree.
    /// </summary>
    private void PlayTree(string treeid, NpcModle m_npc = null) {
        if (PartyTaskDialog.Instance == null) {
            HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/Dialogs_Task_Plane", transform.parent.parent, Vector3.zero);
        } else {
            PartyTaskDialog.Instance.gameObject.SetActive(true);
        }
       
        // Assumes creating the prefab sets PartyTaskDialog.Instance; if it does not, this line
        // throws.
        PartyTaskDialog.Instance.Windows_Action(treeid, m_npc);
    }

    private void BackToMain() {
        SceneManager.LoadScene("GameMain");
    }



}
