/*
 * A title button that starts one of two child animators when clicked and shows a value capped at
 * 100. state picks which animator a click enables: 0 starts titleAnim[1], 1 starts titleAnim[0],
 * and 2 ignores clicks until StopAnimRate or StopAnimInfo resets it. Every 200th click shows a
 * prompt through HttpLoop and restarts the count.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;

public class Title : MonoBehaviour {

	public Text tit;

	Button Open;
	int nCount;
    int state = 0;
    Animator[] titleAnim;
    void Awake()
    {
        tit.text = "0";
        Open = gameObject.GetComponent<Button>();
        Open.onClick.AddListener(Net_Load_Active_True);
        titleAnim = GetComponentsInChildren<Animator>();
        // When a dance is current, its title passed through FontTool.TagTool labels the second
        // animator's text; this needs at least two Animator children.
        if(Singleton<Game.Logic.DanceLogic>.Instance.CurrDance != null)
        {
            titleAnim[1].GetComponentInChildren<Text>().text = FontTool.TagTool(Singleton<Game.Logic.DanceLogic>.Instance.CurrDance.Title);
        }
        
    }

    private void OnDestroy()
    {
        Open.onClick.RemoveListener(Net_Load_Active_True);
    }
    void Net_Load_Active_True()
	{
        if(state == 0)
        {
            PlayAnimRate();
            state = 2;
        }
        else if (state == 1)
        {
            PlayAnimInfo();
            state = 2;
        }

        nCount ++;
		if (nCount == 200)
		{
			nCount = 0;
			HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, "made by Sam Doe,Company:Example Studio");
		}
		
	}

    public void PlayAnimRate()
    {
        titleAnim[1].enabled = true;
    }

    public void StopAnimRate()
    {
        state = 0;
    }

    public void PlayAnimInfo()
    {
        titleAnim[0].enabled = true;
    }

    public void StopAnimInfo()
    {
        state = 1;
    }

    public void SetText(int val)
	{
        // Values above 100 display as 100; negative values are shown as they are.
        if (val >= 100)
        {
            val = 100;
        }
        if (tit != null)
			tit.text = val.ToString ();
	}
}
