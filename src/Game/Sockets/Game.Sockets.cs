/*
 * Drives the client's HTTP traffic with the game server and the startup sequence that finds that
 * server. HttpPublishClient encrypts a payload, POSTs it to a base address plus a command name,
 * and on the response thread decrypts the reply and reads its result code. It then parks itself in
 * a synchronized queue that main-thread code takes through Loop. Failures go to a second queue,
 * which DispatchAllErrorMsg turns into Hand_ErrorWebRequest events. HttpServerIp chains the
 * startup requests: server address, OBB check, version check, then announcement. HttpPlayInfo
 * requests player data and the continue-chapter state together and copies the reply into shared
 * user, NPC, VIP and SDK state.
 */
using Game.ModleMate;
using Game.NetMoudle.HttpTcp;
using static Game.Sdk.SdkManage;
using Game.Tool;
using Game.UserData;
using Framework;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using UnityEngine;

namespace Game.Sockets
{
    /// <summary>
    /// Sends get_player_data and continue_chapter at construction. It uses counter as a two-way
    /// handshake, so whichever reply is handled second sets isHttpPlayer; isHttpPlayer is true only
    /// after both replies are handled.
    /// </summary>
    public class HttpPlayInfo
    {
        /// <summary>
        /// Captured when the object is built, so every write below goes to this UserPlayer
        /// instance.
        /// </summary>
        private UserPlayer user = UserPlayer.Instance;
        /// <summary>
        /// CONTINUE and PLAYERINFO are the values counter takes when the continue-chapter reply or
        /// the player-data reply is handled first; 0 means neither has arrived yet.
        /// </summary>
        public const int CONTINUE = 1;
        public const int PLAYERINFO = 2;
        private int counter = 0;
        public static bool isDanceEnter = false;

        /// <summary>
        /// Clears isHttpPlayer and fires both requests without waiting, so their callbacks can run
        /// in either order. Both requests carry the same payload, which holds only the uid.
        /// </summary>
        public HttpPlayInfo()
        {
            isHttpPlayer = false;
            PlayInfo info = new PlayInfo();
            info.uid = user.uid;
            new HttpPublishClient(JsonUtility.ToJson(info), "get_player_data", RegisterSmg);
            // mMainShow is replaced with a fresh 17-slot array before either reply can be handled.
            MianMenu.mMainShow = new int[17];
            Debug.Log(JsonUtility.ToJson(info));
            //继续挑战
            new HttpPublishClient(JsonUtility.ToJson(info), "continue_chapter", RegisterContinueTest);
        }
        public bool isHttpPlayer {
            get;
            set;
        }

        /// <summary>
        /// Passes the reply and a success flag to CountionDance even when error is nonzero, so a
        /// failed continue request still counts toward readiness. Trace: if player data came first,
        /// counter is 2 and this call sets isHttpPlayer; otherwise counter becomes 1 and
        /// RegisterSmg completes the handshake.
        /// </summary>
        private void RegisterContinueTest(string smg,int error)
        {
            ModleMate.CountionDance.ContinueChapterSmg(smg, error == 0);
            if (counter == 2)
            {
                isHttpPlayer = true;
            }
            else
            {
                counter = CONTINUE;
            }
        }

