/*
 * Drives the end-of-dance summary screen. Receive stores the DanceGameMessage, posts the results
 * to the server, joins the view entries into the overview text and starts StartClearing.
 * StartClearing shows the result container, then the score, then fades in the confirm button. Each
 * stage waits on a flag that Next sets, resultNext first and then scoreNext, while Jump sets both
 * at once to skip ahead. Over hides the parent object and raises the debut jump event with value
 * 4.
 */
using System.Collections;
using System.Linq;
using Game.Logic;
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 总结界面展示控制器
/// </summary>
public class ClearingController : MonoBehaviour
{
    #region
    private static ClearingController instance;
    public static ClearingController Instance
    {
        get { return instance; }
    }

    #endregion

    private ResultController result;
    private Text overView;
    private ScoreView score;
    private Transform decide;
    private DanceGameMessage message;
    /// <summary>
    /// StartClearing waits on resultNext before showing the score and on scoreNext before fading in
    /// the button; only Next and Jump set them.
    /// </summary>
    private bool resultNext;
    private bool scoreNext;
    private Transform jump;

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

        result = transform.Find("DanceResult").GetComponent<ResultController>();
        overView = transform.Find("OverView").GetChild(0).GetComponent<Text>();
        score = transform.Find("Score").GetComponent<ScoreView>();
        decide = transform.Find("Button");
        jump = transform.Find("DebutManage_ScBar_Jump");
        // Jump is wired here and removed once the confirm button appears, so skipping works only
        // while the summary is still animating.
        jump.GetComponent<Button>().onClick.AddListener(Jump);
    }

    private void Receive(DanceGameMessage _message)
    {
        message = _message;
        SendDanceLittleGame();
        StartCoroutine(StartClearing());
        string text = string.Empty;
        int num = 1;
        // Puts a dash separator between entries but none after the last: entries A, B, C give
        // A——B——C, and an empty list leaves the text empty.
        foreach (var temp in message.view)
        {
            text += temp;
            if (num != message.view.Count)
            {
                text += "——";
            }
            num++;
        }
        overView.text = text;
    }

    IEnumerator StartClearing()
    {
        yield return new WaitForSeconds(0.5f);
        // CreatContainer is called by name on the ResultController's object, then the coroutine
        // waits for Next or Jump to set resultNext.
        result.SendMessage("CreatContainer");
        yield return new WaitUntil(() => resultNext);
        score.SendMessage("CreatScore", message.score);
        yield return new WaitUntil(() => scoreNext);
        StartCoroutine(ButtonFadeIn());
    }

    IEnumerator ButtonFadeIn()
    {
        var image = decide.GetComponent<Image>();
        var text = decide.GetComponentInChildren<Text>();
        decide.gameObject.SetActive(true);
        decide.GetComponent<Button>().onClick.AddListener(Over);
        jump.GetComponent<Button>().onClick.RemoveListener(Jump);
        jump.gameObject.SetActive(false);
        // Alpha rises by five times the frame time each frame, so the fade lasts about 0.2
        // seconds; the two lines after the loop pin alpha to 1 because the last step can stop just
        // below it.
        for (float i = 0; i <= 1; i += Time.deltaTime * 5)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, i);
            text.color = new Color(text.color.r, text.color.g, text.color.b, i);
            yield return null;
        }
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
        text.color = new Color(text.color.r, text.color.g, text.color.b, 1);
    }

    private void Over()
    {
        // Removing the listener first keeps a repeated click from raising the jump event twice.
        decide.GetComponent<Button>().onClick.RemoveListener(Over);
        transform.parent.gameObject.SetActive(false);
        Singleton<EventDispatch>.Instance.TriggerEvent<int>(Game.Tool.HandlerID.Hand_DebutJump, 4);
    }

    void Jump()
    {
        resultNext = true;
        scoreNext = true;
        ResultController.Instance.Jump();
    }

    /// <summary>
    /// Each call advances one stage: the first call sets resultNext, and every later call sets
    /// scoreNext.
    /// </summary>
    public void Next()
    {
        if (resultNext)
        {
            scoreNext = true;
        }
        else
        {
            resultNext = true;
        }
    }

    public DanceGameMessage Message
    {
        get { return message; }
    }

    [System.Serializable]
    public class DanceGameMode:SerializeMode
    {
        public string npc_id;
        public string npc_level;
        public string time;
        public System.Collections.Generic.List<int> results_list;

        public DanceGameMode(string _npc_id, string _npc_level, string _time,
            System.Collections.Generic.List<int> _results_list)
        {
            Set();
            npc_id = _npc_id;
            npc_level = _npc_level;
            time = _time;
            results_list = _results_list;
        }
    }

    void SendDanceLittleGame()
    {
        var npc_id = Game.Logic.DebutDanceLogic.Instance.NpcStand;
        var npc_level = Singleton<NpcModleMgr>.Instance.GetNpcModle(Game.Logic.DebutDanceLogic.Instance.NpcStand)
            .Npc_Favor.ToString();
        var _time = message.time.ToString();
        System.Collections.Generic.List<int> _results = new System.Collections.Generic.List<int>();
        // Each result equal to 1 stays 1 and every other value becomes 0, so results 1, 3, 1 are
        // sent as 1, 0, 1.
        foreach (var _result in message.results)
        {
            if (_result == 1)
            {
                _results.Add(1);
            }
            else
            {
                _results.Add(0);
            }
        }

        DanceGameMode result = new DanceGameMode(npc_id, npc_level, _time, _results);
        // The DanceGameMode JSON goes to dance_little_game with DanceGameReceve passed as the
        // reply handler; the client object itself is not kept.
        HttpPublishClient httpPost = new HttpPublishClient(JsonUtility.ToJson(result), "dance_little_game",
            DanceGameReceve, 1);
        Debug.Log(JsonUtility.ToJson(result));
    }

    void DanceGameReceve(string smg,int error)
    {
        Debug.Log("发送结果：" + error);
        // A non-zero error code is handed to HttpLoop's error prompt; a zero code needs nothing
        // further here.
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, null, null);
            return;
        }
    }
}
