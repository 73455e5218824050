/*
 * Toggles a speech bubble holding an NPC's message when the NPC's button is clicked. SetNpcId
 * turns the model's id string into an int key. Each click looks up the text in the table loaded in
 * Awake, stretches the dialog background to the text's preferred height, and flips visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using RCSV;
/// <summary>
/// npc留言
/// </summary>
public class NpcOpinion : MonoBehaviour
{
    private Button mather;
    private GameObject opinion;
    private Text txt;

    private string value;
    private bool isOn;
    private ReadNpcOpinionCsv npcOponion;
    private NpcModle npcMod;
    private int id;

    private RectTransform _rect;
    void Awake()
    {
        npcOponion = new ReadNpcOpinionCsv();
        npcOponion.ReadCsvOp();
        mather = transform.GetComponent<Button>();
        opinion = transform.Find("Opinion").gameObject;
        txt = transform.Find("Opinion/Text").GetComponent<Text>();
        _rect = transform.Find("Opinion/Dialog").GetComponent<RectTransform>();
    }
    void Start()
    {
        mather.onClick.AddListener(BtnSwitch);
    }

    void BtnSwitch()
    {
        // An id that failed to parse stays 0, and a key absent from the table makes the indexer
        // throw.
        value = npcOponion.Opinion[id].txt;
        txt.text = value;

        float height = txt.preferredHeight;
        // The bottom offset is -(height - top offset + 80). For example, height 120 and
        // offsetMax.y -10 give offsetMin.y -210.
        Vector2 temp = new Vector2(_rect.offsetMin.x, -(height - _rect.offsetMax.y+80));
        _rect.offsetMin = temp;

        opinion.SetActive(!isOn);
        isOn = !isOn;
    }

    public void SetNpcId(NpcModle npc)
    {
        npcMod = npc;
        int.TryParse(npcMod.npc_id,out id);
    }
}