        /// <summary>
        /// Applies the get_player_data reply to shared state. On a nonzero error it only advances
        /// the handshake and returns, leaving all earlier player values as they were.
        /// </summary>
        private void RegisterSmg(string smg, int error)
        {
            Debug.Log("<color=#ff0ad0>获取玩家信息:</color>" + error);
            Debug.Log(smg);
            if (error != 0)
            {
                if (counter == CONTINUE)
                {
                    isHttpPlayer = true;
                }
                else
                {
                    counter = PLAYERINFO;
                }
                return;
            }
            // Every field read below comes from the data member of the parsed reply.
            JSONNode data = JSONNode.Parse(smg)[HttpKeys.Key_data];

            JSONNode cloth = data[HttpKeys.Key_clothlist];
            if (cloth != null)
            {
                // Each key of clothlist is a cloth id holding num and is_enchanted. ClothTotal
                // counts every key, including keys skipped below, while ClothPlayerList is cleared
                // and rebuilt from the kept ones.
                JSONClass cothJson = (JSONClass)cloth;
                string[] clothKeys = cothJson.Keys();
                user.ClothPlayerList.Clear();
                user.ClothTotal = clothKeys.Length;
                for (int i = 0; i < clothKeys.Length; i++)
                {
                    int id = 0;
                    if (int.TryParse(clothKeys[i], out id))
                    {
                        int cloth_id = cothJson[clothKeys[i]]["num"].AsInt;
                        int enchanted = cothJson[clothKeys[i]]["is_enchanted"].AsInt;
                        // An item is kept only when num is above zero and its id is none of
                        // ClothModle.ID_1 to ID_4. Example: key 1203 with num 2 and is_enchanted 1
                        // is added and passed to listClothesUpdata with count 2 and the enchanted
                        // flag true.
                        if (cloth_id > 0 && id != ClothModle.ID_1 && id != ClothModle.ID_2 && id != ClothModle.ID_3 && id != ClothModle.ID_4)
                        {
                            user.ClothPlayerList.Add(id);
                            user.listClothesUpdata(id, cloth_id, false, enchanted != 0, true);
                        }
                    }
                }
                Debug.Log("数量：" + user.ClothPlayerList.Count);
            }
            //NPC属性
            JSONNode json_npc = data["npc"];
            // The npc object is keyed by NPC id, and its keys are applied in order.
            JSONClass npc = (JSONClass)json_npc;
            string[] npckey = npc.Keys();
            NpcModleMgr npcmodle = Singleton<NpcModleMgr>.Instance;
            if (npckey != null)
            {
                int count = npcmodle.Npc.Count;
                // count is the smaller of the two sizes. Example: 5 known NPC models and 7 reply
                // keys apply only the first 5 keys.
                if (npckey.Length < count)
                    count = npckey.Length;
                for (int i = 0; i < count; i++)
                {
                    NpcModle npc_modle = npcmodle.GetNpcModle(npckey[i]);
                    // An exception while filling one NPC is swallowed, and the loop moves on to
                    // the next key.
                    try
                    {
                        JSONNode list = npc[npckey[i]];
                        npc_modle.upexp = list[HttpKeys.Key_upexp].AsInt;
                        npc_modle.curr_exp = list[HttpKeys.Key_currentexp].AsInt;
                        npc_modle.Npc_Favor = list[HttpKeys.Key_favorlevel].AsInt;
                        npc_modle.level = list[HttpKeys.Key_favor].AsInt;
                    }
                    catch
                    {

                    }
                }
            }
            IconModleMgr.Intante.ReaderData();

            //玩家数据
            UIWindowTeam.isTeam = data["get_support_gift"].AsInt;
            user.Coin = data[HttpKeys.Key_coin].AsInt;
            user.Masonry = data[HttpKeys.Key_diamond].AsInt;
            user.Level = data[HttpKeys.Key_level].AsInt;
            user.Current_exp = data[HttpKeys.Key_exp].AsInt;
            // Level must be assigned before this line. The reply's exp is reduced by
            // GameExp.GetUpGameExp for that level, so Current_exp holds only the experience beyond
            // that amount.
            user.Current_exp -= GameExp.GetUpGameExp(user.Level);
            user.Power = data[HttpKeys.Key_power].AsInt;
            user.Ingot = data[HttpKeys.Key_MoneyEnchant].AsInt;
            user.PowerMax = data[HttpKeys.Key_powermax].AsInt;
            user.Head = data["portrait"].AsInt;//头像
            user.Nick = data["nickname"];

            user.IsShare = data["refresh"]["share_clothing_is_refresh"].AsInt;
            Debug.Log(data["refresh"]);
            // Buy counts used so far come from refresh; the matching caps are computed from
            // UserVip below.
            PlayerInfo.powerBuyCount = data["refresh"]["power_reset_chance"].AsInt;
            UserVip.Instance.VipLevel = data["vip"]["level"].AsInt;
            UserVip.Instance.RMBexp = data["vip"]["exp"].AsInt;
            UserVip.Instance.Last_Refresh_Time = data["vip"]["last_refresh_time"];

            // Both totals depend on VipLevel, so they must be computed after VipLevel is assigned
            // above.
            PlayerInfo.powerBuyTotal = UserVip.Instance.GetTotalCount(UserVip.Instance.Power, UserVip.Instance.VipLevel);
            PlayerInfo.coinBuyTotal = UserVip.Instance.GetTotalCount(UserVip.Instance.Coin, UserVip.Instance.VipLevel);
            PlayerInfo.coinBuyCount = data["refresh"]["buy_coin_times"].AsInt;
            Debug.Log(" PlayerInfo.coinBuyTotal:" + PlayerInfo.coinBuyTotal);
            Debug.Log("  PlayerInfo.coinBuyCount:" + PlayerInfo.coinBuyCount);
            user.infoContent = data["self_introduction"];
            SDKGAMEInfo.loginTime = data["last_login"]["time"];
            DateTime gameRoleCreateTime;
            DateTime.TryParse(data["create_time"], out gameRoleCreateTime);
            // Converts the creation time to whole seconds since the Unix epoch: 621355968000000000
            // is the tick count at the epoch, and 10000000 ticks make a second. If TryParse fails,
            // the default DateTime goes through the same formula.
            long cureentTime = (gameRoleCreateTime.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
            Debug.Log("Time:++++++++++++++++++++++++++++++" + cureentTime);
            SDKGAMEInfo.registerTime = cureentTime.ToString();
            List<ClothModle> autochange = new List<ClothModle>();
            // Clothes listed under dress 0 cloth_list become ClothFreeChangeList. Keys that parse
            // to 0, or that have no ClothModle, are skipped, and the new list replaces the old one
            // rather than merging with it.
            JSONClass dressStrageData = (JSONClass)data["dress"]["0"]["cloth_list"];
            string[] strageIDArr = dressStrageData.Keys();
            for (int i = 0, max = strageIDArr == null ? 0 : strageIDArr.Length; i < max; i++)
            {
                string changId = strageIDArr[i];

                Debug.Log("镜子里的服装　：　" + changId);
                int ChageId = FontTool.tryParse(changId);
                if (ChageId == 0) continue;
                ClothModle chageCloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(ChageId);
                if (chageCloth != null)
                {
                    autochange.Add(chageCloth);
                }
            }
            user.ClothFreeChangeList = autochange;
            // Same handshake as in RegisterContinueTest. It runs only after the core player fields
            // are set; the head sprite, posters and SDK entry still follow in this same call.
            if (counter == CONTINUE)
            {
                isHttpPlayer = true;
            }
            else
            {
                counter = PLAYERINFO;
            }

            // The head sprite is picked by name from the loaded head sheet. Example: portrait 3
            // selects head_3.
            Sprite head = HttpInitCreat.LoadPackerSprite(Resources.LoadAll("UI/PalyerInfo/Head"), "head_" + user.Head);
            PlayerInfoPlane.HeadSpr = head;


            // poster_list is an array of ids appended to deskposterlist; that list is not cleared
            // first.
            JSONNode data1 = data["poster_list"];
            for (int i = 0, max = data1.Count; i < max; i++)
            {
                user.deskposterlist.Add(data1[i].AsInt);
            }

            // Keeps a single TCobj host: HttpClientTrees is attached only when no object with that
            // name exists.
            if (UnityEngine.GameObject.Find("TCobj") == null)
            {
                new GameObject("TCobj").AddComponent<HttpClientTrees>();
            }
            Debug.Log("Nick Name:   " + UserPlayer.Instance.Nick);
            // EnterGame is reported to the SDK only when the reply carried a non-empty nickname.
            if (!string.IsNullOrEmpty(UserPlayer.Instance.Nick))
            {
                SdkBridgeSame.EnterGame();
            }
        }
    }

