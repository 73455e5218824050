/*
 * On start, unless all_finish is 1, shows a tutorial image on Debut_DanceCanvas. The image for
 * step2 5 sends step2 6 and step5 1. At step2 7, the image shows only when GameDanceTeach left
 * "FirstDance" in SituationSave, and it sends step2 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDebTeach : MonoBehaviour
{
    string Path = "UI/Teach/";
    // Start is called before the first frame update
    void Start()
    {
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1)
            return;
        CheckStep();
    }
    private void CheckStep()
    {
        if (SaveTeachInfo.TeachInfoDic["step2"] == 5)
        {
            LoadTeachImage("1_xinshouyindao_6");

        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 7 && SituationSave.situation == "FirstDance")
        {
            LoadTeachImage("1_xinshouyindao_17");
            // Clearing the situation means that image shows only on the first start after the
            // dance click.
            SituationSave.situation = string.Empty;
        }
    }
    
    private void LoadTeachImage(string spritePath)
    {

        var teachImage = Instantiate(Resources.Load("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find("Debut_DanceCanvas").transform);
        teachImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        teachImage.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        teachImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(Path + spritePath);
        teachImage.layer = 11;
        if (spritePath == "1_xinshouyindao_6")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 6);
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step5", 1);
        }
        if(spritePath== "1_xinshouyindao_17")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 8);
        }
    }

}
