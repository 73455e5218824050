/*
 * Runs the player feedback panel: one handler spawns the panel prefab, one sends the typed text as
 * an HTTP publish request and one closes the panel. A persistent object named TimeCount carries a
 * cansend flag that the send handler and the request callback share. The callback clears the flag
 * after a successful reply, and TimeCount's Update sets it back after about one second, so sends
 * made in that window are refused with a prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Sockets;
public class FeedBackBtn : MonoBehaviour {

    public void OnClickOpenFeedPanel()
    {
        // The panel is parented to this button's grandparent, so the button needs at least two
        // ancestors.
        GameObject GO = Instantiate(Resources.Load("Prefab/PlayerFeedBack/PlayerFeedBackPlane") as GameObject,transform.parent.parent);
        // Position and scale are reset after parenting so the panel sits at the parent's origin at
        // unit scale.
        GO.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        GO.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    }

    public void OnClickSendFeed()
    {
        GameObject TimeUpdate;
        // The TimeCount object is created only once and survives scene loads, so later sends reuse
        // the same flag.
        if (GameObject.Find("TimeCount") == null)
        {
            TimeUpdate = new GameObject("TimeCount");
            TimeUpdate.AddComponent<TimeCount>();
            DontDestroyOnLoad(TimeUpdate);
        }
        else
        {
            TimeUpdate = GameObject.Find("TimeCount");
        }
        if (TimeUpdate.GetComponent<TimeCount>().cansend)
        {
            // The text comes from the third child of the first child, which must carry an
            // InputField.
            string content = transform.GetChild(0).GetChild(2).GetComponent<InputField>().text;
            Debug.Log("字符串长度：" + content.Length);

            // The constructor sends the request itself, so the instance is not kept.
            HttpPlayerFeedBack httpfeedback = new HttpPlayerFeedBack(UserPlayer.Instance.uid, content);
            HttpLoop.Instance.ErrorSmgPrompt(100002, transform.parent.parent.parent);
            Destroy(gameObject);
            return;
        }
        HttpLoop.Instance.ErrorSmgPrompt(100001, transform.parent.parent.parent);
    }

    public void OnClickDestroy()
    {
        Destroy(gameObject);
    }
}


public class PlayerFeed
{
    /// <summary>
    /// 玩家UID
    /// </summary>
    public string uid;

    /// <summary>
    /// 反馈内容
    /// </summary>
    public string content;

}

public class HttpPlayerFeedBack
{
    public HttpPlayerFeedBack(string uid, string content)
    {
        new HttpPublishClient(JsonUtility.ToJson(new PlayerFeed { uid = uid,content= content }), "send_feedback", PlayerFeedBackSmg, 1);
    }

    void PlayerFeedBackSmg(string smg, int error)
    {
        Debug.Log("玩家反馈协议返回消息：" + smg);
        if (error != 0)
        {
            return;
        }
        // This runs only on error 0, and it finds the TimeCount object that OnClickSendFeed made
        // before sending.
        GameObject.Find("TimeCount").GetComponent<TimeCount>().cansend = false;
    }
}

public class TimeCount : MonoBehaviour
{
    float t = 0;
    public bool cansend = true;

    private void Update()
    {
        if (cansend == false)
        {
            t += Time.deltaTime;
            // t accumulates scaled frame time; at 60 fps, about 61 frames after a successful reply
            // t passes 1, resets to 0 and sending is allowed again.
            if (t > 1)
            {
                t = 0;
                cansend = true;
            }
        }
    }

}