    public class HttpPublishError
    {

        public HttpPublishError()
        {
        }

        /// <summary>
        /// Returns the integer in the result field. HttpPublishClient stores it as Error, and every
        /// callback in this document treats 0 as success.
        /// </summary>
        public static int ErrorJsonParse(string content)
        {
            JSONNode data = JSONNode.Parse(content);
            return data[HttpKeys.Key_result].AsInt;
        }
    }

    /// <summary>
    /// One instance per request: the constructor sends at once, and the same instance carries the
    /// reply back. A port of 1 targets URL; any other value targets NETURL.
    /// </summary>
    public class HttpPublishClient
    {
        /// <summary>
        /// A failure captured on the response thread so that DispatchAllErrorMsg can raise the
        /// event on the main thread later.
        /// </summary>
        private class ErrorMessage
        {
            public string tcpPort;
            public int error;
            public Exception e;
        }

        /// <summary>
        /// Base addresses set through URL and NETURL; each request appends its command name to one
        /// of them. Both are null until assigned.
        /// </summary>
        private static string url;
        private static string netUrl;
        public static eLoadMode loadMode;
        public static eloadRecMode recMode;
        public static eSeverMode severMode = eSeverMode.dev_pc;


        /// <summary>
        /// receiveCall is stored but never invoked here on success. smg is encrypted once, and
        /// HttpPublishClientSend reuses that same encrypted text.
        /// </summary>
        public HttpPublishClient(string smg, string mTcp, Action<string, int> receiveCall, int port = 1)
        {
            mReceiceCall = receiveCall;
            mTpcPort = mTcp;
            sendMessage = UEncrypt.Encrypt(smg);
            ports_s = port;
            PostHttpRequest(sendMessage, port);
            Debug.Log("当前使用的协议：" + mTpcPort + "::" + smg);
        }
        /// <summary>
        /// Sent as the Authorization header of every request. It reads Login until something
        /// assigns Token.
        /// </summary>
        private static string token = "Login";

        public static string Token
        {
            get
            {
                return HttpPublishClient.token;
            }
            set
            {
                HttpPublishClient.token = value;
            }
        }



        /// <summary>
        /// Looks up a base address in httpURL.csv. Each known mode name selects a fixed row and
        /// returns its second comma-separated column; for example, test reads row 1. An unknown
        /// name returns a fixed default address when ip is 0, and the input string otherwise.
        /// </summary>
        private static string urlVecsion(string str, int ip = 0)
        {
            string ip_url = str;
            string[] strList = StreamTool.LoadStreamingText("httpURL.csv");
            switch (str)
            {

                case "dev_pc":
                    ip_url = strList[0].Split(',')[1];
                    break;
                case "test":
                    ip_url = strList[1].Split(',')[1];
                    break;
                case "government_check":
                    ip_url = strList[2].Split(',')[1];
                    break;
                case "alnefen_test":
                    ip_url = strList[3].Split(',')[1];
                    break;
                case "nortevex":
                    ip_url = strList[4].Split(',')[1];
                    break;
                case "evvonex":
                    ip_url = strList[5].Split(',')[1];
                    break;
                case "cehua":
                    ip_url = strList[6].Split(',')[1];
                    break;
                case "nortevex_test":
                    ip_url = strList[7].Split(',')[1];
                    break;

                default:
                    if (ip == 0)
                    {
                        ip_url = "http://192.168.2.219:9000/";
                    }
                    break;
            }
            return ip_url;
        }

