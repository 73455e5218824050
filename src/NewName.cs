/*
 * Submits a newly chosen nickname and, on success, moves the first-time tutorial on. The request
 * is sent as soon as SendNewName is constructed, and the reply arrives in SendNewNameSmg. The UI
 * objects are located by name and child index at reply time, so the naming panel and talk panel
 * must exist with that hierarchy.
 */
using static Game.Sdk.SdkManage;
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置新名字
/// </summary>
public class NewName
{
    /// <summary>
    /// JsonUtility serialises public fields, so uid and text become the JSON keys of the request
    /// body.
    /// </summary>
    public string uid;
    public string text;
}
public class SendNewName
{
    private NewName mNewName;

    /// <summary>
    /// 新玩家设置新名字
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="text"></param>
    public SendNewName(string uid, string text)
    {
        mNewName = new NewName();
        mNewName.uid = uid;
        mNewName.text = text;

        new HttpPublishClient(JsonUtility.ToJson(mNewName), "change_nickname", SendNewNameSmg, 1);
    }

    private void SendNewNameSmg(string smg, int error)
    {
        Debug.Log(smg);

        if (error != 0)
        {
            // On failure the panel's fourth child, a Button, is made clickable again, and the
            // error prompt is parented under "Canvas" or, failing that, "LoginCanvas".
            GameObject.Find("FirstChangeUserName(Clone)").transform.GetChild(3).GetComponent<Button>().interactable = true;//改名请求错误的时候，按钮可点击
            if (GameObject.Find("Canvas") != null)
                HttpLoop.Instance.ErrorSmgPrompt(error, GameObject.Find("Canvas").transform, null);
            else
                HttpLoop.Instance.ErrorSmgPrompt(error, GameObject.Find("LoginCanvas").transform, null);
            return;
        }

        GameObject pObjNamePanel = GameObject.Find("FirstChangeUserName(Clone)");
        GameObject pObjectTalk = GameObject.Find("Object_Talk_Plane");
        Button pBtnKeepName = pObjectTalk.transform.GetChild(4).GetChild(2).GetComponent<Button>();

        //修改名字
        pObjectTalk.GetComponent<PlayDialogTree>().talkFrame.transform.GetChild(1).GetComponent<Text>().text = pObjNamePanel.transform.GetChild(1).GetComponent<InputField>().text + Singleton<Language>.Instance.Get("21051");
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 1);
        pObjNamePanel.SetActive(false);

        //开始：字符里的NPC潇然立绘
        pObjectTalk.transform.GetChild(1).gameObject.SetActive(true);
        pObjectTalk.transform.GetChild(1).GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand("4004999", null);
        pObjectTalk.transform.GetChild(1).GetChild(0).GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand("4004999", "_0");//登场立绘更换 开始

        //新的监听
        pBtnKeepName.onClick.RemoveAllListeners();
        // The nickname stored locally is the text that was sent, not whatever the input field
        // holds now.
        UserPlayer.Instance.Nick = mNewName.text;

        //玩家创角统计
        Game.Sdk.SdkManage.SdkBridgeSame.CreatRole();
        Game.Sdk.SdkManage.SdkBridgeSame.EnterGame();

        pBtnKeepName.onClick.AddListener(
                () =>
                {
                    SituationSave.situation = "NotConcertChange"; //第一教程流程
                    GameStartLogic.Instance.LoadScence("GameNewName");
                    GameStartLogic.Instance.loadOverDo();
                });
    }
}
