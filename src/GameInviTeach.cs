/*
 * On start, unless all_finish is 1, hides the Didian button for players below level 5. At step2 3
 * it shows tutorial image 4 on ForeCanvas and sends step2 as 4. LoadTeachImage picks which step to
 * send by comparing the sprite name.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInviTeach : MonoBehaviour
{
    public Button Didian;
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
        // A level of 4 hides it and a level of 5 keeps it visible.
        if (UserPlayer.Instance.Level < 5)
        {
            Didian.gameObject.SetActive(false);
        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 3)
        {
            LoadTeachImage("1_xinshouyindao_4");

        }
    }

    private void LoadTeachImage(string spritePath)
    {
        var teachImage = Instantiate(Resources.Load("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find("ForeCanvas").transform);
        teachImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        teachImage.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        teachImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(Path + spritePath);
        if (spritePath == "1_xinshouyindao_4")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 4);
        }
        if (spritePath == "1_xinshouyindao_18")
        {
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step12", 1);
        }
    }

}
