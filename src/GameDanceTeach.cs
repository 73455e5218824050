/*
 * Shows tutorial images on ForeCanvas as step2 advances, checking every frame. Each image appears
 * only when its window exists and no PrefabTeachImage(Clone) is present, and showing it sends the
 * step value that follows. Once step2 reaches 7, a one-time listener on danceBTN sets
 * SituationSave.situation to "FirstDance", which GameDebTeach reads on its start.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class GameDanceTeach : MonoBehaviour
{
    public Button danceBTN;
    string Path = "UI/Teach/";
    bool danceListenerAdded;
    // Start is called before the first frame update
    void Start()
    {
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1)
            return;
    }

    // Update is called once per frame
    void Update()
    {
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1)
            return;
        // The PrefabTeachImage(Clone) check stops a second overlay from being made on each frame
        // while one is still on screen.
        if (SaveTeachInfo.TeachInfoDic["step2"] == 6 && GameObject.Find("Player_Main_Windows") != null && GameObject.Find("PrefabTeachImage(Clone)") == null)
            LoadTeachImage("1_xinshouyindao_7");
        if (SaveTeachInfo.TeachInfoDic["step2"] == 7 && SaveTeachInfo.TeachInfoDic["step3"] == 0 && GameObject.Find("Npc_Main_Windows") != null && GameObject.Find("PrefabTeachImage(Clone)") == null)
            LoadTeachImage("1_xinshouyindao_8");
        if (SaveTeachInfo.TeachInfoDic["step2"] == 7 && SaveTeachInfo.TeachInfoDic["step4"] == 0 && GameObject.Find("Object_Option") != null && GameObject.Find("PrefabTeachImage(Clone)") == null)
            LoadTeachImage("1_xinshouyindao_9");
        // This runs every frame while step2 is 7, so the flag keeps the listener from being added
        // more than once.
        if (SaveTeachInfo.TeachInfoDic["step2"] == 7 && !danceListenerAdded)
        {
            danceListenerAdded = true;
            danceBTN.onClick.AddListener(FirstClickDance);
        }
    }
    private void FirstClickDance()
    {
        // Removes itself so only the first click marks the situation.
        danceBTN.onClick.RemoveListener(FirstClickDance);
        SituationSave.situation = "FirstDance";
    }
    private void CheckStep()
    {
        if (SaveTeachInfo.TeachInfoDic["step2"] == 6)
        {

        }
    }
    /// <summary>
    /// Puts the image at the canvas centre at scale 1. Which step is sent is chosen by the sprite
    /// name. For example, "1_xinshouyindao_8" sends step3 as 1.
    /// </summary>
    private void LoadTeachImage(string spritePath)
    {

        var teachImage = Instantiate(Resources.Load("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find("ForeCanvas").transform);
        teachImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0,0);
        teachImage.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        teachImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(Path + spritePath);
        if (spritePath == "1_xinshouyindao_7")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 7);
        }
        if (spritePath == "1_xinshouyindao_8")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step3", 1);
        }
        if (spritePath == "1_xinshouyindao_9")
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step4", 1);
    }
}
