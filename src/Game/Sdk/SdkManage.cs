using System;
using System.Collections.Generic;
using Framework;
using Game.Sockets;
using Game.NetMoudle.HttpTcp;
using UnityEngine;

namespace Game.Sdk
{
    /// <summary>
    /// The SDK object of the login scene. It outlives scene loads; a logout destroys it before the
    /// login scene is loaded again (PlayerInfoPlane).
    /// </summary>
    public class SdkManage : MonoBehaviour
    {
        public static SdkManage Instatice;

        void Awake()
        {
            Instatice = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// The game's one door to the platform SDK (SDKBridge). The SDK answers later through
        /// SDKBridge's native callbacks; the answers are passed on as AppMsg events with a string:
        /// AccountLogined "desc&amp;session&amp;platform" (only desc when the login failed),
        /// AccountLoginOut and Payment "0" = ok, anything else = failed.
        /// </summary>
        public static class SdkBridgeSame
        {
            public static string appid;
            public static bool sdkInit = false;

            // one handler per AppMsg type; a later one replaces the earlier
            static Dictionary<string, Action<string>> mEvents = new Dictionary<string, Action<string>>();

            public static void AddSdkBridgeSameEvent(string type, Action<string> call)
            {
                mEvents[type] = call;
            }

            public static void RemoveSdkBridgeSameEvent(string type)
            {
                mEvents.Remove(type);
            }

            static void OnSdkEvent(string type, string smg)
            {
                Action<string> call;
                if (mEvents.TryGetValue(type, out call))
                {
                    call(smg);
                }
            }

            public static void Login()
            {
                SDKBridge.Login((result, btSessionId, platfromId, desc) =>
                {
                    OnSdkEvent(AppMsg.AccountLogined, result ? desc + "&" + btSessionId + "&" + platfromId : desc);
                });
            }

            public static void LoginOut()
            {
                SDKBridge.Logout((result) => { OnSdkEvent(AppMsg.AccountLoginOut, result ? "0" : "1"); });
            }

            /// <summary>
            /// price in the shop's money, orderId from create_goods_id, zoneId the game's zone,
            /// skuId the store's product id. The SDK answers with a Payment event.
            /// </summary>
            public static void Pay(long appKey, long playerId, float price, string orderId, int zoneId, int payId, string payType, string payName, string skuId)
            {
                SDKPaymentInfo info = new SDKPaymentInfo();
                info.roleId = playerId.ToString();
                info.money = price;
                int.TryParse(payType, out info.payType);
                info.productName = payName;
                info.goodsId = payId.ToString();
                info.outOrderNo = orderId;
                info.coinsAmount = 1;
                info.platformGoodsId = skuId;
                info.zoneId = zoneId.ToString();
                SDKBridge.Pay(info, (result) => { OnSdkEvent(AppMsg.Payment, result ? "0" : "1"); });
            }

            public static string PayMoneyType()
            {
                return "₩";
            }

            public static string getDevJson()
            {
                return SDKBridge.GetDevJson();
            }

            public static int GetPlatformId()
            {
                int id = 0;
                int.TryParse(SDKBridge.GetGamePlatformId(), out id);
                return id;
            }

            /// <summary>the game server refused the SDK session</summary>
            public static void GameLoginFail(string smg)
            {
                SDKBridge.OnEnterSeriveFail(smg);
            }

            public static void GameExit()
            {
                SDKBridge.CloseGame();
            }

            #region 统计
            public static void CreatRole()
            {
                SDKBridge.CreatRole(RoleInfo());
            }

            public static void EnterGame()
            {
                SDKBridge.EnterGame(RoleInfo());
            }

            public static void OnFinishNewRoleTutorial()
            {
                SDKBridge.OnFinishNewRoleTutorial();
            }

            public static void EnterParty()
            {
                SDKBridge.SensorsTrack("enter_party", null, false);
            }

            public static void DrawLotter(string type)
            {
                SDKBridge.SensorsTrack("draw_lottery", new Dictionary<string, string> { { "type", type } }, false);
            }

            public static void AddFriend()
            {
                SDKBridge.SensorsTrack("add_friend", null, false);
            }

            public static void VipLevelUpSDK(int level)
            {
                SDKBridge.SensorsTrack("vip_level_up", new Dictionary<string, string> { { "vip_level", level.ToString() } }, false);
            }

            static GameRoleInfo RoleInfo()
            {
                UserPlayer user = UserPlayer.Instance;
                GameRoleInfo info = new GameRoleInfo();
                info.roleId = user.uid;
                info.roleName = user.Nick;
                info.roleLevel = user.Level;
                info.createTime = SDKGAMEInfo.registerTime;
                info.loginTime = SDKGAMEInfo.loginTime;
                return info;
            }
            #endregion
        }
    }
}
