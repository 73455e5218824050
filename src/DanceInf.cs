/*
 * Drives the dance detail panel. Awake finds its close button, title label and point display, and
 * a click clears the points, restores the normal background and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanceInf : MonoBehaviour
{
    private Button btn;

    private Text title;

    private PointInf pointInf;

    private void Awake()
    {
        btn = this.transform.Find("Button").GetComponent<Button>();
        btn.onClick.AddListener(OnClickRequest);
        title = this.transform.Find("Title").GetChild(0).GetComponent<Text>();
        pointInf = this.transform.Find("Dance_Main").Find("Point_Infomation").GetComponent<PointInf>();
    }
    
    private void OnClickRequest()
    {
        // PointInf.SetPoint only appends to its list, so without this clear the next dance would
        // draw on top of the old points and lines.
        pointInf.CleanPoint();
        if (BackMainManage.Instance != null)
        {
            BackMainManage.Instance.SetNorBlur();
        }
        this.gameObject.SetActive(false);
    }

    public void SetTitle(string txt)
    {
        title.text = txt;
    }

}
