/*
 * Shows a one-time tutorial image at the end of the dance with id 3000130, once the rival end
 * panel exists. CheckStep avoids stacking a second image while one is on screen. LoadTeachImage
 * shows the image only while step12 is 0, then reports step12 as 1.
 */
using UnityEngine;
using Game.Logic;
using UnityEngine.UI;
/// <summary>
/// 挑战竞技场的时候。。
/// </summary>
public class GameRivalTeach : MonoBehaviour {
    string Path = "UI/Teach/Yindaodianji/";
	// Use this for initialization
	void Start () {
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1) //是否完成教学，0代表未完成
        {           
            return;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Singleton<DanceLogic>.Instance.CurrDance.Id =="3000130" && GameObject.Find("Object_Rival_end_plane(Clone)") != null)
        {            
            CheckStep();
        }
    }
    void CheckStep()
    {
        if (GameObject.Find("PrefabTeachImage(Clone)") == null)
        {
            LoadTeachImage("1_shuoming_13");
        }
    }
    void LoadTeachImage(string spritePath)
    {
        if (SaveTeachInfo.TeachInfoDic["step12"] == 0)
        {
            GameObject go = GameObject.Instantiate(Resources.Load("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find("ForeCanvas").transform);
            go.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            go.GetComponent<Image>().sprite = Resources.Load<Sprite>(Path + spritePath);
            // Layer 11 is set on the root object only; its children keep their own layers.
            go.layer = 11;
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step12", 1);
        }

    }

}
