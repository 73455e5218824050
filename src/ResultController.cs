/*
 * Builds the end-of-dance result row and reveals each result in turn. CreatContainer creates one
 * icon toggle and one result view for each dance id in ClearingController's message.
 * ReultAnimation then walks the results list, sending each paired toggle and view a state by name
 * and pausing time seconds between them, while Update counts waitTime down. After the last result
 * it calls ClearingController.Next; Jump skips the remaining pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultController : MonoBehaviour
{
    private List<DanceToggle> resultToggles;
    private List<ResultView> resultView;

    private static ResultController instance;

    public static ResultController Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }

        resultToggles = new List<DanceToggle>();
        resultView = new List<ResultView>();
    }

    /// <summary>
    /// Update decrements the waitTime countdown; time is the pause each result restarts it with, 1
    /// second until Jump sets it to 0.
    /// </summary>
    private float waitTime = 1.0f;
    private float time = 1.0f;

    private void Update()
    {
        if(waitTime > 0)
            waitTime -= Time.deltaTime;
    }

    //创建评分
    public void CreatContainer()
    {
        var number = ClearingController.Instance.Message.results;
        var dance = ClearingController.Instance.Message.dance;

        //IconToggle
        string iConPath = "Prefab/Debut/iConContainer";

        //ResultView
        string resultPath = "Prefab/Debut/ResultContainer";

        foreach (var danceId in dance)
        {
            // The parents are the children named ResultToggles and ResultLayout under this object.
            var iCongameObj = Creat(iConPath, transform.Find("ResultToggles"));
            var resultObj = Creat(resultPath, transform.Find("ResultLayout"));

            var danceToggle = iCongameObj.transform.GetChild(0).GetComponent<DanceToggle>();
            danceToggle.IconId = danceId;
            resultToggles.Add(danceToggle);
            resultView.Add(resultObj.GetComponent<ResultView>());
        }

        StartCoroutine(ReultAnimation(number));

    }

    //评分动画

    private IEnumerator ReultAnimation(List<int> number)
    {

        // Results pair with entries by index, so results must not outnumber the dance ids.
        int i = 0;
        foreach (var num in number)
        {
            // Code 1 shows as Perfect with a sound, 2 as Miss, and anything else as Undone.
            switch (num)
            {
                case 1:
                    AudioController.Instance.Result.Play();
                    resultToggles[i].SendMessage("Highlighted", false);
                    resultView[i].SendMessage("Perfect");
                    break;
                case 2:
                    resultToggles[i].SendMessage("Pressed");
                    resultView[i].SendMessage("Miss");
                    break;
                default:
                    resultToggles[i].SendMessage("Normal");
                    resultView[i].SendMessage("Undone");
                    break;
            }
            waitTime = time;
            // After Jump sets time to 0, each wait ends without a timed pause.
            yield return new WaitUntil(() => waitTime <= 0);
            i++;
        }

        ClearingController.Instance.Next();
    }

    /// <summary>
    /// 跳跃定义
    /// </summary>
    public void Jump()
    {
        waitTime = 0;
        time = 0;
    }

    private GameObject Creat(string m_path, Transform m_parent)
    {
        GameObject prefab = Resources.Load(m_path) as GameObject;
        GameObject m_gameObj = GameObject.Instantiate(prefab) as GameObject;
        m_gameObj.transform.SetParent(m_parent, false);
        return m_gameObj;
    }
}
