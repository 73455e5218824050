/*
 * Keeps one persistent HttpLoop that pumps the HTTP client every frame and turns failures into
 * on-screen prompts. Update first dispatches queued errors, then takes at most one finished
 * request from HttpPublishClient.Loop. Ordinary replies go to the request's callback, while codes
 * 70002, 74000 and 74001 open a prompt whose button quits the game. LateUpdate sends heart_beat
 * requests once a real token exists, and their replies update server time, a maintenance flag, the
 * broadcast text and the token. ErrorSmgPrompt maps server error codes to localized toasts that
 * vanish after 2 seconds.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using Game;
using Game.Sdk;
using Game.Tip;

namespace Game.Sockets
{
	/// <summary>
	/// Http客户端循环更新
	/// </summary>
	public class HttpLoop : MonoBehaviour {
	/// <summary>
	/// Shared by coroutines in other classes (waitFDS waits one fixed update), so no new yield
	/// object is allocated for each wait.
	/// </summary>
	public static WaitForFixedUpdate waitFDS = new WaitForFixedUpdate();
	public static WaitForSeconds waitTime  = new WaitForSeconds(0.1f);

	public Transform mParent   = null;
	public Transform mCamera   = null;
	public Vector3	v3 = Vector3.zero;
	private Vector3 vCamera  = new Vector3(0,0,0);
	private GameObject mErrorPromt = null;
	/// <summary>
	/// Time.time of the last heartbeat attempt; LateUpdate measures the 300 s interval from it.
	/// </summary>
	private float	nHeartTime	= 0;
	private bool 	isExitBtn;

	public void SetCamera(int value)
	{
		if(mCamera == null) {
			return;
		}
		// Value 1 moves the camera to vCamera and any other value moves it to the origin; nothing
		// happens while mCamera is unset.
		mCamera.position = value == 1 ? vCamera : Vector3.zero;
	}
	/// <summary>
	/// Fatal error code picked up in Update. It is set and cleared within the same call, so a
	/// nonzero value always refers to the request handled in that frame.
	/// </summary>
	private int isServer = 0;
		/// <summary>
		/// Exit prompt window, captured by the button listener in ErrorInfoExit.
		/// </summary>
		private GameObject errorGame;

	#region 检查ErrorHttp返回消息
	private void ErrorInvoke()	{
		Destroy(mErrorPromt);
	}

	private void ErrorInfoShow(string content){
		// v3 is reset so the toast always opens at the origin.
		v3 = Vector3.zero;
		mErrorPromt = UIViewWindows.ShowWindows("Prefab/NetErrorInfomation",
		v3,50001,UIViewWindows.IWindowsLayer.WinTip,null,false,true);

		mErrorPromt.GetComponentInChildren<Text>().text = content;
		// Cancelling first restarts the 2 s timer, so a new message stays up for the full 2
		// seconds instead of inheriting an earlier countdown.
		CancelInvoke("ErrorInvoke");
		Invoke("ErrorInvoke", 2);
        PlaySounds.Instance.PlayBtnSounds(PlaySounds.SoundsType.Btn_outError);
    }

	private void ErrorInfoExit(string content , bool isDestroy = false){

		// 退出
        errorGame = UIViewWindows.ShowWindows("Prefab/ScenePath/_PromptInfoView",
		Vector3.zero,50002,UIViewWindows.IWindowsLayer.WinTip,null,false,true);
        errorGame.GetComponent<_PromptInfo>().Enter(string.Format("_PromptInfo_Info#{0}#",content));
        Button promptbtn = errorGame.transform.GetChild(2).GetComponent<Button>();
        // When isDestroy is false the button ends the session through the SDK and quits; when true
        // it only hides the prompt. Each call adds a listener to the window just shown.
        promptbtn.onClick.AddListener(() =>
			{
				if (!isDestroy)
				{
					SdkManage.SdkBridgeSame.GameExit();
					Application.Quit();
				}
				else
				{
					errorGame.gameObject.SetActive(false);
				}
			});
    }

	private void LaodErrorScence(string level){
	}

	/// <summary> 服务器返回错误码,处理提示 </summary>
	public void ErrorSmgPrompt(int serverErrEnode,Transform parent = null,string errContent = null)
	{
		mParent = parent;
		
        if (errContent != null) {
		    ErrorInfoShow(errContent);
		    return;
        }
		switch(serverErrEnode) {
			case -2: // 次reslut:2，Json数据解析失败
			break;
			case -1: // 网络连接超时
				ErrorInfoShow(Singleton<Language>.Instance.Get("21192"));
			break;

			case 10001: // 未知错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21193"));
			break;
			case 10002: // 非法请求
				ErrorInfoShow(Singleton<Language>.Instance.Get("21194"));
			break;
			
			case 19001: // 登录失效
				ErrorInfoShow(Singleton<Language>.Instance.Get("21195"));
			break;
			case 19002:// uid不能为空
				ErrorInfoShow(Singleton<Language>.Instance.Get("21196"));
			break;
			case 19003:// 平台认证错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21197"));
			break;
			case 19101: // 未知的平台
				ErrorInfoShow(Singleton<Language>.Instance.Get("21198"));
			break;
			case 19102: // 登录错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21199"));
			break;

			case 20001:	// 台词有误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21200"));
			break;
			case 20002:	//故事段开始错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21201"));
			break;
			case 20003:	//故事段结束错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21202"));
			break;
			case 20004:	//玩家操作错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21203"));
			break;
			case 20005:	//玩家操作次数信息错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21204"));
			break;
			case 20006:	//选项有误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21205"));
			break;
			case 20007:	//选项保存错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21206"));
			break;
			case 20008:	//故事段没有获得目标
				ErrorInfoShow(Singleton<Language>.Instance.Get("21207"));
			break;
			case 20009:	//发送故事段台词请求出错
				ErrorInfoShow(Singleton<Language>.Instance.Get("21208"));
			break;
			case 20010:	//发送玩家操作请求出错
				ErrorInfoShow(Singleton<Language>.Instance.Get("21209"));
			break;
			case 20011:	//发送玩家操作请求出错
				ErrorInfoShow(Singleton<Language>.Instance.Get("21210"));
			break;
			case 20012:	//您还没有收集到此礼物
				ErrorInfoShow(Singleton<Language>.Instance.Get("21211"));
			break;

			case 90001:	// 升级失败
				ErrorInfoShow(Singleton<Language>.Instance.Get("21212"));
			break;
			case 90002:	// 当前等级未知
				ErrorInfoShow(Singleton<Language>.Instance.Get("21213"));
			break;
			case 90003:	// 当前章节为解锁
				ErrorInfoShow(Singleton<Language>.Instance.Get("21214"));
			break;
			case 90004:	// 目标未设定
				ErrorInfoShow(Singleton<Language>.Instance.Get("21215"));
			break;
			case 90005:	// 请求参数错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21216"));
			break;
			case 90006:	// 未知cmd
				ErrorInfoShow(Singleton<Language>.Instance.Get("21217"));
			break;
			case 90007:	//暂无数据
				ErrorInfoShow(Singleton<Language>.Instance.Get("21218"));
			break;
			case 90008:	//任务不存在
				ErrorInfoShow(Singleton<Language>.Instance.Get("21219"));
			break;
			case 90009:	//需求不达标
				ErrorInfoShow(Singleton<Language>.Instance.Get("21220"));
			break;
			case 90010:	//存在进行中的任务
				ErrorInfoShow(Singleton<Language>.Instance.Get("21221"));
			break;
			case 90011:	//不存在进行中的任务
				ErrorInfoShow(Singleton<Language>.Instance.Get("21222"));
			break;
			case 90012:	//任务未完成
				ErrorInfoShow(Singleton<Language>.Instance.Get("21223"));
			break;
			case 90013:	//任务已完成
				ErrorInfoShow(Singleton<Language>.Instance.Get("21224"));
			break;
			case 90014:	//任务已公布
				ErrorInfoShow(Singleton<Language>.Instance.Get("21225"));
			break;
			case 90015:	//任务未公布
				ErrorInfoShow(Singleton<Language>.Instance.Get("21226"));
			break;
			case 90016:	//无任务可以接受
				ErrorInfoShow(Singleton<Language>.Instance.Get("21227"));
			break;

			case 80001:	// 购买信息错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21228"));
			break;
			case 80002:	// 支票错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21229"));
			break;
			case 80003:	// 支票不存在
				ErrorInfoShow(Singleton<Language>.Instance.Get("21230"));
			break;
			case 80004:	// 定义的兑换区间错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21231"));
			break;
			case 80005:	// 输入的货币数量错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21232"));
			break;
			case 80006:	// 兑换过程中出现错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21233"));
			break;
			case 80007:	// 支票了比兑换的多
				ErrorInfoShow(Singleton<Language>.Instance.Get("21234"));
			break;
			case 80008:	// 获取支票数量错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21011"));
			break;
			case 80009:	// 获取喇叭数量错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21235"));
			break;
			case 80010:	// 订单不存在
				ErrorInfoShow(Singleton<Language>.Instance.Get("21236"));
			break;
			case 80011:	// 订单已经验证，请勿重复验证
				ErrorInfoShow(Singleton<Language>.Instance.Get("21237"));
			break;
			case 80012:	// 验签失败
				ErrorInfoShow(Singleton<Language>.Instance.Get("21238"));
			break;
			case 80013:	// 参数错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21239"));
			break;
			case 80014:	//支票兑换状态保存失败
				ErrorInfoShow(Singleton<Language>.Instance.Get("21240"));
			break;
			case 80015:	//已开启天赋
				ErrorInfoShow(Singleton<Language>.Instance.Get("21437"));
			break;

			case 70001:	// 购买信息错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21241"));
			break;
			case 70002:	// 礼物不存在
				ErrorInfoShow(Singleton<Language>.Instance.Get("21242"));
			break;
			case 70003:	// 礼物道具不足
				ErrorInfoShow(Singleton<Language>.Instance.Get("21243"));
			break;
			case 70004:	// 发送礼物参数错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21244"));
			break;
			case 70005:	// 引导 提示 结果解析错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21245"));
			break;
			case 70006:	// 更新 玩家 物品列表 的 结果错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21246"));
			break;
			case 70008:	// 发送礼物参数错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21247"));
			break;
			case 70009:	// 引导 提示 结果解析错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21248"));
			break;
			case 70010:	// 更新 玩家 物品列表 的 结果错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21249"));
			break;
			case 70011:	// 无红点需要领取
				ErrorInfoShow(Singleton<Language>.Instance.Get("21250"));
			break;

			case 74004: // 时限性礼物已过期
				ErrorInfoShow(Singleton<Language>.Instance.Get("21251"));
			break;
			case 100001: // 时限性礼物已过期
				ErrorInfoShow(Singleton<Language>.Instance.Get("21252"));
			break;
			case 100002: // 时限性礼物已过期
				ErrorInfoShow(Singleton<Language>.Instance.Get("21253"));
			break;

			case 61005: // 该广告已经领取，不能重复领取
				ErrorInfoShow(Singleton<Language>.Instance.Get("21254"));
			break;
			case 61004: // 广告内容以 领取完
				ErrorInfoShow(Singleton<Language>.Instance.Get("21255"));
			break;
			case 61007: // 广告视频未验证
				ErrorInfoShow(Singleton<Language>.Instance.Get("21256"));
			break;
			case 62001: // 红点礼物已领取错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21257"));
			break;
			case 789001: // 一键闯关： 无法一键闯关
				ErrorInfoShow(Singleton<Language>.Instance.Get("21258"));
			break;
			case 789002: // 一键闯关： 挂机上线 结算
				ErrorInfoShow(Singleton<Language>.Instance.Get("21259"));
			break;
			case 65002: // 礼物 喇叭 输入错误
				ErrorInfoShow(Singleton<Language>.Instance.Get("21260"));
			break;
			case 63005: // 时限性礼物已经领取
				ErrorInfoShow(Singleton<Language>.Instance.Get("21261"));
			break;
			case 64001: // 截屏分享的内容为空
				ErrorInfoShow(Singleton<Language>.Instance.Get("21262"));
			break;
			case 64002: // 截屏分享的图片为空或者图片过大
				ErrorInfoShow(Singleton<Language>.Instance.Get("21263"));
			break;
			case 64003: // 截屏分享的 type 不是1有2
				ErrorInfoShow(Singleton<Language>.Instance.Get("21264"));
			break;
			case 63001: //没有任何时限性礼物到期
				ErrorInfoShow(Singleton<Language>.Instance.Get("21265"));
			break;
			case 100003: //爱心领取数量不合法
				ErrorInfoShow(Singleton<Language>.Instance.Get("21266"));
			break;
			case 66001: //成长礼包未购买
				ErrorInfoShow("成长礼包为购买");
			break;
			case 66002: //领取等级不足
				ErrorInfoShow("领取等级不足");
			break;
			case 66003: //该档等级奖励已经领取
				ErrorInfoShow("该档等级奖励已经领取");
			break;
			case 66004: //成长礼包不存在
				ErrorInfoShow("成长礼包不存在");
			break;
			case 66005: //该挡奖励不存在
				ErrorInfoShow("该挡奖励不存在");
			break;
		}
	}
	#endregion
		
	/// <summary>
	/// Searched for in the text of a -1 response, so a failed request whose body carries one of
	/// these results is handled like the matching code.
	/// </summary>
	public static readonly string result_70002 = "result: 70002";
	public static readonly string result_74001 = "result: 74001";

	private static HttpLoop m_Instance;
	public static HttpLoop Instance { get {return m_Instance; } }
	/// <summary>
	/// A second HttpLoop destroys its own component and leaves the existing instance registered,
	/// so Instance keeps referring to the working object.
	/// </summary>
	void Awake()
	{
		if(m_Instance != null && m_Instance != this) {
			Destroy(this);
		} else {
			m_Instance = this;
			// Only the registered instance sets the frame-rate target.
			Application.targetFrameRate = 45;
		} 
	}

	void Update(){

		// Errors are dispatched before polling, and at most one completed request is handled per
		// frame.
		HttpPublishClient.DispatchAllErrorMsg();
		HttpPublishClient existRequests = HttpPublishClient.Loop();
		
		if(existRequests != null && existRequests.ReceiceCall != null){	

			// Codes 70002, 74001 and 74000 skip the callback and are handled below. For -1 the
			// message text decides, and every other code, including 0, reaches the callback with
			// the message and code.
			switch(existRequests.Error){
				case 74001:
				case 70002:
					isServer = existRequests.Error;
				break;
				case 74000:
					isServer = existRequests.Error;
				break;
				case -1:
					if(existRequests.Messages.IndexOf(result_70002) >= 0) {
						isServer = 70002;
					}
					else if(existRequests.Messages.IndexOf(result_74001) >= 0) {
						isServer = 74001;
					}
					else {
						existRequests.ReceiceCall.Invoke(existRequests.Messages,existRequests.Error);
					}
				break;
				default:
					existRequests.ReceiceCall.Invoke(existRequests.Messages,existRequests.Error);
				break;
			}
		}
		// isServer is cleared before use, so each fatal response opens one prompt. existRequests
		// is non-null here because isServer is only set above, in this same frame.
		if(isServer != 0) {
			int errorX = isServer;
			isServer = 0;

				
			Debug.Log(existRequests.Messages);
			// Spaces become non-breaking U+00A0 characters before Regex.Unescape turns escape
			// sequences into characters. str is parsed only for 74000 and 70002, which read
			// data.msg.
			string msgX = existRequests.Messages.Replace(" ", "\u00A0");

			string str = System.Text.RegularExpressions.Regex.Unescape(msgX);

			switch(errorX) {
				case 74000:
					msgX = (string)JSONNode.Parse(str)[HttpKeys.Key_data]["msg"];
					if(NoticeUIForm.Inistance != null) {
						NoticeUIForm.Inistance.isSending = 3;
					}
				break;
				case 70002:
					msgX = (string)JSONNode.Parse(str)[HttpKeys.Key_data]["msg"];
					if(NoticeUIForm.Inistance != null) {
						NoticeUIForm.Inistance.isSending = 3;
					}
				break;
				case 74001:
					msgX = Singleton<Language>.Instance.Get("21418"); // 服务器已关闭
				break;
				default:
					msgX = Singleton<Language>.Instance.Get("21419")+errorX;
				break;
			}
			// The second argument is false for all three codes isServer can hold, so this prompt's
			// button quits the application.
			ErrorInfoExit(msgX, (errorX == 70002 || errorX == 74001 || errorX == 74000)? false :true);
			
		}	
	}

	private int isNetServer = 0;

	private int isFirstHeart = 0;
	/// <summary>
	/// The first heartbeat goes out in the first frame with a token other than Login while not
	/// under maintenance, and later ones follow every 300 s of Time.time, e.g. first at 12 s, next
	/// at 312 s or later. The timer restarts even when nothing is sent. isNetServer changes only in
	/// HeardBeatTime, so once a reply sets it to 1, no further heartbeats are sent and it cannot
	/// return to 0.
	/// </summary>
	void LateUpdate()
	{
		if(Time.time - nHeartTime >= 300.0f && isFirstHeart == 1) {
			nHeartTime = Time.time;
			if(HttpPublishClient.Token != "Login" && isNetServer == 0) {
				HeardBeat heartBeat = new HeardBeat(HttpPublishClient.Token);
				HttpPublishClient heart = new HttpPublishClient(JsonUtility.ToJson(heartBeat)
				, "heart_beat", HeardBeatTime);
			}
		}
		else if(isFirstHeart == 0) {
			if(HttpPublishClient.Token != "Login" && isNetServer == 0) {
				isFirstHeart = 1;
				nHeartTime = Time.time;
				HeardBeat heartBeat = new HeardBeat(HttpPublishClient.Token);
				HttpPublishClient heart = new HttpPublishClient(JsonUtility.ToJson(heartBeat)
				, "heart_beat", HeardBeatTime);
			}
		}
	}

	/// <summary>
	/// Empty content or a nonzero error leaves the token, server time and flags untouched. Server
	/// time is stored before the maintenance check. When is_vindicate is 1, a toast is shown and
	/// neither the broadcast text nor the token is updated. An empty new_token keeps the current
	/// token.
	/// </summary>
	private void HeardBeatTime(string content,int error){
		Debug.Log(content);
		
		if(string.IsNullOrEmpty(content)){
			return;
		}

		if(error != 0){
			return;
		}
		JSONNode heardSJson = JSONNode.Parse(content)[HttpKeys.Key_data];
		
		string token = (string)heardSJson["new_token"];
		string svrTime = (string)heardSJson["server_time"];
		ServerTime.SetServerTime(svrTime);
		isNetServer = heardSJson["is_vindicate"].AsInt;
		if(isNetServer == 1) {
			ErrorInfoShow(Singleton<Language>.Instance.Get("21420"));
			return;
		}
		TrumprtUIWindows.SmgCtx = (string)heardSJson["big_horn"];
		if(string.IsNullOrEmpty(token)){
			return;
		}
		
		HttpPublishClient.Token = token;
	} 
}

public class PlayInfo{
	public string uid; // 用户id
}

/// <summary>
/// Body of the heart_beat request, serialized by JsonUtility.ToJson in LateUpdate and built from
/// the current HttpPublishClient.Token.
/// </summary>
[Serializable]
public class HeardBeat : SerializeMode
{
	public string token;

	public HeardBeat(string _token)
	{
		Set();
		token = _token;
	}
}
}
