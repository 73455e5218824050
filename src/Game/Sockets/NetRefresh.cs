/*
 * Pulls fresh player stats from "refresh_player_data" and copies them into the shared UserPlayer
 * and UserVip singletons. MsgSendCheak sends a SerializeMode filled by Set(), and ReceiveMessage
 * applies the reply. The instance is registered in Awake and released in OnDestroy through
 * SingetonMono.
 */
using Game.Logic;
using UnityEngine;
using Game.Tool;

namespace Game.Sockets
{
    public class NetRefresh : SingetonMono<NetRefresh>
    {
        private UserPlayer user;

        void Awake()
        {
            m_Instance = this;
            // Cached once, so updates go to the UserPlayer that existed when this component woke.
            user = UserPlayer.Instance;
        }

        void OnDestroy()
        {
            DestroyInstance();
        }

        public void MsgSendCheak()
        {
            SerializeMode mode = new SerializeMode();
            mode.Set();
            new HttpPublishClient(
                JsonUtility.ToJson(mode),
                "refresh_player_data",
                ReceiveMessage,
                LogoUIForm.EmsgType.CHAT_MSG);
        }
        private void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);
            if (type != 0)
            {
                // Errors are shown under this object's parent, and no stats are changed.
                HttpLoop.Instance.ErrorSmgPrompt(type, transform.parent);
                return;
            }
            SimpleJSON.JSONNode pares = SimpleJSON.JSONNode.Parse(smg);
            // The cast requires data to be a JSON object.
            SimpleJSON.JSONClass data = (SimpleJSON.JSONClass)pares[HttpKeys.Key_data];
            string[] keys = data.Keys();
            // If the data object yields no keys, the player values are left as they were.
            if (keys == null) 
                return;
            user.Coin = Game.Tool.FontTool.tryParse(data[HttpKeys.Key_coin]);
            user.Masonry = Game.Tool.FontTool.tryParse(data[HttpKeys.Key_diamond]);
            user.Power = Game.Tool.FontTool.tryParse(data[HttpKeys.Key_power]);
            user.PowerMax = Game.Tool.FontTool.tryParse(data[HttpKeys.Key_powermax]);
            user.Level = Game.Tool.FontTool.tryParse(data[HttpKeys.Key_level]);
            user.Love = Game.Tool.FontTool.tryParse(data[HttpKeys.Key_heart]);
            user.Ingot = Game.Tool.FontTool.tryParse(data[HttpKeys.Key_MoneyEnchant]);
            //玩家VIP
            Game.UserData.UserVip.Instance.VipLevel = data["vip"]["level"].AsInt;
            Game.UserData.UserVip.Instance.RMBexp = data["vip"]["exp"].AsInt;
        }
    }
}
