/*
 * Fills a share card in Awake with the player's nickname, a localized line and the player's uid.
 * It connects the exit button to the PartManage share-exit handler.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 分享玩家信息
/// </summary>
public class ShareInf : MonoBehaviour
{
    private Text name;
    private Text os;
    private Text id;

    private Button exitBtn;

    void Awake()
    {
        name = transform.GetChild(0).Find("Name").GetComponent<Text>();
        os = transform.GetChild(0).Find("OS").GetComponent<Text>();
        id = transform.GetChild(0).Find("ID").GetComponent<Text>();

        exitBtn = transform.Find("Share_Exit_Button").GetComponent<Button>();
        // Without a PartManage instance the exit button gets no listener.
        if (PartManage.Instance != null)
        {
            exitBtn.onClick.AddListener(PartManage.Instance.OcClickShareExit);
        }

        //获取玩家姓名，防沉迷英文提示，ID
        name.text = UserPlayer.Instance.Nick;
        os.text = Language.Instance.Get("21332");
        id.text = "ID:" + UserPlayer.Instance.uid;
    }

}