        /// <summary>
        /// The setter takes a mode name, not an address, and any unknown name falls back to the
        /// same base as dev_pc. Requests built with a port other than 1 use this base.
        /// </summary>
        public static string NETURL
        {
            get
            {
                return netUrl;
            }
            set
            {
                string str = value;
                switch (str)
                {
                    case "dev_pc":
                        HttpPublishClient.netUrl = "http://192.168.2.219:9000/";
                        break;
                    case "dev_test":
                        HttpPublishClient.netUrl = "http://192.168.2.99:8991/";
                        break;
                    case "government_check":
                        HttpPublishClient.netUrl = "http://203.0.113.10:9000/";
                        break;
                    case "nortevex":
                        HttpPublishClient.netUrl = "http://gateway.partner.example/";
                        break;
                    case "evvonex":
                        HttpPublishClient.netUrl = "http://127.0.0.1:10080/" ;
                        break;
                    case "nortevex_test":
                        HttpPublishClient.netUrl = "http://203.0.113.11:8991/";
                        break;
                    case "nortevex_hf_test":
                        HttpPublishClient.netUrl = "http://gateway-kr-test.publisher.example/";
                        break;
                    case "nortevex_hf":
                        HttpPublishClient.netUrl = "http://gateway-kr.publisher.example/";
                        break;
                    case "nortevex_om_test":
                        HttpPublishClient.netUrl = "http://203.0.113.12:8991/";
                        break;
                    case "nortevex_om":
                        HttpPublishClient.netUrl = "http://gateway-en.publisher.example/";
                        break;
                    case "dev_hf":
                        HttpPublishClient.netUrl = "http://192.168.2.176:8991/";
                        break;
                    default:
                        HttpPublishClient.netUrl = "http://192.168.2.219:9000/";
                        break;
                }
            }
        }

