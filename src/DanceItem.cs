/*
 * Holds one dance tile in the list. The owner hands it the shared CSV reader, Set fills the icon
 * and name for an id, and a click blurs the main view and asks DanceListController to open the
 * detail panel for that id.
 */
using UnityEngine;
using UnityEngine.UI;
using RCSV;

public class DanceItem : MonoBehaviour
{
    private Button danceBtn;

    private Image danceiCon;

    private Text danceName;

    private ReadCsvPoint readCsvP;

    private int danceId;

    public ReadCsvPoint ReadCsvP
    {
        set
        {
            readCsvP = value;
        }
    }

    public int DanceID
    {
        get
        {
            return danceId;
        }
    }

    public string DanceName
    {
        get
        {
            return danceName.text;
        }
    }

    private void Awake()
    {
        danceBtn = this.transform.Find("Dance_Back").GetComponent<Button>();
        danceBtn.onClick.AddListener(OnClickDetail);
        danceiCon = this.transform.Find("Dance_Back").Find("iCon").GetComponent<Image>();
        danceName = this.transform.Find("Text").GetComponent<Text>();
    }

    /// <summary>
    /// ReadCsvP must be assigned before Set, because Set reads the name from it. For id 3 the
    /// sprite path ends in DanceiCon3, and if no sprite is found there the icon is left null.
    /// </summary>
    public void Set(int id)
    {
        danceId = id;
        danceiCon.sprite = Resources.Load("UI/Dance/Dances/DanceiCon/DanceiCon" + danceId, typeof(Sprite)) as Sprite;
        danceName.text = readCsvP.Section[id].section_name;
    }

    public void OnClickDetail()
    {
        if (BackMainManage.Instance != null)
        {
            // The blur runs only when BackMainManage exists, but the detail panel opens either
            // way.
            BackMainManage.Instance.SetBlurTrue(PartyMainDown.Instance.transform);
        }
        DanceGame.DanceListController.Instance.CreatDanceInf(danceId);
    }
}
