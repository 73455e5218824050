/*
 * Sends party flower, countdown, coin and diamond changes through a lazily added NetChange
 * component and applies the values handed back. Each Send method builds its callback only the
 * first time its message name is seen and records the name in a dictionary; later sends pass a
 * null callback. Callbacks write into the DanceLogic and UserPlayer singletons, then refresh the
 * PlayerInfo panel on the same object or, without one, notify NetLoots. A static field holds the
 * first instance, and any later instance removes its own component.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Logic;
using Game.Manage;
using Game.Tool;

namespace Game.Sockets
{
    public class NetChangeShare : MonoBehaviour
    {
        private NetChange net_change;
        /// <summary>
        /// Only the keys are read: a name present means that message's callback has already been
        /// handed to NetChange.
        /// </summary>
        private Dictionary<string, int> delegate_change;//注册代理

        private static NetChangeShare net_change_share;
        public static NetChangeShare Net_change_share
        {
            get
            {
                return net_change_share;
            }
        }
        DanceLogic talk;
        PlayerInfo coin_diamond;
        private UserPlayer user;
        private int typeTimer = -1;

        void Awake()
        {
            // A second instance destroys only this component, not its GameObject, and the rest of
            // Awake still runs for it.
            if (net_change_share != null && net_change_share != this)
            {
                Destroy(this);
            }
            else
            {
                net_change_share = this;
            }
            talk = Singleton<DanceLogic>.Instance;
            user = UserPlayer.Instance;
            
            // May be null, in which case Coin and Diamond fall back to NetLoots.
            coin_diamond = gameObject.GetComponent<PlayerInfo>();//不需要这个数据可以不用
        }

        void Net_Change()
        {
            // NetChange and the name dictionary are created together on first use, so each Send
            // method calls this before touching either.
            if (net_change == null)
            {
                //回退
                net_change = gameObject.AddComponent<NetChange>();
                //监听
                delegate_change = new Dictionary<string, int>();
            }
        }

        // 大厅flower
        public void InfluenceSend(int num)
        {
            NetChange.DataDelegate action = null;

            string name = "change_party_flower";
            Net_Change();
            if (!delegate_change.ContainsKey(name))
            {
                delegate_change.Add(name, -1);
                action = new NetChange.DataDelegate(Influencer);
            }
            net_change.Send(name, num, action);
        }

        private void Influencer(int num, int num1)
        {
            Debug.Log(num);
            talk.DanceInfluence = num;
        }


        /// <summary>
        /// Must be set before a countdown of type 1 reaches zero, because Timer calls into it.
        /// </summary>
        public DanceManage danceManage { private get; set; }
        // 大厅倒计时
        public void TimerSend(int num, int type = -1, bool isSend = true)
        {
            // With isSend false nothing goes to the network: Timer runs locally with the current
            // time plus one, so 30 becomes 31, and the earlier typeTimer is kept.
            if (!isSend)
            {
                Timer(talk.DanceTime + 1, 0);
                return;
            }
            NetChange.DataDelegate action = null;
            // The type of the latest send decides how every later time callback is handled.
            typeTimer = type;
            string name = "change_party_time";
            Net_Change();
            if (!delegate_change.ContainsKey(name))
            {
                delegate_change.Add(name, 0);
                action = new NetChange.DataDelegate(Timer);
            }

            net_change.Send(name, num, action);
        }

        private void Timer(int num, int num1)
        {
            Debug.Log("当前剩余时间：" + num);
            talk.DanceTime = num;
            // Only type 1 ends the dance, and only once the time is zero or below.
            if (typeTimer == 1 && num <= 0)
            {
                danceManage.DanceTimeWorkOut(typeTimer);
            }
        }

        // 大厅coin
        public void CoinSend(string num)
        {
            int type = 0;
            // Non-numeric input such as "abc" is dropped without sending anything.
            bool isNumInt = int.TryParse(num, out type);
            if (!isNumInt)
            {
                return;
            }
            NetChange.DataDelegate action = null;

            string name = "change_coin";
            Net_Change();
            if (!delegate_change.ContainsKey(name))
            {
                delegate_change.Add(name, 0);
                action = new NetChange.DataDelegate(Coin);
            }
            net_change.Send(name, type, action);
        }

        private void Coin(int num, int num1)
        {
            // num is the new coin total; num1 is passed on as text only when there is no
            // PlayerInfo panel.
            user.Coin = num;
            if (coin_diamond != null)
            {
                coin_diamond.Player_Coin_Infomation();
            }
            else
            {
                NetLoots.my_NetLoot.Change_Coin_Loots_Diamond(0, num1.ToString());
                return;
            }
        }

        // 大厅imo

        public void DiamondSend(string num)
        {
            int type = 0;
            bool isNumInt = int.TryParse(num, out type);
            if (!isNumInt)
            {
                return;
            }
            NetChange.DataDelegate action = null;

            string name = "change_money_duel";
            Net_Change();
            if (!delegate_change.ContainsKey(name))
            {
                delegate_change.Add(name, 0);
                action = new NetChange.DataDelegate(Diamond);
            }
            net_change.Send(name, type, action);
        }

        private void Diamond(int num, int num1)
        {
            // The diamond total goes to Masonry, the panel also refreshes VIP information, and
            // NetLoots gets type 1 where Coin passes 0.
            user.Masonry = num;
            if (coin_diamond != null)
            {
                coin_diamond.Player_Masonry_Infomation();
                coin_diamond.Player_VIP_Information();
            }
            else
            {
                NetLoots.my_NetLoot.Change_Coin_Loots_Diamond(1, num1.ToString());
                return;
            }
        }
    }
}
