/*
 * Bridges the game to two native Android classes: one for device, notification, share and picture
 * calls, the other for login, role and payment SDK calls. A single persistent AppBridge creates
 * both classes in Awake, so every wrapper method depends on Awake having run first. Native
 * messages arrive as text of the form type:payload. OnAppMsg splits them at the first colon and
 * passes each to the handler stored for that type. For payments, SDKPayInfo flattens the request
 * into key:value pairs joined by '#' before the SDK call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Sdk;
using Game.Sockets;
using static Game.Sdk.SdkManage;

namespace Framework
{
    /// <summary>
    /// CONNECTED has no initializer, so it holds the int default 0. DISCONNECTED is -1.
    /// </summary>
    public class NetState
    {
        public static readonly int DISCONNECTED = -1;
        public static readonly int CONNECTED;
    }

    /// <summary>
    /// These names are matched against the text before the first colon in OnAppMsg; Awake registers
    /// handlers for SDKInit and GameExit only.
    /// </summary>
    public class AppMsg
    {
        public static readonly string SDKInit = "SDKInit";

        public static readonly string AccountLogined = "AccountLogined";

        public static readonly string AccountLoginOut = "AccountLoginOut";

        public static readonly string ErrorLog = "ErrorLog";

        public static readonly string PicturePicked = "PicturePicked";

        public static readonly string Share = "Share";

        public static readonly string GameExit = "GameExit";

        public static readonly string Payment = "Payment";
    }

    public class AppBridge : MonoBehaviour
    {
        /// <summary>
        /// The first Awake to run sets this field. Later copies destroy themselves, so Instance
        /// keeps pointing at that first object.
        /// </summary>
        private static AppBridge instance;
        public static AppBridge Instance { get { return instance; } }
        /// <summary>
        /// Both classes stay null until Awake runs, and every wrapper below calls through one of
        /// them.
        /// </summary>
        public AndroidJavaClass androidApp;
        public AndroidJavaClass androidSdk;

        /// <summary>
        /// Maps a message type to its handler. Each type has at most one handler, because
        /// Dictionary.Add throws ArgumentException on a repeated key.
        /// </summary>
        Dictionary<string, Action<string>> _handlers;

        /// <summary>
        /// Sentinel meaning the device JSON has not been fetched; getDevJson replaces it with the
        /// native result.
        /// </summary>
        string _devjson = "{}";

        void Awake()
        {
            // A second AppBridge removes both its component and its GameObject and skips the setup
            // below.
            if (instance != this && instance != null)
            {
                Destroy(this);
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
            // The dictionary must exist before the two RegisterAppMsg calls. The native classes
            // must exist before HideSplashImage and clearPictureData call into them.
            _handlers = new Dictionary<string, Action<string>>();
            androidApp = new AndroidJavaClass("com.nortevex.szx.lxywq.bt.app.UnityAppBridge");
            androidSdk = new AndroidJavaClass("com.nortevex.szx.lxywq.bt.sdk.UnitySDKBridge");
            RegisterAppMsg(AppMsg.SDKInit, OnSDKInit);
            RegisterAppMsg(AppMsg.GameExit, GameExit);
            HideSplashImage();
            clearPictureData();
        }

        void OnSDKInit(string smg)
        {
            // Expects at least two comma-separated integers; "1,0" gives showUserCenter 1 and
            // resultCode 0. RemoveEmptyEntries drops blank fields, so "1,,0" parses the same way.
            // Fewer fields or non-numeric text throws, as nothing here catches it.
            string[] str = smg.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int showUserCenter = int.Parse(str[0]); //showUserCenter
            int resultCode = int.Parse(str[1]); //resultCode
            // A nonzero code shows a localized prompt, then passes the code back to the SDK
            // through checkOneSDKInitResult.
            if (resultCode!=0)
            {
                Debug.Log("sdk init fail");
                HttpLoop.Instance.ErrorSmgPrompt(0, null, Language.Instance.Get("21154"));
                checkOneSDKInitResult(resultCode);
            }
            else
            {
                // Marks the SDK ready, then posts the device JSON wrapped in DevjsonSDK to
                // activate_game with no reply callback.
                SdkBridgeSame.sdkInit = true;
                //上传激活数据
                new HttpPublishClient(JsonUtility.ToJson(new DevjsonSDK(getDevJson())), "activate_game", null, 1);
            }
        }

        //退出游戏
        private void GameExit(string smg)
        {
            try
            {
                // The second comma field is the exit result; "x,0" gives type 0, which shuts down
                // the SDK and then the game. A missing second field, a non-number or a null
                // payload throws into the catch, which only logs.
                string[] req = smg.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int type = int.Parse(req[1]);
                Debug.Log("GameExit : " + type);
                if (type == 0)
                {
                    androidSdk.CallStatic("sdkExit");
                    SdkBridgeSame.GameExit();
                }
                else
                {
                    Debug.Log("退出游戏失败！");
                }
            }
            catch
            {
                Debug.Log("退出游戏出错！" + smg);
            }
        }

        /// <summary>
        /// Throws if the type already has a handler, and that includes SDKInit and GameExit from
        /// Awake. To replace a handler, unregister the type first.
        /// </summary>
        public void RegisterAppMsg(string type, Action<string> handler)
        {
            _handlers.Add(type, handler);
        }

        /// <summary>
        /// Removing a type that has no handler does nothing.
        /// </summary>
        public void UnRegisterAppMsg(string type)
        {
            Action<string> act;
            if (_handlers.TryGetValue(type, out act))
            {
                _handlers.Remove(type);
            }
        }

        private void OnLaunchAppMsg(string msg)
        {
            OnAppMsg(msg);
        }

        /// <summary>
        /// Splits at the first colon only, so "SDKInit:1,0" gives type SDKInit and payload "1,0",
        /// and later colons stay in the payload. A message with no colon passes a null payload. A
        /// null or empty message, or a type with no handler, is dropped silently.
        /// </summary>
        private void OnAppMsg(string msg)
        {
            Debug.Log("OnAppMsg recevie msg=====>" + msg);

            if (string.IsNullOrEmpty(msg)) return;
            int index = msg.IndexOf(":");
            string type;
            string smg;
            if (index < 0)
            {
                type = msg;
                smg = null;
            }
            else
            {
                type = msg.Substring(0, index);
                smg = msg.Substring(index + 1);
            }
            if (_handlers.ContainsKey(type))
            {
                _handlers[type](smg);
            }
        }

        public string GetMemoryInfo()
        {
            return androidApp.CallStatic<string>("GetMemoryInfo");
        }

        public string getDeviceId()
        {
            string deviceId = null;
            deviceId = androidApp.CallStatic<string>("getDeviceId");
            return deviceId;
        }

        public string GetPackageVersionName()
        {
            string versionName = null;
            versionName = androidApp.CallStatic<string>("getPackageVersionName");
            return versionName;
        }

        /// <summary>
        /// Any exception from the native call yields -1.
        /// </summary>
        public int GetPaltformId()
        {
            int paltform = -1;
            try
            {
                paltform = androidApp.CallStatic<int>("getPaltformId");
            }
            catch
            {
                return -1;
            }
            return paltform;
        }

        /// <summary>
        /// True only when the native call returns exactly 1; any other value, or an exception,
        /// gives false.
        /// </summary>
        public bool GetIsShowCenterId()
        {
            bool showCenter = false;
            try
            {
                int isShow = androidApp.CallStatic<int>("GetShowUserCenter");
                showCenter = isShow == 1;
                return showCenter;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Falls back to -1 when the native call throws.
        /// </summary>
        public int GetPackageVersionCode()
        {
            int versionName = -1;
            try
            {
                versionName = androidApp.CallStatic<int>("getPackageVersionCode");
            }
            catch
            {
                versionName = -1;
            }
            return versionName;
        }

        /// <summary>
        /// The "Unknown" default is overwritten at once by the native result, so it is never
        /// returned. If the call throws, the exception reaches the caller. The other getters here
        /// without a try block behave the same way.
        /// </summary>
        public string GetMobileModel()
        {
            string mobileModel = "Unknown";
            mobileModel = androidApp.CallStatic<string>("getMobileModel");
            return mobileModel;
        }

        public string GetOSVersion()
        {
            string osVersion = "Unknown";
            osVersion = androidApp.CallStatic<string>("getOSVersion");
            return osVersion;
        }

        public long getTotalRam()
        {
            long ram = 0;
            ram = androidApp.CallStatic<long>("getTotalRam");
            return ram;
        }

        public string GetMacAddr()
        {
            string macAddr = "Unknown";
            macAddr = androidApp.CallStatic<string>("getMacAddr");
            return macAddr;
        }

        public int GetMobileNetworkState()
        {
            int state = -1;
            state = androidApp.CallStatic<int>("getMobileNetworkState");
            return state;
        }

        public int getWifiNetworkState()
        {
            int state = -1;
            state = androidApp.CallStatic<int>("getWifiNetworkState");
            return state;
        }

        public void openWifiSetting()
        {
            androidApp.CallStatic("openWifiSetting");
        }

        public void openWirelessSetting()
        {
            androidApp.CallStatic("openWirelessSetting");
        }

        //清空通知
        public void ClearLocalNotification()
        {
            androidApp.CallStatic("clearLocalNotification");
        }

        //开启，关闭通知
        public void ToggleLocalNotification(bool isOn)
        {
            androidApp.CallStatic("toggleLocalNotification", isOn);
        }

        //上传，保存 恢复通知
        public void SaveLocalNotification()
        {
            androidApp.CallStatic("saveLocalNotification");
        }

        //设置别名
        public void SetPushAlias(string alias)
        {
            androidApp.CallStatic("setPushAlias", alias);
        }

        public int getBatteryLevel()
        {
            int Battery = 100;
            Battery = androidApp.CallStatic<int>("getBatteryLevel");
            return Battery;
        }

        public void login()
        {
            Debug.Log("login:Start");
            androidSdk.CallStatic("login");
        }
        public void loginOut()
        {
            androidSdk.CallStatic("loginOut");
        }
        public void showUserCenter()
        {
            androidSdk.CallStatic("showUserCenter");
        }

        /// <summary>
        /// Fetches once and caches the result. A native result of exactly "{}" counts as not
        /// fetched, so the native call repeats next time. A null result is kept and returned from
        /// then on.
        /// </summary>
        public string getDevJson()
        {
            if (_devjson != "{}")
            {
                return _devjson;
            }
            _devjson = androidSdk.CallStatic<string>("getDevJson");
            return _devjson;
        }

        public void startPickPicture()
        {
            androidApp.CallStatic("startPickPicture");
        }

        public byte[] pickPictureData(string reportImagePath = "")
        {
            return androidApp.CallStatic<byte[]>("pickPictureData");
        }

        public void clearPictureData()
        {
            androidApp.CallStatic("clearPictureData");
        }

        public void openShare(string title, string content, string img, string shareurl)
        {
            Debug.Log(string.Format("title:\t{0}\ncontent:\t{1}\nimg:\t{2}\nurl:\t{3}", title, content, img, shareurl));
            androidApp.CallStatic("openShare", content, title, img, shareurl);
        }

        public void checkOneSDKInitResult(int status)
        {
            androidSdk.CallStatic("checkOneSDKInitResult", status);
        }

        public void showBBSpage()
        {
            androidSdk.CallStatic("showBBSpage");
        }

        public void createRole(string info)
        {
            Debug.Log(info);
            androidSdk.CallStatic("createRole", info);
        }

        public void enterGame(string info)
        {
            Debug.Log(info);
            androidSdk.CallStatic("enterGame", info);
        }
        public void upgradRole(string info)
        {
            Debug.Log(info);
            androidSdk.CallStatic("upgradRole", info);
        }

        /// <summary>
        /// Native failures are caught and only logged, so the caller continues.
        /// </summary>
        public void DownDataParams(string eventId, string reason, string totalSize, string second, string rate, string fileName, string fileSize)
        {
            Debug.Log(string.Format("{0},{1},{2},{3},{4}", eventId, reason, totalSize,second,rate,fileName,fileSize));
            try
            {
                androidApp.CallStatic("DownDataParams", eventId, reason, totalSize, second, rate, fileName, fileSize);
            }
            catch
            {
                Debug.Log("SDK DownDataParams 调用出错");
            }
        }

        /// <summary>
        /// serId becomes the zone inside extStr and shopId becomes goodsId. Only the product name
        /// is passed on, so the remaining SDKPayInfo defaults apply: callback text, pay type 0, one
        /// coin and rate 10.
        /// </summary>
        public void recharge(long orderNumber, long uid, int money, string outOrderNo, int serId,int shopId, string productName = "钻石充值")
        {

            SDKPayInfo info = new SDKPayInfo(uid, money, outOrderNo, serId, shopId, productName: productName);
            androidSdk.CallStatic("recharge", info.ToSDKInfo());
            Debug.Log("payInfo");
        }

        public void HideSplashImage()
        {
            androidApp.CallStatic("hideSplashImage");
        }

        public void submitData(string info)
        {
            Debug.Log("SubmitData:" + info);
            androidSdk.CallStatic("submitData", info);
        }

        /// <summary>
        /// Returns the address unchanged.
        /// </summary>
        public string CheckIsNeedConvertToIPV6(string ipAddr)
        {
            return ipAddr;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsIphoneX()
        {
            bool isiphonex = false;
            return isiphonex;
        }
    }


    
    /// <summary>
    /// JsonUtility serializes the public devjson field. The posted body is one object whose devjson
    /// member holds the device JSON text as an escaped string.
    /// </summary>
    [Serializable]
    public class DevjsonSDK
    {
        public string devjson;
        public DevjsonSDK(string str)
        {
            devjson = str;
        }
    }

    /// <summary>
    /// Payment request for the Android SDK; every value is fixed in the constructor and read-only
    /// afterwards.
    /// </summary>
    public class SDKPayInfo
    {
        #region key

        public static string SRoleId = "roleId";
        public static string SCallBackStr = "callBackStr";
        public static string SMoney = "money";
        public static string SPayType = "payType";
        public static string SProductName = "productName";
        public static string SRate = "rate";
        public static string SGameGold = "gameGold";
        public static string SExtStr = "extStr";
        public static string SOutOrderNo = "outOrderNo";
        public static string SGoodsId = "goodsId";
        public static string SCoinsAmount = "coinsAmount";

        #endregion key

        /// <summary>
        /// Each pair is rendered as key:value.
        /// </summary>
        private static string StrFormat = "{0}:{1}";

        public SDKPayInfo(long roleId, int money, string outOrderNo, int zoneId, int gId,
            string callBackStr = "defaultCallback",
            int payType = 0, int payNum = 1, string productName = "钻石充值", int rate = 10, string gameGold = "钻石"
            )
        {
            this.roleId = roleId;
            this.callBackStr = callBackStr;
            this.money = money;
            this.payType = payType;
            this.productName = productName;
            this.rate = rate;
            this.gameGold = gameGold;
            // The zone id is stored as text; zoneId 3 gives extStr "zoneId=3".
            this.extStr = "zoneId=" + zoneId;
            this.outOrderNo = outOrderNo;
            this.goodsId = gId;
            this.coinsAmount = payNum;
        }

        /// <param name="roleId">角色ID</param>
        public long roleId { get; private set; }

        /// <param name="callBackStr">支付回调透传参数</param>
        public string callBackStr { get; private set; }

        /// <param name="money">支付金额 单位:元</param>
        public int money { get; private set; }

        /// <param name="productName">商品名称</param>
        public string productName { get; private set; }

        /// <param name="rate">兑换比例 1元等于几个物品</param>
        public int rate { get; private set; }

        /// <param name="gameGold">物品名称（如钻石、满贯）</param>
        public string gameGold { get; private set; }

        /// <param name="extStr">额外字段 举例:区服信息 扩展使用 "serverName=zh001"</param>
        public string extStr { get; private set; }

        /// <param name="orderNo">订单号</param>
        public string outOrderNo { get; private set; }

        /// <param name="goodsId">物品ID</param>
        public int goodsId { get; private set; }

        /// <param name="coinsAmount">单个物品的数量</param>
        public int coinsAmount { get; private set; }
        public int payType { get; private set; }

        #region toinfo

        /// <summary>
        /// Joins eleven key:value pairs with '#', with payType fourth rather than in property
        /// order. Example: roleId 42, money 6, zone 3, order A1, goodsId 7 and the defaults give
        /// "roleId:42#callBackStr:defaultCallback#money:6#payType:0#productName:...#rate:10#gameGold:...#extStr:zoneId=3#outOrderNo:A1#goodsId:7#coinsAmount:1".
        /// The string is logged before it is returned.
        /// </summary>
        public string ToSDKInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(string.Format(StrFormat, SRoleId, roleId));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SCallBackStr, callBackStr));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SMoney, money));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SPayType, payType));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SProductName, productName));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SRate, rate));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SGameGold, gameGold));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SExtStr, extStr));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SOutOrderNo, outOrderNo));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SGoodsId, goodsId));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SCoinsAmount, coinsAmount));

            string info = sb.ToString();
            Debug.Log(info);
            return info;
        }

        #endregion toinfo
    }

    /// <summary>
    /// 封装ios所用支付参数对象
    /// </summary>
    public class SDKIOSPayInfo
    {
        #region key

        public static string SRoleId = "BT_PAY_ROLEID";
        public static string SRoleName = "BT_PAY_ROLENAME";
        public static string SRoleLevel = "BT_PAY_ROLEVEL";
        public static string SServerId = "BT_PAY_SERVERID";
        public static string SServerName = "BT_PAY_SERVERNAME";
        public static string SMoney = "BT_PAY_MONEY";
        public static string SCallBackInfo = "BT_PAY_CALLBACKINFO";
        public static string SGoodsDesc = "BT_PAY_GOODSDESC";
        public static string SGoodsId = "BT_PAY_GOODSID";
        public static string SAppleProductId = "BT_PAY_APPLEPRODUCT_ID";
        public static string SEXSTR = "BT_PAY_EXSTR";
        public static string SOutOrderNo = "BT_PAY_OUTORDERNO";

        #endregion key

        private static string StrFormat = "{0}:{1}";

        /// <summary>
        /// exStr is built from serverId the same way SDKPayInfo builds extStr; serverId 5 gives
        /// "zoneId=5".
        /// </summary>
        public SDKIOSPayInfo(long roleId, string roleName, int roleLevel, int serverId, string serverName, int money, int goodsId, string appleProductId, string outOrderNo,
           string callBackStr = "defaultCallback",
           string goodsDesc = "tuntianjiGoods"
           )
        {
            this.roleId = roleId;
            this.roleName = roleName;
            this.roleLevel = roleLevel;
            this.serverId = serverId;
            this.serverName = serverName;
            this.money = money;
            this.callBackStr = callBackStr;
            this.goodsDesc = goodsDesc;
            this.goodsId = goodsId;
            this.appleProductId = appleProductId;
            this.exStr = "zoneId=" + serverId;
            this.outOrderNo = outOrderNo;
        }

        /// <param name="roleId">角色ID</param>
        public long roleId { get; private set; }

        /// <param name="roleName">角色名称</param>
        public string roleName { get; private set; }

        /// <param name="roleLevel">角色等级</param>
        public int roleLevel { get; private set; }

        /// <param name="serverId">区服ID</param>
        public int serverId { get; private set; }

        /// <param name="serverName">区服名字</param>
        public string serverName { get; private set; }

        /// <param name="money">支付金额 单位:元</param>
        public int money { get; private set; }

        /// <param name="callBackStr">透传字段</param>
        public string callBackStr { get; private set; }

        /// <param name="goodsDesc">商品描述</param>
        public string goodsDesc { get; private set; }

        /// <param name="goodsId">商品ID</param>
        public int goodsId { get; private set; }

        /// <param name="appleProductId">苹果唯一产品ID</param>
        public string appleProductId { get; private set; }

        /// <param name="exStr">额外字段 举例:区服信息 扩展使用 "serverName=zh001"</param>
        public string exStr { get; private set; }

        /// <param name="orderNo">订单号</param>
        public string outOrderNo { get; private set; }

        #region toinfo

        /// <summary>
        /// Uses the same '#'-joined key:value layout as SDKPayInfo, but with twelve pairs under the
        /// BT_PAY_ key names, ending with the order number.
        /// </summary>
        public string ToSDKInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(string.Format(StrFormat, SRoleId, roleId));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SRoleName, roleName));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SRoleLevel, roleLevel));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SServerId, serverId));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SServerName, serverName));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SMoney, money));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SCallBackInfo, callBackStr));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SGoodsDesc, goodsDesc));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SGoodsId, goodsId));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SAppleProductId, appleProductId));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SEXSTR, exStr));
            sb.Append("#");
            sb.Append(string.Format(StrFormat, SOutOrderNo, outOrderNo));

            string info = sb.ToString();
            Debug.Log(info);
            return info;
        }

        #endregion toinfo
    }
}
