/*
 * Drives the login notice screen: it starts the SDK login (or opens the local login panel in
 * default and dev_test modes), posts the returned session to the server, and on success stores the
 * uid and token so the next press loads scene 1. A queue reply (error 74002) opens a countdown
 * panel that re-posts the request every 60 ticks and once more when it reaches zero. The fields
 * isSending and isEnter are shared by the button handlers and the callbacks, and together they
 * decide what the main button does next. NoticeView also formats the notice text and sizes its
 * layout.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Net;
using UnityEngine.SceneManagement;
using System.Collections;
using Game.Sockets;
using Game.Sdk;
using Framework;

using Game.Tool;

public class NoticeUIForm : MonoBehaviour
{
	private char sdkChar = '&';
	/// <summary>
	/// Progress flag read by the main button: 1 means a new SDK login may start, 2 a request is in
	/// flight, 3 a queued or failed request may be re-posted, and 4 is set once the game scene is
	/// loaded.
	/// </summary>
	public int isSending = 1;
	public Text contentNotice = null;
	private bool isEnter = false;
	private int state = 1;
	/// <summary>
	/// Static, so the queue estimate keeps growing across instances; countLogin widens the random
	/// range that is added to tatolLogin.
	/// </summary>
	private static int countLogin = 1;
	private static int tatolLogin = 0;
	private static int n_index;
	private string SessionId;
	private string platformId;
	public static NoticeUIForm Inistance;

	private string s_seat = "<color=#EDF052FF>";
	private string s_timer = "<color=#FF8A96FF>";
	private string s_color = "</color>";
	private string s_format_timer = "{0:D2}:{1:D2}:{2:D2}";

	private Transform LoginSeat;

	void Start()
	{
		// Only one instance is kept in Inistance; when an older one exists, the older one is
		// destroyed and this one is registered in its place.
		if (Inistance != null && Inistance != this)
		{
			Destroy(Inistance.gameObject);
		}
		Inistance = this;
		// Exit button on child 1: it removes its own listeners, so the login path starts at most
		// once per instance.
		Button exit = transform.GetChild(1).GetChild(0).GetComponent<Button>();
		exit.onClick.AddListener(() =>
        {
            exit.onClick.RemoveAllListeners();
            transform.GetChild(1).gameObject.SetActive(false);
            if (GameApkVersion.EMode == default(eSeverMode) || GameApkVersion.EMode == eSeverMode.dev_test)
            {
                Debug.Log("本地登陆");
                transform.parent.GetChild(3).GetComponent<NonDrawingGraphic>().raycastTarget = false;
                transform.parent.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("调用登陆接口");
                SdkManage.SdkBridgeSame.Login();
                SdkManage.SdkBridgeSame.AddSdkBridgeSameEvent(AppMsg.AccountLoginOut, SdkOutCallBack);
                SdkManage.SdkBridgeSame.AddSdkBridgeSameEvent(AppMsg.AccountLogined, SessionIdSdk);
            }
        });

		Button b = transform.parent.GetChild(3).GetComponent<Button>();
		b.onClick.AddListener(() =>
		{
			// Branch order matters: isEnter is tested before isSending, so a received token always
			// wins over a pending state.
			if (isEnter == false && isSending == 1)
			{
                SdkManage.SdkBridgeSame.Login();
            }
            else if (isEnter == true)
			{
				// The error handler is removed before the scene load so failed requests no longer
				// update this form after it is left.
				Singleton<EventDispatch>.Instance.RemoveEvent<string, int, Exception>(HandlerID.Hand_ErrorWebRequest, HandleErrorWebRequest);
				SceneManager.LoadScene(1);
				isEnter = false;
                isSending = 4;
			}
			else if(isSending == 2)
			{
                HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21181"));
			}
            else if(isSending == 3)
            {
                // State 3 (queued or failed) re-posts the same session, and the state moves to 2
                // so that further presses only show the waiting prompt.
                new HttpPublishClient(JsonUtility.ToJson(new NortevexSDK(SessionId, platformId, SdkManage.SdkBridgeSame.getDevJson())), "nortevex_SDK", SessionIdSdkSucces, 1);
                isSending = 2;
            }
		});

		Button c = transform.parent.GetChild(3).GetChild(2).GetComponent<Button>();
		c.onClick.AddListener(() =>
		{
            try
            {
                AppBridge.Instance.showUserCenter();
            }catch
            {

            }
        });

		_OffersFrame._SpecialOffersView._SpecialOffersFirst = false;
		Forum.ForumShow._ForumFirst = false;

		Button bChange = transform.GetChild(0).GetChild(0).GetComponent<Button>();
		bChange.onClick.AddListener(() => { ChangeAccount(); });

		Singleton<EventDispatch>.Instance.AddEvent<string, int, Exception>(HandlerID.Hand_ErrorWebRequest, HandleErrorWebRequest);
	}

	/// <summary>
	/// Clears the session and both flags before asking the SDK to log in again, so a late reply
	/// from the old account can't set isEnter by itself.
	/// </summary>
	private void ChangeAccount()
	{
		isEnter = false;
		isSending = 1;
		SessionId = null;
		SdkManage.SdkBridgeSame.Login();
	}

	/// <summary>
	/// Shows the queue panel with position pos and a starting hh:mm:ss, and restarts the countdown.
	/// The close button is bound only the first time, because LoginSeat is cached.
	/// </summary>
	public void StartIEnumerator(int hour, int min, int sec, int pos)
	{
		if (LoginSeat == null)
		{
			LoginSeat = transform.GetChild(2);
			LoginSeat.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
			{
				StopAllCoroutines();
				LoginSeat.gameObject.SetActive(false);
			});
		}

		if (!LoginSeat.gameObject.activeSelf)
		{
			LoginSeat.gameObject.SetActive(true);
		}

		StopAllCoroutines();
		StartCoroutine(ITimerCounmount(hour, min, sec));
		(LoginSeat.GetChild(8).GetComponent<Text>()).text = s_seat + pos + s_color;
		(LoginSeat.GetChild(9).GetComponent<Text>()).text = s_timer + string.Format(s_format_timer, hour, min, sec) + s_color;
	}

	/// <summary>
	/// Counts down once per second. When sec is 0 it borrows from min or hour and does not also
	/// decrement, so sec runs 1, 0, 59. It returns to its starting value every 60 ticks, and each
	/// time it does, the request is posted again. Example: starting at 0:01:05, it re-posts after
	/// 60 ticks at 0:00:05 and posts a final time 5 ticks later.
	/// </summary>
	private IEnumerator ITimerCounmount(int hour, int min, int sec)
	{
		int _sec = sec;
		while (true)
		{
			
			yield return new WaitForSeconds(1.0f);
			if (sec == 0 && min != 0)
			{
				min--;
				sec = 59;
			}
			else if (sec == 0 && min == 0 && hour != 0)
			{
				hour--;
				min = 59;
				sec = 59;
			}
			else
			{
				sec--;
			}

			if (hour == 0 && min == 0 && sec <= 0)
			{
				new HttpPublishClient(JsonUtility.ToJson(new NortevexSDK(SessionId, platformId, SdkManage.SdkBridgeSame.getDevJson())), "nortevex_SDK", SessionIdSdkSucces, 1);
				yield break;
			}
			else if (_sec == sec)
			{
				new HttpPublishClient(JsonUtility.ToJson(new NortevexSDK(SessionId, platformId, SdkManage.SdkBridgeSame.getDevJson())), "nortevex_SDK", SessionIdSdkSucces, 1);
			}
			(LoginSeat.GetChild(9).GetComponent<Text>()).text = s_timer + string.Format(s_format_timer, hour, min, sec) + s_color;
		}
	}

	void OnDestroy()
	{
		try
		{
			SdkManage.SdkBridgeSame.RemoveSdkBridgeSameEvent(AppMsg.AccountLogined);
			SdkManage.SdkBridgeSame.RemoveSdkBridgeSameEvent(AppMsg.AccountLoginOut);
			transform.parent.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
			transform.GetChild(0).GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
		}
		catch { }
	}

	/// <summary>Sdk注册消息</summary>
	private void SessionIdSdk(string smg)
	{
		try
		{
			Debug.Log("SDKLogin callback received");
			var _smgs = smg.Split(sdkChar);
			SessionId = _smgs[1];
			platformId = _smgs[2];
		}
		catch
		{
			Debug.LogError("SDKLogin failed: " + smg);
			HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21183") + smg);
			// Invoke finds the retry method by its name string, so renaming ReSdkLogin breaks the
			// two-second retry.
			Invoke("ReSdkLogin", 2.0f);
			return;
		}
		new HttpPublishClient(JsonUtility.ToJson(new NortevexSDK(SessionId, platformId, SdkManage.SdkBridgeSame.getDevJson())), "nortevex_SDK", SessionIdSdkSucces, 1);
		isSending = 2;
	}

	private void ReSdkLogin()
	{
		SdkManage.SdkBridgeSame.Login();
	}

	/// <summary>sdk的退出回调</summary>
	/// <param name="smg">0:成功</param>
	void SdkOutCallBack(string smg)
	{
		if ("0".Equals(smg))
		{
			ChangeAccount();
		}
		else { HttpLoop.Instance.ErrorSmgPrompt(0, null, Singleton<Language>.Instance.Get("21182")); }
	}

	private void SessionIdSdkSucces(string content, int error)
	{
		Debug.Log("Error:" + error);
		if (error == 74002) // 排队
		{
			if (n_index == 1)
			{
				countLogin++;
				// Random.Range on ints excludes the upper bound: with countLogin 2 this adds 60 to
				// 179 seconds.
				tatolLogin += UnityEngine.Random.Range(60, (countLogin + 1) * 60);
			}
			if (tatolLogin == 0)
			{
				tatolLogin += UnityEngine.Random.Range(60, (countLogin + 1) * 60);
			}
			int queue = (int)SimpleJSON.JSONNode.Parse(content)[HttpKeys.Key_data]["queue_len"].AsInt;
			// Example: tatolLogin 90, random 10 and queue 250 give 90 + 10 + 25 = 125 seconds,
			// shown as 00:02:05 with position 250.
			int _timer = tatolLogin + UnityEngine.Random.Range(1, 30) + (queue / 10);
			StartIEnumerator(_timer / 3600, _timer % 3600 / 60, _timer % 60, queue);
			isSending = 3;

			return;
		}

		if (error != 0)
		{
			SdkManage.SdkBridgeSame.GameLoginFail(Singleton<Language>.Instance.Get("21183") + error);
			HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21184"));
			isSending = 1;
			isEnter = false;
			return;
		}
		var _json = SimpleJSON.JSONNode.Parse(content)[HttpKeys.Key_data];
		UserPlayer.Instance.uid = _json["uid"];
		HttpPublishClient.Token = _json["token"];
		Debug.Log("Token received");
		isEnter = true;
		isSending = 1;
	}
	/// <summary>
	/// Adds up the glyph advances at font size 35. RequestCharactersInTexture must come first, or
	/// GetCharacterInfo may find no glyph.
	/// </summary>
	private float GetWidthContent(string content)
	{
		int _seze = 35;
		Font myFont = contentNotice.font;
		myFont.RequestCharactersInTexture(content, _seze);
		CharacterInfo _ch;
		float _width = 0;
		for (int i = 0, _len = content.Length; i < _len; i++)
		{
			myFont.GetCharacterInfo(content[i], out _ch, _seze);
			_width += _ch.advance;
		}
		return _width;
	}

	/// <summary>
	/// Estimates the content height line by line. Lines that were only "\r" add 45. Header lines
	/// with 【 become size 40 and add 45, plus another 45 of spacing unless they come first. Other
	/// lines add 40, plus 40 for each full 875-pixel width their text fills.
	/// </summary>
	public void NoticeView(string smgs)
	{
		var _smgs = smgs.Split('\n');
		var _smg = new StringBuilder();
		int Index = 0;
		string _content;
		for (int i = 0, _l = _smgs.Length; i < _l; i++)
		{
			_content = _smgs[i];
			if (_smgs[i] == "\r")
			{
				_smg.Append("\n");
				Index += 1 * 45;
			}
			else
			{
				_content = _content.Replace("【", "<size=40>【");
				_content = _content.Replace("】", "】</size>");
				if (_content.Contains("【"))
				{
					Index += 1 * 45;
					if (i != 0) Index += 1 * 45;
				}
				else
				{
					Index += 1 * 40;
					float _w = GetWidthContent(_content);
					// A fractional width is rounded up before the division: 1750.3 becomes 1751,
					// and 1751 / 875 = 2 adds 80.
					if (_w > (int)_w)
					{
						Index += (((int)_w + 1) / 875) * 40;
					}
					else
					{
						Index += ((int)_w / 875) * 40;
					}
				}

				_smg.Append(_content + "\n");
			}
		}
		contentNotice.text = _smg.ToString();
		// The total is scaled by 1.185 and 1 is added: 200 becomes 238, which sets both the cell
		// height and the container height at a fixed width of 875.
		Index = (int)(Index * 1.185f + 1);
		contentNotice.transform.parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(875, Index);
		contentNotice.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(875, Index);
	}

	/// <summary>web请求错误提示</summary>
	private void HandleErrorWebRequest(string tcpPort, int error, Exception e)
	{
		if (tcpPort == "nortevex_SDK")
		{
			
			WebException werr = e as WebException;
			// The code in brackets is "-0" followed by the error number when the exception is not
			// a WebException, and otherwise "0" followed by the numeric WebExceptionStatus.
			string _smgError = string.Format(Singleton<Language>.Instance.Get("21183")+"({0}{1})", (werr == null ? "-0" : "0"), (werr == null ? error : (int)werr.Status));
			HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, _smgError);
			// State 3 lets the next press of the main button re-post the request.
			isSending = 3;
			if (werr != null)
			{
				Debug.LogErrorFormat("ErrorWebRequest [{0}][{1}][{2}]: {3}", tcpPort, error, werr.Status, werr.Message);
			}
			else if (e != null)
			{
				Debug.LogErrorFormat("ErrorWebRequest [{0}][{1}]: {2}", tcpPort, error, e.Message);
			}
			else
			{
				Debug.LogErrorFormat("ErrorWebRequest [{0}][{1}]", tcpPort, error);
			}
		}
	}
}
