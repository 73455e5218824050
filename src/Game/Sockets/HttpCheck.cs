/*
 * Runs one HTTP request at a time: the address and JSON body go to HttpPublishClient, and the
 * reply comes back through the overridable ReceiveMessage. While a request is pending, a repeating
 * LoadTime tick asks HttpInitCreat, by event, to show a loading prefab. Clearing IsAcceptSever
 * runs LoadTime once more, which stops the tick and destroys that prefab. A reply handler clears
 * the flag so that the next send is accepted.
 */
using Game.Logic;
using Game.ModleMate;
using Game.Tool;
using SimpleJSON;
using System;
using System.Collections.Generic;
using TaskDialog;
using UnityEngine;
using UnityEngine.UI;
using static Game.Tool.UnityDelegate;

namespace Game.Sockets
{
    public class HttpCheck : MonoBehaviour
    {
        protected string m_TcpAdr;
        protected string m_MsgSend;
        /// <summary>
        /// True from the send until the reply or the time-out; while it is true, further sends are
        /// ignored, not queued.
        /// </summary>
        protected bool isAcceptSever = false;

        /// <summary>
        /// Setting the flag through this property runs LoadTime at once: false stops the tick and
        /// removes the loading prefab, and true shows the prefab.
        /// </summary>
        public bool IsAcceptSever { get => isAcceptSever; set { isAcceptSever = value; LoadTime(); } }

        private GameObject errorPromtGame;

        protected Action d_HttpBackCall;

        private static GameObject pglNetPrefab;

        protected string mActionName = string.Empty;

        string InvokeName = "ErrorInvoke";

        [SerializeField]
        protected Transform t_TransParent;

        /// <summary>
        /// Delay before the first loading tick; a reply that arrives faster than this never shows
        /// the loading prefab.
        /// </summary>
        float socketTime = 0.3f;
        float socketTimeOut = 2f;
        float sendTime;

        #region NET_SOCKET

        protected void AddListenerNetHttp()
        {
            if (IsAcceptSever)
            {
                return;
            }

            // The field is set directly, not through the property, so LoadTime does not run now;
            // the first tick comes after socketTime, then one follows every 5 seconds.
            isAcceptSever = true;
            sendTime = Time.time;

            InvokeRepeating("LoadTime", socketTime, 5);

            new HttpPublishClient(m_MsgSend, m_TcpAdr, ReceiveMessage, 1);
        }

        void SocketLoad()
        {
            if (t_TransParent == null)
            {
                t_TransParent = transform.parent;
            }

            // HttpInitCreat stores this under "SocketLoad" and skips creation while one exists, so
            // repeated ticks show a single prefab.
            EventDispatch.Instance.TriggerEvent(HandlerID.Hand_CreatInit, LoadEnumPath.ScenePath, t_TransParent, "SocketLoad", Vector3.zero);
            // A reply that never comes (a failed request) frees the send at the next tick past the
            // time-out, so later sends are not dropped for good.
            if (Time.time - sendTime > socketTimeOut)
            {
                IsAcceptSever = false;
            }
        }

        void LoadTime()
        {
            try
            {
                if (IsAcceptSever)
                {
                    SocketLoad();
                }
                else
                {
                    CancelInvoke("LoadTime");
                    EventDispatch.Instance.TriggerEvent(HandlerID.Handle_Destroy, "SocketLoad");
                }
            }
            catch
            {

            }
        }
        
        protected virtual void ReceiveMessage(string smg, int type)
        {
        }

        protected virtual void SendMessage()
        {
        }

        public void SendMessage(string content, int type, string tcp, string ActionName = null)
        {
            Debug.Log(content);
            // A call made while a request is pending is dropped whole; the content is still logged
            // above.
            if (!isAcceptSever)
            {
                m_TcpAdr = tcp;
                m_MsgSend = content;
                mActionName = ActionName;
                AddListenerNetHttp();
            }
        }

        public void SetParent(Transform trans)
        {
            t_TransParent = trans;
        }

        #endregion

        #region MATHOD

        protected string Player_Uid()
        {
            return UserPlayer.Instance.uid;
        }

        public List<int> ClothList()
        {
            Dictionary<int, ClothModle> cloths = PartModleData.instance.DicCurrClothes;

            DanceLogic danceMgr = Singleton<DanceLogic>.Instance;

            List<int> clotheLi = new List<int>(cloths.Keys);

            // When no current clothes are recorded, falls back to CountionDance's ID strings, each
            // run through FontTool.tryParse; a null array gives an empty list.
            if (clotheLi.Count <= 0)
            {
                string[] argv = CountionDance.ClothList;
                int len = argv == null ? 0 : argv.Length;
                for (int i = 0; i < len; i++)
                {
                    clotheLi.Add(FontTool.tryParse(argv[i]));
                }
            }

            return clotheLi;
        }

        #endregion

        protected void PrintLog(string value)
        {
        }

        void SystemErrerInfomation(string content)
        {
            errorPromtGame = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", t_TransParent, Vector3.zero, 0);

            errorPromtGame.GetComponentInChildren<Text>().text = content;

            // ErrorInvoke cancels its own repeat, so the prompt is removed once, two seconds after
            // it appears.
            InvokeRepeating(InvokeName, 2, 2);
        }

        void ErrorInvoke()
        {
            if (PartyTaskDialog.Instance != null)
            {
                PartyTaskDialog.Instance.OnEnableAction();
            }

            CancelInvoke(InvokeName);

            Destroy(errorPromtGame);
        }

        /// <summary>
        /// 服务器返回提示错误信息
        /// </summary>
        /// <param name="serverErrEnode">错误类型</param>
        /// <param name="oneDowm">一级可以改为0</param>
        /// <param name="errContent">可以直接输入要显示的字符串</param>
        /// <returns>false:出现错误，弹出提示</returns>
        public bool ReceiveSucces(int serverErrEnode, int oneDowm = 0, string errContent = null)
        {
            // Custom text wins over the code: the prompt shows even for code 0, and the result is
            // false.
            if (!string.IsNullOrEmpty(errContent))
            {
                HttpLoop.Instance.ErrorSmgPrompt(serverErrEnode, t_TransParent, errContent);

                return false;
            }

            if (serverErrEnode != 0)
            {
                // Only this branch falls back to this object's transform when no parent was set.
                // Example: ReceiveSucces(0) returns true with no prompt, and ReceiveSucces(10001)
                // prompts and returns false.
                HttpLoop.Instance.ErrorSmgPrompt(serverErrEnode, t_TransParent == null ? transform : t_TransParent, errContent);

                return false;
            }

            return true;
        }
    }
}
