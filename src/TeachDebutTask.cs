/*
 * On start, moves the second of two children under a fixed UI_Root path into the first's place,
 * then, for one dance id, shows a one-time guide image and posts its step10 flag.
 */
using Game.Logic;
using Game.Tool;
using UnityEngine.UI;
using UnityEngine;

public class TeachDebutTask : MonoBehaviour
{
    string path = "UI/Teach/Yindaodianji/";
    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("UI_Root") != null)
        {
            // Acts only when that container holds exactly two children; the first one's old
            // content is cleared only if the second is active.
            if (GameObject.Find("UI_Root").transform.GetChild(1).GetChild(0).childCount == 2)
            {
                Transform assets = GameObject.Find("UI_Root").transform.GetChild(1).GetChild(0).GetChild(1);
                Transform tran = assets.transform.parent.GetChild(0);
                assets.transform.position = tran.transform.position;
                if (assets.gameObject.activeInHierarchy)
                {
                    for (int i = 0; i < tran.childCount; i++)
                    {
                        // Destroy is deferred to the end of the frame, so childCount and the
                        // indices stay stable while this loop runs.
                        UnityEngine.Object.Destroy((tran.GetChild(i)).gameObject);
                    }
                    // Setting parent keeps the world transform, which is why scale and local
                    // position are reset right after.
                    assets.transform.parent = tran;
                    assets.localScale = new Vector3(1, 1f, 1);
                    assets.localPosition = new Vector3(0, 0, 0);
                }
            }
        }

  
        if (DanceLogic.Instance.CurrDance.Id == "3000130")
        {
            CheckStep();
        }
    }

  


    private void CheckStep()
    {
        if (SaveTeachInfo.TeachInfoDic["step10"] == 0)
        {
            GameObject teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("Debut_DanceCanvas").transform, Vector3.zero, 0);
            teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_11");
            teachobj.layer = 11;
            new HttpTeachInfoSet(UserPlayer.Instance.uid, "step10", 1);
        }
    }


}
