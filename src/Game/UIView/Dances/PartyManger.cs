/*
 * Drives the party dance screen's UI from the DanceLogic singleton. Awake subscribes to its
 * influence, time and love-count events, and OnDestroy removes the same handlers. Influence
 * compares each new influence value with the cached one: a gain spawns one flower per point, while
 * a drop or no change sets the bar directly and opens the end prompt (type 2) when SetInfluence
 * returns false. Dance_Prompt shows a full-screen prompt whose click sends "EndDanceCost" with its
 * type, and routes other types to a two-button dialog whose confirm button sends 3. EventAccounts
 * opens the settlement panel, whose button reloads GameMain and clears the current dance.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Logic;
using Game.Sockets;
using Game.Manage;

namespace Game.UIView.Dances
{
    //派对舞场景管理器UI管理器脚本
    public class PartyManger : MonoBehaviour
    {
        #region
        public DanceManage danceManage { private get; set; }
        public TalkTimer talkTimer;//派对倒计时
        public TalkInfluence talkInfluence;//派对人气
        public Text love_text;//爱心
        #endregion

        string RMpath = "Prefab/Talk/";//资源路径
        DanceLogic talk;//派对舞逻辑类
        GameObject flower;
        GameObject EventInfo;//活动生成主界面对象
        GameObject mQuestCheck;
        GameObject mAccounts;//结算
        Transform fTrans;
        /// <summary>
        /// Last influence value shown, kept so Influence can work out how many points were gained
        /// since the previous event.
        /// </summary>
        int influ;//当前的人气值
        private void Awake()
        {
            talk = Singleton<DanceLogic>.Instance;//初始化逻辑脚本
            fTrans = talkInfluence.transform;
            // Loaded once here; RMinstance clones this prefab once per gained influence point.
            flower = Resources.Load(RMpath + "Object_Flower_Add") as GameObject;
            //委托事件
            talk.InfluenceEvent += Influence;
            talk.TimeEvent += Timer;
            talk.LoveNumEvent += Love_Num;
            //进入界面初始化一次
            if (talk.IsFirstEnter)
            {
                influ = talk.DanceInfluence;
                talkInfluence.SetInflen(influ);
                // influ was just set to the current value, so this call takes the no-gain branch:
                // it spawns no flowers and only passes the value to SetInfluence, which can open
                // the end prompt at once.
                Influence();
            }
        }
        /// <summary>
        /// Must mirror the three subscriptions in Awake, or the handlers stay registered on the
        /// singleton after this object is gone.
        /// </summary>
        private void OnDestroy()
        {
            //将委托移除
            talk.InfluenceEvent -= Influence;
            talk.TimeEvent -= Timer;
            talk.LoveNumEvent -= Love_Num;
        }
        /// <summary>
        /// 时间差费提示
        /// </summary>
        public void Dance_Prompt(int type)
        {
            // Only types 1 and 2 get the image prompt; any other value, such as 0 or 3, opens the
            // version dialog instead.
            if (type != 2 && type != 1)
            {
                VersionUpdataUI();
                return;
            }
            // Unity reports a destroyed object as null, so once a click destroys the prompt a
            // later call can build a new one.
            if (mAccounts != null) return;//如果已经存在则不创建
            mAccounts = HttpInitCreat.InitHttpInitCreat(RMpath + "EndDancePrompt", transform.parent, new Vector3(540, 960, 0), 0);
            mAccounts.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
            Transform trans_back = mAccounts.transform.GetChild(0);
            // The background sprite is chosen by type, e.g. type 2 loads
            // "UI/Dance/1_shijiandao_2".
            trans_back.GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/Dance/1_shijiandao_" + type);
            if (type == 1)
            {
                PlaySounds.Instance.PlayBtnSounds(25);
            }
            else if (type == 2)
            {
                PlaySounds.Instance.PlayBtnSounds(26);
            }
            Button btn = mAccounts.GetComponent<Button>();
            // The whole prompt is one Button: a click clears its listeners, sends the type and
            // destroys the prompt.
            UnityAction call = delegate
            {
                btn.onClick.RemoveAllListeners();
                Singleton<EventDispatch>.Instance.TriggerEvent<int>("EndDanceCost", type);
                Destroy(mAccounts);
            };
            btn.onClick.AddListener(call);

            // Below level 15 a teaching image is also laid over ForeCanvas; GameObject.Find
            // returns null when no object of that name exists, so ForeCanvas and
            // GameDanceTeachObject must be present.
            if (UserPlayer.Instance.Level < 15)
            {
                GameObject teacher_img = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);

                if (type == 1)
                {
                    GameObject.Find("GameDanceTeachObject").GetComponent<TeachDanceTask>().eft2.SetActive(false);
                    teacher_img.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_17");
                }
                else if (type == 2)
                {
                    GameObject.Find("GameDanceTeachObject").GetComponent<TeachDanceTask>().eft2.SetActive(false);

                    teacher_img.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_15");

                }
            }
        }

        //处理版本提示

        private void VersionUpdataUI()
        {
            // Gets its own Canvas with sorting order 700 and a GraphicRaycaster so the dialog
            // draws on top and receives clicks.
            GameObject exitGame = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform.parent, Vector3.zero, 0);
            Canvas can = exitGame.AddComponent<Canvas>();
            can.overrideSorting = true;
            can.sortingOrder = 700;
            exitGame.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            Transform t = exitGame.transform;
            // Child indices follow the prefab layout: texts at 1 and 2 under child 0, buttons at 3
            // and 4 under child 1.
            GameObject textObj1 = t.GetChild(0).GetChild(1).gameObject;
            // The message key depends on DanceTarget.isHave.
            if (DanceTarget.isHave)
            {
                textObj1.GetComponent<UnityEngine.UI.Text>().text = Singleton<Language>.Instance.Get("21073");
            }
            else
            {
                textObj1.GetComponent<UnityEngine.UI.Text>().text = Singleton<Language>.Instance.Get("21074");
            }

            textObj1.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(13f, -10, 0);
            UnityEngine.UI.Text text = t.GetChild(0).GetChild(2).GetComponent<UnityEngine.UI.Text>();
            text.text = Singleton<Language>.Instance.Get("21075");
            ((Component)text).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(7, 60, 0); ;

            Transform t1 = t.GetChild(1);
            UnityEngine.GameObject text_c;
            t1.GetChild(0).gameObject.SetActive(false);
            t1.GetChild(2).gameObject.SetActive(false);
            text_c = t1.GetChild(1).gameObject;
            UnityEngine.UI.Image text_c_i = text_c.GetComponent<UnityEngine.UI.Image>();
            text_c_i.sprite = HttpInitCreat.LoadSprite("UI/null");
            text_c_i.SetNativeSize();
            text_c.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-180, -9, 0);
            UnityEngine.UI.Button but1 = t1.GetChild(3).GetComponent<UnityEngine.UI.Button>();
            but1.GetComponentInChildren<UnityEngine.UI.Text>().text = Singleton<Language>.Instance.Get("20008");
            // Confirm clears both buttons' listeners, destroys the dialog and sends 3, which
            // differs from the 1 and 2 sent by Dance_Prompt.
            UnityEngine.Events.UnityAction call1 = delegate ()
            {

                but1.GetComponent<Button>().onClick.RemoveAllListeners();
                t1.GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();
                Destroy(exitGame);
                Singleton<EventDispatch>.Instance.TriggerEvent<int>("EndDanceCost", 3);

            };
            but1.onClick.AddListener(call1);
            UnityEngine.UI.Button but2 = t1.GetChild(4).GetComponent<UnityEngine.UI.Button>();
            // Cancel closes the dialog without sending any event.
            UnityEngine.Events.UnityAction call2 = delegate ()
            {
                but1.GetComponent<Button>().onClick.RemoveAllListeners();
                t1.GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();
                Destroy(exitGame);
            };
            but2.onClick.AddListener(call2);
        }

        /// <summary>
        /// 委托计时器
        /// </summary>
        void Timer()
        {
            // Reads the time from talk rather than from an event argument.
            int time = talk.DanceTime;
            talkTimer.Set_Timer(time);
        }
        /// <summary>
        /// 爱心
        /// </summary>
        void Love_Num(int num)
        {
            love_text.text = num.ToString();
        }
        /// <summary>
        /// 委托人气值
        /// </summary>
        void Influence()
        {
            int influ_c = talk.DanceInfluence;
            // No gain: set the bar directly; a false return from SetInfluence opens the end prompt
            // with type 2.
            if (influ >= influ_c)
            {
                if (!talkInfluence.SetInfluence(influ_c))
                {
                    //结算
                    Dance_Prompt(2);
                }
                influ = influ_c;
                return;
            }
            // On a gain, e.g. influ 10 and influ_c 13, three flowers spawn under fTrans, each
            // given talkInfluence; this branch does not call SetInfluence.
            int num = influ_c - influ;
            for (int i = 0; i < num; i++)
            {
                RMinstance(flower, fTrans).GetComponent<TestAnim>().TIfluen = talkInfluence;
            }
            influ = influ_c;
        }
        /// <summary>
        /// 资源载入
        /// </summary>
        /// <param name="pRMgo"></param>
        GameObject RMinstance(GameObject pRMgo, Transform pRMtrans)
        {
            GameObject ins_c = GameObject.Instantiate(pRMgo);
            // SetParent keeps world position by default, and scale is reset to one under the new
            // parent.
            ins_c.transform.SetParent(pRMtrans);
            ins_c.transform.localScale = Vector3.one;
            return ins_c;
        }
        /// <summary>
        /// 结算
        /// </summary>
        public void EventAccounts(DanceManage dacneMgr)
        {
            // A null manager opens no panel.
            if (dacneMgr == null)
            {
                return;
            }
            string path = RMpath + "DanceSettleAccounts";
            GameObject Accounts = HttpInitCreat.InitHttpInitCreat(path, transform.parent.parent, Vector3.zero, 0);
            HttpDanceAccounts acc = Accounts.GetComponent<HttpDanceAccounts>();

            // Close reloads GameMain, runs loadOverDo, then clears the current dance from
            // DanceLogic.
            UnityAction call = delegate ()
            {
                //当按钮关闭后从新加载GameMain场景为啥:答：倒计时原因
                GameStartLogic.Instance.LoadScence("GameMain");
                Accounts.transform.GetChild(7).GetComponent<Button>().onClick.RemoveAllListeners();
                GameStartLogic.Instance.loadOverDo();
                Singleton<DanceLogic>.Instance.ClearCurrDance();
            };
            Accounts.transform.GetChild(7).GetComponent<Button>().onClick.AddListener(call);
            PlaySounds.Instance.PlayBtnSounds(25);
            // The close button is disabled right after its listener is added, and only then is
            // EndDanceMgr called.
            Accounts.transform.GetChild(7).GetComponent<Button>().interactable = false;
            dacneMgr.EndDanceMgr();
        }

        public void CheckTask()
        {
            // The task panel is created on the first call and reused later; each call only shows
            // it again.
            if (mQuestCheck == null)
            {
                string path = "Prefab/MainMenu/Task_Plane";
                mQuestCheck = HttpInitCreat.InitHttpInitCreat(path, transform.parent.parent, Vector3.zero, 0);
            }
            mQuestCheck.SetActive(true);
        }
    }
}
