/*
 * Checks with "is_can_enter_chapter" whether the current dance chapter can be entered, sending the
 * dance id, the clothing list and the dance creation time. A result of 61007 shows an error prompt
 * and raises no event. Not enough power opens a power-purchase panel and raises
 * ToChapterEvent(false, "power"). Otherwise the event carries the match flag and the extra-story
 * tag. PowerRecover builds the purchase panel from a prefab, fills its texts by fixed child
 * positions, and wires the buy and cancel buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using Game.ModleMate;

namespace Game.Sockets
{
    public class NetToChapter : HttpCheck
    {

        //返回布尔值是否匹配，字符串是否有额外故事
        public delegate void ToChapterDelegate(bool is_macthm, string tag);
        public event ToChapterDelegate ToChapterEvent;

        private static NetToChapter intance;
        public static NetToChapter Intance { get { return intance; } }
        public readonly string pomptPath = "Prefab/Talk/Shop_Refresh_Prompt";

        void Awake()
        {
            if(intance != null && intance != this)
            {
                // A duplicate destroys its whole GameObject, not just the component.
                Destroy(gameObject);
            }
            else
            {
                intance = this;
            }
        }
        /// <summary>
        /// Exposes t_TransParent from HttpCheck.
        /// </summary>
        public Transform Parent()
        {
            return t_TransParent;
        }


        void PowerRecover()
        {
            
            // With no purchases left, only an info window is shown, and the panel is not built.
            if(PlayerInfo.powerBuyCount<=0)
            {
                GameObject panel = UIViewWindows.ShowWindows("Prefab/ScenePath/_PromptInfoView",Vector3.zero,10012,UIViewWindows.IWindowsLayer.WinLevel1,transform.parent,true,false);
                _PromptInfo prompt = panel.GetComponent<_PromptInfo>();
                prompt.Enter(string.Format(Singleton<Language>.Instance.Get("21062"), "\n"));
                return;
            }
            // The clone name is checked so that only one purchase panel is open at a time.
            if (GameObject.Find("Shop_Refresh_Prompt(Clone)") == null)
            {
                GameObject panel = Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", this.transform.parent, Vector3.zero);
                // The label order follows the prefab: 0 title, 1 prompt, 2 cost, 3 buy label, 4
                // cancel label.
                Text[] texts = panel.GetComponentsInChildren<Text>();
                //提示文本
                texts[1].text = Singleton<Language>.Instance.Get("20254");
                //花费文本
                int cost = ZhLanguage.PowerCost(PlayerInfo.powerBuyTotal - PlayerInfo.powerBuyCount);
                texts[2].text = cost.ToString();
                //底部按钮
                texts[3].text = Singleton<Language>.Instance.Get("20027");
                texts[4].text = Singleton<Language>.Instance.Get("20028");
              
                Transform imagechildren = panel.transform.GetChild(1);

                imagechildren.GetChild(5).gameObject.SetActive(true);
                // The "100" inside text 20153 is replaced with the configured power_recover_num
                // value.
                imagechildren.GetChild(5).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20153").Replace("100", ZhLanguage.GetVariable("power_recover_num"));
                imagechildren.GetChild(6).gameObject.SetActive(true);
                // Appends the number of purchases still available.
                imagechildren.GetChild(6).GetComponent<Text>().text= Singleton<Language>.Instance.Get("20256")+ PlayerInfo.powerBuyCount;
                texts[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-350, 120, 0);
                texts[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-350, 120, 0);
                texts[0].text =Singleton<Language>.Instance.Get("20150");
                imagechildren.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-55, 125, 0);
                imagechildren.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-115, 125, 0);
                imagechildren.GetChild(2).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-19, 125, 0);
                Button buy1 = texts[3].transform.parent.GetComponent<Button>();
                Button buy2 = texts[4].transform.parent.GetComponent<Button>();

                buy1.interactable = PlayerInfo.powerBuyCount > 0;
   
                buy1.onClick.AddListener(() =>
                {
                    BuyPower buy = this.gameObject.AddComponent<BuyPower>();
                    // The price is compared against Masonry. If the player cannot afford it, error
                    // 20002 is shown and the panel is closed.
                    if(UserPlayer.Instance.Masonry >=cost)
                    {
                        buy.Send(Vector3.zero);
                        // Listeners are removed before the panel is destroyed, so a stray click
                        // cannot trigger a second purchase.
                        buy1.onClick.RemoveAllListeners();
                        buy2.onClick.RemoveAllListeners();
                        Destroy(panel);
                    }
                    else
                    {
                        HttpLoop.Instance.ErrorSmgPrompt(20002, this.transform);
                        Destroy(panel);
                    }
                    
                });

                // Cancel only removes the listeners and closes the panel.
                buy2.onClick.AddListener(() =>
                {
                    buy1.onClick.RemoveAllListeners();
                    buy2.onClick.RemoveAllListeners();
                    Destroy(panel);
                });
            }
        }

        public void SendMessage()
        {
            m_TcpAdr = "is_can_enter_chapter";
            ComesOnEnter mode = new ComesOnEnter(DanceLogic.Instance.mCurrDanceId, ClothList(),DanceLogic.Instance.CurrDance.CurrCreatTime);
			// The SDK is told about entering the party before the request is sent, whatever the
			// reply turns out to be.
			Game.Sdk.SdkManage.SdkBridgeSame.EnterParty ();
            m_MsgSend = JsonUtility.ToJson(mode);
            Debug.Log(m_MsgSend);
            AddListenerNetHttp();
        }
        protected override void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);
			IsAcceptSever = false;
			SimpleJSON.JSONNode pares = SimpleJSON.JSONNode.Parse(smg);
            if (pares[HttpKeys.Key_result].AsInt == 61007)
            {
                // The prompt is given a null parent here.
                HttpLoop.Instance.ErrorSmgPrompt(61007, null);
                return;
            }
			SimpleJSON.JSONNode data = pares [HttpKeys.Key_data];
			int is_enough = data ["is_power_enough"].AsInt;//是否活力值足够
			if (is_enough == 0) 
            {
                PowerRecover();
                if (ToChapterEvent != null)
                    ToChapterEvent(false, "power");
                return;
			}
            int match = data[HttpKeys.Key_match].AsInt;//匹配
            string tag = (string)data[HttpKeys.Key_tag];//附加故事的tag
            bool is_m = false;
            // Any nonzero match value counts as matched.
            if (match != 0)
                is_m = true;
           
			if (ToChapterEvent != null) {
				ToChapterEvent(is_m, tag);	
			}
        }
    }
}
