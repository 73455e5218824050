/*
 * Singleton HttpCheck that routes each reply either to a named event or to a one-shot delegate,
 * after FontTool.ChangeSmgTool converts it.
 */
using Game.Tool;
using UnityEngine;
using static Game.Tool.UnityDelegate;

namespace Game.Sockets
{
    public class HttpCheckClient : HttpCheck
    {
        public DelGoodsLottery delNetGoodsList;

        static HttpCheckClient intance;

        public static HttpCheckClient Intance
        {
            get
            {
                return intance;
            }
        }

        private void Awake()
        {
            // A second instance removes only this component, and the first one stays as Intance.
            if (intance != null && intance != this)
            {
                Destroy(this);
            }
            else
            {
                intance = this;
            }
        }

        private void OnDestroy()
        {
            delNetGoodsList = null;
        }

        protected override void ReceiveMessage(string smg, int type)
        {
            PrintLog(smg);

            IsAcceptSever = false;

            string strContent = FontTool.ChangeSmgTool(smg);

            //在用户其他系统
            if (!string.IsNullOrEmpty(mActionName))
            {
                // The name is cleared after use, so the next reply sent without a name goes to the
                // delegate.
                EventDispatch.Instance.TriggerEvent(mActionName, strContent);

                mActionName = string.Empty;
            }
            else
            {
                if (delNetGoodsList != null)
                {
                    DelGoodsLottery del = delNetGoodsList;

                    // Cleared before the call, so the callback can register a new delegate for its
                    // next request.
                    delNetGoodsList = null;

                    del(strContent);
                }
            }
        }
    }
}
