/*
 * Shows a paged sequence of team images loaded as sprites numbered after the prefix in path,
 * advancing one page per click and once each time the window is enabled. When the last page is
 * reached a reward button appears if the reward has not been claimed. Claiming sends a
 * get_support_gift request, shows a prompt, and records the claim in the static isTeam flag.
 */
using Game.Sockets;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class UIWindowTeam : UIBaseMono
{
    /// <summary>
    /// 0 means the reward is unclaimed; set to 1 when the reward button is clicked and again when
    /// the request succeeds.
    /// </summary>
    public static int isTeam = 0;

    private Image teamTextureNext;
    private Button teamBtnNext;
    private Button teamBtnExit;
    private Button teamBtnReward;
    private string path = "UI/UIPartyMain/Team/1_zhizuozu_";
    /// <summary>
    /// Starts at 1 but is incremented before loading, so the first page shown is 2.
    /// </summary>
    private int  teamTextureIndex = 1;

    void Awake()
    {
        teamTextureNext = transform.GetChild(1).GetComponent<Image>();
        teamBtnNext = teamTextureNext.GetComponent<Button>();
        teamBtnExit = transform.GetChild(2).GetComponent<Button>();
        teamBtnReward = transform.GetChild(3).GetComponent<Button>();
        teamBtnReward.gameObject.SetActive(false);
        teamBtnNext.onClick.AddListener(OnClickBtnNext);
        teamBtnExit.onClick.AddListener(OnClickExit);
        teamBtnReward.onClick.AddListener(OnClickBtnReward);
      
    }
    private void OnEnable()
    {
        // Awake has run before the first OnEnable, so the controls are ready; each enable shows
        // the next page.
        OnClickBtnNext();
    }


    private void OnClickBtnNext()
    {
        // Page 22 is the last; further clicks do nothing.
        if (teamTextureIndex == 22)
            return;
        if (teamTextureIndex == 21)
        {
            // Reward visibility is decided on the step from page 21 to 22, shown only while isTeam
            // is 0.
            teamBtnReward.gameObject.SetActive(isTeam == 0);

        }
        teamTextureIndex++;
        // With index 5 the sprite path is "UI/UIPartyMain/Team/1_zhizuozu_5".
        teamTextureNext.sprite = HttpInitCreat.LoadSprite(string.Format("{0}{1}",path,teamTextureIndex));       
    }


    private void OnClickExit()
    {
        // Resetting the index makes the next opening start again at page 2.
        teamTextureIndex = 1;
        gameObject.SetActive(false);
    }

    private void OnClickBtnReward()
    {
        // The flag is set before any response arrives, so the button is not shown again during
        // this session whatever the server returns.
        isTeam = 1;
        teamBtnReward.gameObject.SetActive(false);
        SerializeMode  mode=new SerializeMode();
        mode.Set();
        // The server's reply is delivered to TeamReward.
        HttpPublishClient client = new HttpPublishClient(JsonUtility.ToJson(mode), "get_support_gift",TeamReward);
        GameObject smg = HttpInitCreat.InitHttpInitCreat("Prefab/ScenePath/_PromptInfoView", transform, Vector3.zero);
        _PromptInfo info = smg.GetComponent<_PromptInfo>();
        info.Enter(Singleton<Language>.Instance.Get("21417"));
        Button btOk = info.transform.GetChild(2).GetComponent<Button>();
    }

    private void TeamReward( string smg,int error)
    {
        Debug.Log(smg);
        // A non-zero error code is shown through HttpLoop's error prompt and the flag is left as
        // it is.
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error);
            return;
        }
        else
        {
            isTeam = 1;
        }
    }
   
}