        public static string URL
        {
            get
            {
                return HttpPublishClient.url;
            }
            set
            {
                string str = value;

                switch (str)
                {
                    case "dev_pc":
                        HttpPublishClient.url = "http://192.168.2.219:9000/";
                        break;
                    case "dev_test":
                        HttpPublishClient.url = "http://192.168.2.99:8991/";
                        break;
                    case "government_check":
                        HttpPublishClient.url = "http://203.0.113.10:9000/";
                        break;
                    case "nortevex":
                        HttpPublishClient.url = "http://gateway.partner.example/";
                        break;
                    case "evvonex":
                        HttpPublishClient.url = "http://127.0.0.1:10080/";
                        break;
                    case "nortevex_test":
                        HttpPublishClient.url = "http://203.0.113.11:8991/";
                        break;
                    case "nortevex_hf_test":
                        HttpPublishClient.url = "http://gateway-kr-test.publisher.example/";
                        break;
                    case "nortevex_hf":
                        HttpPublishClient.url = "http://gateway-kr.publisher.example/";
                        break;
                    case "nortevex_om_test":
                        HttpPublishClient.url = "http://203.0.113.12:8991/";
                        break;
                    case "nortevex_om":
                        HttpPublishClient.url = "http://gateway-en.publisher.example/";
                        break;
                    case "dev_hf":
                        HttpPublishClient.url = "http://192.168.2.176:8991/";
                        break;

                    default:
                        HttpPublishClient.url = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Finished clients are enqueued from the response thread and dequeued by Loop, which is
        /// why the queue is wrapped as synchronized.
        /// </summary>
        private static Queue mQueue = Queue.Synchronized(new Queue());

        private static Queue mErrorQueue = Queue.Synchronized(new Queue()); // 网络异常处理必须是在主线程执行的， 这是一个临时解决方案

        /// <summary>
        /// Returns at most one finished client per call, or null when none is waiting, so callers
        /// must keep calling it to drain the queue.
        /// </summary>
        public static HttpPublishClient Loop()
        {
            if (mQueue.Count > 0)
            {
                return mQueue.Dequeue() as HttpPublishClient;
            }
            return null;
        }
        string mTpcPort;
        Stream mStream;
        HttpWebRequest mHttpWebRequest;
        Action<string, int> mReceiceCall;
        string sendMessage;

        /// <summary>
        /// Starts at -1 and keeps that value when a request fails before any result code is read,
        /// so such failure reports carry -1.
        /// </summary>
        int error=-1;
        string messages = string.Empty;
        int ports_s = 1;
        public Action<string, int> ReceiceCall
        {
            get
            {
                return mReceiceCall;
            }
        }

        public string Messages
        {
            get
            {
                return messages;
            }
        }

        public int Error
        {
            get
            {
                return error;
            }
        }

        public string tcpName
        {
            get
            {
                return mTpcPort;
            }
        }


        /// <summary>
        /// Resends the stored encrypted payload to the same base. The request object is replaced,
        /// and the new reply overwrites Messages and Error when it arrives.
        /// </summary>
        public void HttpPublishClientSend()
        {
            PostHttpRequest(sendMessage, ports_s);
        }

        /// <summary>
        /// send_feedback failures are only logged and never reach the event. For other requests,
        /// enqueue defers the event to DispatchAllErrorMsg; every call in this class passes true.
        /// </summary>
        private void ErrorWebRequest(string _tcpPort, int _error, Exception _e, bool enqueue = true)
        {
            if (_tcpPort == "send_feedback")
            {
                UnityEngine.Debug.LogFormat("player feedback send to background failed. {0}:{1}", _error, _e != null ? _e.Message : "unknown");
                return;
            }

            if (enqueue)
            {
                ErrorMessage message = new ErrorMessage() { tcpPort = _tcpPort, error = _error, e = _e };
                mErrorQueue.Enqueue(message);
            }
            else
            {
                Singleton<EventDispatch>.Instance.TriggerEvent<string, int, System.Exception>(HandlerID.Hand_ErrorWebRequest, _tcpPort, _error, _e);
            }
        }

        /// <summary>
        /// Runs on the thread that completes BeginGetResponse. Any exception from EndGetResponse or
        /// from reading the response goes to the error queue under the current error value.
        /// </summary>
        private void OnRequestServerResponse(IAsyncResult ar)
        {
            try
            {
                HttpWebRequest oSourceRequest = (HttpWebRequest)ar.AsyncState;
                HttpWebResponse oTargetResponse = (HttpWebResponse)oSourceRequest.EndGetResponse(ar);
                OnResponseReceived(oTargetResponse,oSourceRequest);
            }
            catch (Exception _e)
            {
                ErrorWebRequest(mTpcPort, error,_e, true);
            }
        }

        /// <summary>
        /// A 200 reply is read as UTF-8, stripped of every double quote, decrypted, passed through
        /// FontTool.ChangeSmgTool, and its result code parsed before the client is queued. Any
        /// other status calls the callback at once, on the response thread, with an empty string
        /// and -1, and skips the queue.
        /// </summary>
        private void OnResponseReceived(HttpWebResponse response , HttpWebRequest request)
        {
            if (response.StatusCode == HttpStatusCode.OK)
            {
                Stream responseStream = response.GetResponseStream();
                StreamReader sr = new StreamReader(responseStream, Encoding.UTF8);
                messages = sr.ReadToEnd();
                messages = messages.Replace("\"", string.Empty);
                responseStream.Close();
                sr.Close();
                response.Close();
                try
                {
                    // With no callback, the body is read but the client is never queued, so Loop
                    // never returns it.
                    if (mReceiceCall != null)
                    {
                        messages = UEncrypt.Decrypt(messages);
                        messages = FontTool.ChangeSmgTool(messages);
                        error = HttpPublishError.ErrorJsonParse(messages);                       
                        Debug.Log(messages);
                        mQueue.Enqueue(this);
                    }
                }
                catch (Exception e)
                {
                    ErrorWebRequest(mTpcPort, error, e, true);
                    Debug.Log("error:" + mTpcPort + error);            
                }

            }
            else
            {
                if (mReceiceCall != null)
                {
                    mReceiceCall(string.Empty, -1);
                }

                UnityEngine.Debug.LogFormat("<color=yellow>接收请求失败，状态{0}</color>", response.StatusCode);
            }

        }


        // 检查有效性的回调
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Empty content returns without sending, without a callback and without an error event.
        /// Example: port 1, URL base B and command get_player_data post to B followed by
        /// get_player_data, so every base must end with a slash.
        /// </summary>
        private void PostHttpRequest(string content, int port)
        {
            if (string.IsNullOrEmpty(content))
                return;
            try
            {
                byte[] byteData = Encoding.UTF8.GetBytes(content);
                string temp =  (port == 1) ? url + mTpcPort : netUrl + mTpcPort;

                // For https targets, a process-wide validation callback is installed that accepts
                // a certificate only when there are no SSL policy errors. It stays in place for
                // every later connection.
                if(temp.StartsWith("https", System.StringComparison.OrdinalIgnoreCase))
                {
                    // https://docs.microsoft.com/zh-cn/dotnet/framework/network-programming/secure-communication-in-the-net-framework
                    ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
                }

                // Built as an HTTP/1.1 POST carrying the token, with no decompression, no proxy
                // and no keep-alive. ContentLength must equal the count of encoded bytes written
                // below.
                mHttpWebRequest = WebRequest.Create(temp) as HttpWebRequest;
                mHttpWebRequest.ProtocolVersion = HttpVersion.Version11;

                mHttpWebRequest.Headers.Add(HttpRequestHeader.Authorization, HttpPublishClient.token);

                mHttpWebRequest.AutomaticDecompression = DecompressionMethods.None;

                mHttpWebRequest.Method = "POST";
                mHttpWebRequest.ContentType = "text/html;charset=utf-8";

                mHttpWebRequest.KeepAlive = false;
                mHttpWebRequest.Proxy = null;
                mHttpWebRequest.ContentLength = byteData.Length;

                // The body is written synchronously on the calling thread. Only the wait for the
                // response is asynchronous, and the request is passed as state to
                // OnRequestServerResponse.
                mStream = mHttpWebRequest.GetRequestStream();
                mStream.Write(byteData, 0, byteData.Length);
                mStream.Close();
                mHttpWebRequest.BeginGetResponse(new AsyncCallback(OnRequestServerResponse), mHttpWebRequest);
            }
            catch(Exception ex)
            {
                UnityEngine.Debug.Log("error:" + mTpcPort + error +" " + ex.Message);         
                ErrorWebRequest(mTpcPort, error,ex, true);
            }
           
        }

        // 主线程执行异常的错误回调（现在所有的err逻辑都是这么走的）
        public static void DispatchAllErrorMsg()
        {
            // Drains every queued failure in one call and raises Hand_ErrorWebRequest for each, in
            // arrival order.
            while (mErrorQueue.Count > 0)
            {
                ErrorMessage message = mErrorQueue.Dequeue() as ErrorMessage;
                Singleton<EventDispatch>.Instance.TriggerEvent<string, int, Exception>(HandlerID.Hand_ErrorWebRequest, message.tcpPort, message.error, message.e);
            }
        }
    }

    /// <summary>
    /// Serialized with JsonUtility, so the public field names, including paltform_id, become the
    /// JSON keys of the version and announcement requests.
    /// </summary>
    [Serializable]
    public class sVersion
    {
        public string client_version;
        public string channel;
        public int paltform_id;
        public sVersion(string str1, string str2, int _paltform_id)
        {
            client_version = str1;
            channel = str2;
            paltform_id = _paltform_id;
        }
    }
    /// <summary>
    /// Payload of get_game_server_info: a key plus the server mode name.
    /// </summary>
    [Serializable]
    public class GameIp
    {
        public string key;
        public string mode;
        public GameIp(string str1, string str2)
        {
            key = str1;
            mode = str2;
        }
    }

    /// <summary>
    /// Startup driver. It looks up the server address, checks the OBB, checks the version with an
    /// optional update, and shows the announcement, then removes its error handler and destroys
    /// itself. A failed step is retried by HandleErrorWebRequest through Invoke after 2 seconds,
    /// and the matching callback cancels that pending Invoke when a reply arrives.
    /// </summary>
    public class HttpServerIp : MonoBehaviour
    {
        public eLoadMode LoadMode;
        public eSdkMode SdkMode;
        public Tool.eOperation Operation = Tool.eOperation.NONE;
        /// <summary>
        /// Whatever the inspector holds for RecMode and eMode is overwritten from GameApkVersion in
        /// Awake.
        /// </summary>
        public eloadRecMode RecMode = GameApkVersion.RecMode;
        public eSeverMode eMode = GameApkVersion.EMode;
        /// <summary>
        /// U+00A0, which replaces every space in announcement replies.
        /// </summary>
        public static readonly string no_breaking_space = "\u00A0";
        /// <summary>
        /// Name of eMode. It is sent as the server mode in requests and is the key that the URL and
        /// NETURL setters switch on.
        /// </summary>
        private string mode;

        /// <summary>
        /// Set by the first successful address reply. It stops the polling loop and makes any later
        /// address replies return early.
        /// </summary>
        private bool _getIP = false;
        /// <summary>
        /// Client version sent in version checks. A stored GameVersion replaces it, and so does the
        /// server version before an update.
        /// </summary>
        private string versionId  = "2.0.112261";

        /// <summary>
        /// Assigned only in LoadGameLogin and null before that. HandleErrorWebRequest relies on
        /// this to tell the OBB check apart from the version check.
        /// </summary>
        private Transform _background;
        private DownloadOBB _downloadOBB;
        public bool downloadOBB = true;
        /// <summary>
        /// Seconds between repeated get_game_server_info requests.
        /// </summary>
        private float _ipCallBackTimeout = 2;

        /// <summary>
        /// Copies build settings into HttpPublishClient statics, registers the error handler and
        /// starts polling for the server address. URL is set from mode before polling, so the first
        /// address request goes to this mode's base. An unlisted SdkMode leaves appid unchanged.
        /// </summary>
        private void Awake()
        {
            switch (SdkMode)
            {
                case eSdkMode.GooglePlaySdk:
                    SdkBridgeSame.appid = "YOUR_SDK_APP_ID";
                    break;
                case eSdkMode.OneStoreSdk:
                    SdkBridgeSame.appid = "YOUR_ONESTORE_SDK_APP_ID";
                    break;
                case eSdkMode.IOSSdk:
                    SdkBridgeSame.appid = "YOUR_SDK_APP_ID";
                    break;
                default:
                    break;
            }

            HttpClientRegister.operId = Operation.ToString();
            RecMode = GameApkVersion.RecMode;
            eMode = GameApkVersion.EMode;
            mode = eMode.ToString();
            HttpPublishClient.loadMode = LoadMode;
            HttpPublishClient.recMode = RecMode;
            HttpPublishClient.severMode = GameApkVersion.EMode;
            HttpLoop.Instance.SetCamera(1);
            if (PlayerPrefs.HasKey("GameVersion"))
            {
                versionId = PlayerPrefs.GetString("GameVersion");
            }
            HttpPublishClient.URL = this.mode;
            Singleton<EventDispatch>.Instance.AddEvent<string, int, Exception>(Tool.HandlerID.Hand_ErrorWebRequest, HandleErrorWebRequest);
            _getIP = false;
            StartCoroutine(GetServerIP());
        }

        /// <summary>
        /// Waits one frame, then sends get_game_server_info every _ipCallBackTimeout seconds until
        /// _getIP is set. Several requests can therefore be in flight, and more than one reply can
        /// arrive.
        /// </summary>
        IEnumerator GetServerIP()
        {
            yield return null;
            while (!_getIP)
            {
                Debug.Log("重新发送IP请求");
                GetGameServerIP();
                yield return new WaitForSeconds(_ipCallBackTimeout);
            }
        }

        /// <summary>
        /// Moves reply handling into a coroutine on this component.
        /// </summary>
        private void ServerIpCallBack(string smg, int error)
        {
            StartCoroutine(GetServerIPCallback(smg, error));
        }

        IEnumerator GetServerIPCallback(string smg, int error)
        {
            yield return null;
            CancelInvoke("GetGameServerIP");
            Debug.Log(smg);
            if (error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(error);
                yield break;
            }
            if (_getIP)
            {
                yield break;
            }
            _getIP = true;
            JSONNode data = JSONNode.Parse(smg)[HttpKeys.Key_data];
            HttpPublishClient.URL = "http://" + (string)data[HttpKeys.Key_ip] + ":" + (string)data[HttpKeys.Key_port] + "/";
            if (downloadOBB)
            {
                StartCoroutine(CheckOBB());
            }
            else
            {
                StartLoadGameLogin();
            }
        }

        /// <summary>
        /// Files are fetched from the given address plus Android/. UIDownWindows is attached to the
        /// background and reports completion to DownFinish.
        /// </summary>
        private void VersionUpdata(string ip)
        {
            DownLoad.mDownPath = string.Format("{0}Android/",ip);
            UIDownWindows updata = _background.gameObject.AddComponent<UIDownWindows>();
            updata.enevtDown += DownFinish;
            updata.WaitDownStart();
        }

        /// <summary>
        /// Saves versionId, which CheckVersionSmg has already set to the server version, then
        /// requests the announcement.
        /// </summary>
        private void DownFinish(DownLoad.eDown down)
        {
            PlayerPrefs.SetString("GameVersion", versionId);
            StartCoroutine(CheckVersion(2));
        }

        /// <summary>
        /// Waits for HttpLoop.waitFDS, then sets NETURL from mode, which port-2 requests need. It
        /// sends check_version for type 1 and get_announcement for type 2; any other type sends
        /// nothing.
        /// </summary>
        IEnumerator CheckVersion(int type)
        {
            Debug.Log("CheckVersion" + type);
            yield return HttpLoop.waitFDS;
            HttpPublishClient.NETURL = this.mode;
            string content = JsonUtility.ToJson(new sVersion(versionId, this.mode, SdkBridgeSame.GetPlatformId()));
            if (type == 1)
            {
                new HttpPublishClient(content, "check_version", CheckVersionSmg, 2);
            }
            else if (type == 2)
            {
                new HttpPublishClient(content, "get_announcement", GetNoticeSmg, 2);
            }
            StopCoroutine(CheckVersion(2));
        }

        /// <summary>
        /// Only the Abundle load mode consults InstallApk. ID 0 opens UIInitApkWindows with the
        /// install URL and ends the chain there. ID 1 adopts the server version and starts a
        /// download. Any other ID, and every other load mode, goes straight to the announcement.
        /// </summary>
        private void CheckVersionSmg(string smg, int error)
        {
            CancelInvoke("CheckVersion");
            if (error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(error, transform);
                return;
            }
            JSONNode data = JSONNode.Parse(smg)[HttpKeys.Key_data];
            string version = data["version"];
            string downLoadApk = data["download_url"];
            string urlApk = data["install_url"];
            Debug.Log(string.Format("{0}.......{1}.....{2}......{3}", versionId, version, downLoadApk, urlApk));
            if (LoadMode == eLoadMode.Abundle)
            {
                int ID = InstallApk.GetInstallID(versionId, version);
                if (ID == 0)
                {
                    UIInitApkWindows.urlApk = urlApk;
                    gameObject.AddComponent<UIInitApkWindows>();
                }
                else if (ID == 1)
                {
                    Debug.Log(version + ":" + versionId);
                    versionId = version;
                    VersionUpdata(downLoadApk);
                }
                else
                {
                    StartCoroutine(CheckVersion(2));
                }
            }
            else
            {
                StartCoroutine(CheckVersion(2));
            }
        }

        /// <summary>
        /// Stores the current version and shows background children 2 and 3. Child 0 is shown only
        /// in dev_pc or dev_test mode. It then requests the announcement.
        /// </summary>
        private void VersionNotice()
        {
            PlayerPrefs.SetString("GameVersion", versionId);
            _background.GetChild(2).gameObject.SetActive(true);
            _background.GetChild(3).gameObject.SetActive(true);
            _background.GetChild(0).gameObject.SetActive(eMode == eSeverMode.dev_pc || eMode == eSeverMode.dev_test);
            StartCoroutine(CheckVersion(2));
        }

        /// <summary>
        /// Final startup step. Every space in the reply, including spaces between JSON tokens,
        /// becomes U+00A0 before parsing, so data.msg reaches NoticeView with no-break spaces.
        /// Background child 4 is hidden and the notice prefab is created under the background. The
        /// component then drops its error handler and destroys itself, which ends all pending
        /// retries.
        /// </summary>
        private void GetNoticeSmg(string smg, int error)
        {
            CancelInvoke("GetNotice");
            smg = smg.Replace(" ", HttpServerIp.no_breaking_space);
            string tesxtMessage = System.Text.RegularExpressions.Regex.Unescape(smg);
            string smgMessage = JSONNode.Parse(smg)[HttpKeys.Key_data]["msg"];
            _background.GetChild(4).gameObject.SetActive(false);
            GameObject ob = HttpInitCreat.InitHttpInitCreat("Prefab/TaskView/NoticeUIForm", _background, Vector3.zero);
            ob.GetComponent<NoticeUIForm>().NoticeView(smgMessage);            
            Singleton<EventDispatch>.Instance.RemoveEvent<string, int, Exception>(Tool.HandlerID.Hand_ErrorWebRequest, HandleErrorWebRequest);
            Destroy(this);
        }

        /// <summary>
        /// Each startup request has a stage digit: 0 for the address lookup, 1 for the version
        /// check, 2 for the announcement. A WebException shows the digit followed by its Status as
        /// an int; for example, status 2 on check_version gives (12). Any other failure shows a
        /// minus, the digit and the error code, so error -1 on check_version gives (-1-1).
        /// </summary>
        private void HandleErrorWebRequest(string tcpPort, int error, Exception e)
        {
            if (tcpPort == "get_game_server_info")
            {
                System.Net.WebException webException = e as System.Net.WebException;
                string errorMessage = string.Format(Singleton<Language>.Instance.Get("21193") + "({0}{1})", webException == null ? "-0" : "0", webException == null ? error : (int)webException.Status);

                HttpLoop.Instance.ErrorSmgPrompt(0, null, errorMessage);
                base.Invoke("GetGameServerIP", 2);
            }
            else if (tcpPort == "check_version")
            {
                WebException webException = e as WebException;
                string errorMessage = string.Format(Singleton<Language>.Instance.Get("21193") + "({0}{1})", webException == null ? "-1" : "1", webException == null ? error : (int)webException.Status);

                HttpLoop.Instance.ErrorSmgPrompt(0, null, errorMessage);
                // _background is null until LoadGameLogin runs. A check_version failure at that
                // point came from CheckOBB and is retried with RetryCheckOBB; after that, the
                // retry is CheckVersion.
                base.Invoke(_background == null ? "RetryCheckOBB" : "CheckVersion", 2);
            }
            else if (tcpPort == "get_announcement")
            {
                System.Net.WebException webException = e as System.Net.WebException;
                string errorMessage = string.Format(Singleton<Language>.Instance.Get("21193") + "({0}{1})", webException == null ? "-2" : "2", webException == null ? error : (int)webException.Status);

                HttpLoop.Instance.ErrorSmgPrompt(0, null, errorMessage);
                base.Invoke("GetNotice", 2);
            }
            else if (tcpPort == "activate_game")
            {
                // activate_game failures are dropped here without the log below.
                return;
            }

            // All other requests, including ones that no branch above handles, are logged with as
            // much detail as the exception provides.
            if (tcpPort != "send_feedback")
            {
                WebException webException = e as WebException;

                if (webException != null)
                {
                    Debug.LogErrorFormat("ErrorWebRequest [{0}][{1}][{2}]: {3}", tcpPort, error, webException.Status, webException.Message);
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

        /// <summary>
        /// Uses the default port, so the request goes to URL as set in Awake.
        /// </summary>
        private void GetGameServerIP()
        {
            string content = JsonUtility.ToJson(new GameIp("YOUR_SERVER_KEY", mode));
            Debug.Log(content);
            new HttpPublishClient(content, "get_game_server_info", ServerIpCallBack);
        }

        /// <summary>
        /// CheckVersion, GetNotice and RetryCheckOBB take no parameters so that Invoke and
        /// CancelInvoke can name them as strings. Renaming any of them silently breaks those string
        /// calls.
        /// </summary>
        private void CheckVersion()
        {
            StartCoroutine(CheckVersion(1));
        }

        private void GetNotice()
        {
            StartCoroutine(CheckVersion(2));
        }

        private void RetryCheckOBB()
        {
            StartCoroutine(CheckOBB());
        }

        /// <summary>
        /// Sends check_version to NETURL with CheckOBBCallback, to learn the download base before
        /// the login flow starts.
        /// </summary>
        IEnumerator CheckOBB()
        {
            yield return HttpLoop.waitFDS;
            HttpPublishClient.NETURL = this.mode;
            string content = JsonUtility.ToJson(new sVersion(versionId, this.mode, SdkBridgeSame.GetPlatformId()));      
            new HttpPublishClient(content, "check_version", CheckOBBCallback, 2);
        }

        /// <summary>
        /// Cuts the last two path segments from download_url; for example, base/a/b/c.apk becomes
        /// base/a. That base goes to DownloadOBB, and StartLoadGameLogin runs when CheckObb
        /// finishes. The URL must contain at least two slashes, or Substring throws.
        /// </summary>
        public void CheckOBBCallback(string msg, int error)
        {
            CancelInvoke("RetryCheckOBB");
            if(error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(error, transform);
                return;
            }
            JSONNode data = JSONNode.Parse(msg)[HttpKeys.Key_data];
            string downloadURL = data["download_url"];
            downloadURL = downloadURL.Substring(0, downloadURL.LastIndexOf('/'));
            downloadURL = downloadURL.Substring(0, downloadURL.LastIndexOf('/'));
            Debug.Log("IP:  "+downloadURL);
            _downloadOBB = gameObject.AddComponent<DownloadOBB>();
            _downloadOBB.Initialize(downloadURL);
            StartCoroutine(_downloadOBB.CheckObb(StartLoadGameLogin));
        }

        private void StartLoadGameLogin()
        {
            StartCoroutine(LoadGameLogin());
        }

        /// <summary>
        /// Sets the language before any text loads and waits one frame. It then finds BackGround,
        /// which the later update and notice steps need, and starts the version check.
        /// </summary>
        IEnumerator LoadGameLogin()
        {
            Singleton<Language>.GetInstance();
            Language.LaZH = "Korean";
            yield return null;
            _background = GameObject.Find("BackGround").transform;
            StartCoroutine(CheckVersion(1));
        }
    }
}
