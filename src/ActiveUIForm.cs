/*
 * Runs a daily-activity reward panel with a points bar and five threshold rewards, a list of task
 * rows, one button for level rewards, and one button for three timed daily gifts. From level 60
 * the level button serves cumulative-login rewards instead. Awake loads the static CSV tables once
 * through ReadActive, wires the buttons and asks the server for get_liveness_info. ActiveSmg then
 * builds the whole view from that reply. Each claim posts a request whose callback plays the
 * reward and moves the button on to the next entry. Instance fields such as currActive, currPower,
 * arrLevel and arrLogin record which item a pending reply belongs to.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Award;
using Game.Sockets;
using SimpleJSON;

public class ActiveUIForm : MonoBehaviour
{
    /// <summary>
    /// Pair of strings read from a table row, whose meaning depends on the table. For point
    /// rewards, content is the reward type and value is the amount. For LevelGift and DayGift,
    /// content holds the whole raw CSV line, and for LevelGift value holds the id of the following
    /// row.
    /// </summary>
    public struct ActiveModle
    {
        public string content;
        public string value;
        /// <summary>
        /// A type of "ticket" is stored as "lottery", the name that SetSelfSprite, RewardActive and
        /// the AwardMgr lookups test for; value is kept unchanged in both branches.
        /// </summary>
        public ActiveModle(string cont,string num)
        {
            if (cont!="ticket")
            {
                value = num;
                content = cont;
            }
            else
            {
                content = "lottery";
                value = num;
            }
          
        }
    }

    /// <summary>
    /// One row of TimetGift.csv; startTime and endTime are minutes since midnight, so 12:30 is
    /// stored as 750.
    /// </summary>
    public struct TimeModle
    {
        public int id;
        public string type;
        public int giftId;
        public int num;
		public int startTime;
        public int endTime;
        public string Content;
    }
    /// <summary>
    /// Request body for get_liveness_gift. JsonUtility writes public fields under their own names,
    /// so field names must match what the server expects. Set() runs first, as it does for the
    /// plain SerializeMode request in Awake.
    /// </summary>
    [Serializable]
    public class ActiveSumnit : SerializeMode
    {
        public int liveness_num;
        public ActiveSumnit(int num)
        {
            this.Set();
            liveness_num = num;
        }
    }
    /// <summary>
    /// Request body for get_level_gift, carrying the level whose gift is claimed.
    /// </summary>
    [Serializable]
    public class LevelSumnit : SerializeMode
    {
        public int user_level;
        public LevelSumnit(int num)
        {
            this.Set();
            user_level = num;
        }
    }
    /// <summary>
    /// Request body for get_timing_gift, carrying the timed slot id (1 to 3) held in currPower.
    /// </summary>
    [Serializable]
    public class PowerSumnit : SerializeMode
    {
        public int reach_timing_id;
        public PowerSumnit(int num)
        {
            this.Set();
            reach_timing_id = num;
        }
    }
    /// <summary>
    /// Request body for get_login_gift, carrying the login-day id taken from arrLogin.
    /// </summary>
    [Serializable]
    public class LoginSumnit : SerializeMode
    {
        public int login_num;
        public LoginSumnit(int num)
        {
            this.Set();
            login_num = num;
        }
    }
    Scrollbar barActive;
    GameObject exitGame;
    float zero = 0.1f;
    string path = "UI/UIPartyMain/Active/";
    Text barValue;
    RectTransform rectGoodPartent;
    /// <summary>
    /// Points parsed by SetBarActive; GetRewardActive refuses any threshold above it.
    /// </summary>
    int active;
    /// <summary>
    /// Threshold whose claim is in flight, read by RewardActive to pick the reward and button;
    /// reset to 0 after a reply either way.
    /// </summary>
    int currActive;
    int totchActive;
    /// <summary>
    /// Number of thresholds already claimed according to the server, decremented on each successful
    /// claim.
    /// </summary>
    int pushNum;
    /// <summary>
    /// Level ids the server reports as claimable. Claimed entries are set to 0 instead of removed,
    /// so the next one to claim is always the first nonzero entry.
    /// </summary>
    int[] arrLevel;
    bool isActives;
    Button[] activeReward;
    /// <summary>
    /// Cursor and split CSV fields for the RewardLevel() chain; shared by level and login claims,
    /// and reset to 0 before each chain starts.
    /// </summary>
    int nLevelIndex;
    string[] mLevelData;
    /// <summary>
    /// isPower is true only while the slot in currPower is reported reachable and not yet claimed
    /// in this session.
    /// </summary>
    bool isPower;
    int currPower;
    /// <summary>
    /// When true, the child-6 button claims DayGift login rewards instead of level rewards.
    /// </summary>
    bool isLogin;
    /// <summary>
    /// Total login days from the server; entries above it in the DayGift table are not yet reached.
    /// </summary>
    int loginTotalDay;
    int[] arrLogin;
    /// <summary>
    /// Localized strings, read once when the component is created. canGet doubles as a marker,
    /// because ActiveSmg compares button text against it to choose the highlighted sprite.
    /// </summary>
    string canGet = Singleton<Language>.Instance.Get("21155");
    string canNoGet = Singleton<Language>.Instance.Get("21156");
    string loginDater = Singleton<Language>.Instance.Get("21157");
    string day = Singleton<Language>.Instance.Get(  "21158");
    string levleStr = Singleton<Language>.Instance.Get(   "21159");
    string timeStr = Singleton<Language>.Instance.Get(   "21160");
    string Num50Str = Singleton<Language>.Instance.Get(   "21161");
    string timetamonStr = Singleton<Language>.Instance.Get("21162");
    string timetadayStr = Singleton<Language>.Instance.Get("21163");
    string loginDayStr = Singleton<Language>.Instance.Get(   "21164");
    string poewrRewardStr = Singleton<Language>.Instance.Get("21165");
    string loginrewaedStr = Singleton<Language>.Instance.Get(  "21166");
    /// <summary>
    /// Largest login-day id in DayGift.csv, set by ReadActive; searches for upcoming login rewards
    /// stop at this day.
    /// </summary>
    public static int loginDay = 0;
    /// <summary>
    /// Static tables shared by every instance. ReadActive fills them once, and they outlive the
    /// destroyed panel.
    /// </summary>
    public static Dictionary<string, ActiveModle> mDicActive = new Dictionary<string, ActiveModle>();
    public static Dictionary<int, ActiveModle> mLevleReward = new Dictionary<int, ActiveModle>();
    public static Dictionary<int, ActiveModle> mLoginReward = new Dictionary<int, ActiveModle>();
    public static Dictionary<int, TimeModle> mTimerReward = new Dictionary<int, TimeModle>();
    static Dictionary<string, int> ml;


    /// <summary>
    /// Fills the static tables from streaming-asset CSVs. Every file skips its first two rows.
    /// </summary>
    static void ReadActive()
    {
        // Only mDicActive serves as the loaded flag; the other tables are assumed to have been
        // filled in the same earlier call.
        if (mDicActive.Count != 0)
        {
            return;
        }
        string[] arr = StreamTool.LoadStreamingText("ActivePiontGift.csv");
        if (arr != null && arr.Length > 2)
        {
            for (int i = 2, len = arr.Length; i < len; ++i)
            {
                if (string.IsNullOrEmpty(arr[i])) continue;
				string[] splits = arr[i].Split(',');
				// For non-ticket rows the amount is column 3 with its last character dropped,
				// since it is the row's final field; ticket rows take column 2 as it stands.
				if (splits[1] != "ticket") {
					mDicActive.Add(splits[0], new ActiveModle(splits[1], splits[3].Remove(splits[3].Length - 1, 1)));
				} else {
					mDicActive.Add(splits[0], new ActiveModle(splits[1], splits[2]));
				}
            }
        }

        arr = StreamTool.LoadStreamingText("ActiveTable.csv");
        if (arr != null && arr.Length > 2)
        {
            for (int i = 2, len = arr.Length; i < len; ++i)
            {
                if (string.IsNullOrEmpty(arr[i])) continue;
                string[] splits = arr[i].Split(',');
                // The login_num count has its own row built in ActiveSmg, and login_long rows are
                // not listed.
                if (splits == null||splits[0].Equals("login_long"))
                {
                    continue;
                }
                // '^' stands in for commas inside a field, because ',' separates the columns; for
                // example, "a^b" is stored as "a,b".
                string value = splits[2].Remove(splits[2].Length - 1, 1);
                if (!string.IsNullOrEmpty(value))
                {
                    value=value.Replace("^", ",");
                }
                mDicActive.Add(splits[0], new ActiveModle(splits[1], value));
            }
        }

        arr = StreamTool.LoadStreamingText("LevelGift.csv");
        if (arr != null && arr.Length > 2)
        {
            int len = arr.Length;
            string next = string.Empty;
            // Walking backwards lets next hold the id of the row below. For rows 5, 10 and 15, the
            // table gets 15 with "", 10 with "15" and 5 with "10". The raw line is kept so that
            // RewardLevel() can split it later.
            for (int i = len - 1; i >= 2; --i)
            {
                if (string.IsNullOrEmpty(arr[i])) continue;
                string[] splits = arr[i].Split(',');
                int id = 0;
                int.TryParse(splits[0], out id);
                mLevleReward.Add(id, new ActiveModle(arr[i], next));
                next = splits[0];
            }
        }

        arr = StreamTool.LoadStreamingText("DayGift.csv");
        if (arr != null && arr.Length > 2)
        {
            int len = arr.Length;
            for (int i = len - 1; i >= 2; --i)
            {
                if (string.IsNullOrEmpty(arr[i])) continue;
                string[] splits = arr[i].Split(',');
                int id = 0;
                int.TryParse(splits[0], out id);
                mLoginReward.Add(id, new ActiveModle(arr[i],string.Empty));
                // loginDay comes from the row at index len-2, the first one this backwards loop
                // reaches when the last line is empty.
                if (i == len - 2)
                {
                    int.TryParse(splits[0], out loginDay);
                    Debug.Log("loginDay:"+ loginDay);
                }
            }
        }
        arr = StreamTool.LoadStreamingText("TimetGift.csv");
        if (arr != null && arr.Length > 2)
        {
            int len = arr.Length;
            for (int i = len - 1; i >= 2; --i)
            {
                if (string.IsNullOrEmpty(arr[i])) continue;
                string[] splits = arr[i].Split(',');
                int id = 0;
                int.TryParse(splits[0], out id);
                TimeModle timeModle= new TimeModle();
                timeModle.id = id;
                timeModle.type = splits[3];
                timeModle.giftId = Game.Tool.FontTool.tryParse(splits[4]);
                timeModle.num = Game.Tool.FontTool.tryParse(splits[5]);
                string[] timeStr = splits[1].Split('_');
                // "H_M" becomes minutes since midnight; for example, "12_30" gives 12*60+30 = 750.
                timeModle.startTime = Game.Tool.FontTool.tryParse(timeStr[0]) * 60 + Game.Tool.FontTool.tryParse(timeStr[1]);
                timeStr = splits[2].Split('_');
                timeModle.endTime = Game.Tool.FontTool.tryParse(timeStr[0]) * 60 + Game.Tool.FontTool.tryParse(timeStr[1]);
                // The '^'-restored text is what RewardShowInfo shows in its popup, using slot 1.
                string value = splits[6];
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Replace("^", ",");
                }
                timeModle.Content = value;
                mTimerReward.Add(id, timeModle);
                  
            }
        }
    }
  

    /// <summary>
    /// Looks up widgets by fixed child indices, so reordering the prefab hierarchy breaks these
    /// lookups.
    /// </summary>
    void Awake()
    {
		barActive = transform.GetComponentInChildren<Scrollbar>();
        barValue = barActive.transform.parent.GetChild(2).GetComponent<Text>();
        rectGoodPartent = transform.GetChild(4).GetChild(0).GetComponent<RectTransform>();
        transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
            {
                // Destroy takes effect at the end of the frame, so removing the listener first
                // makes further clicks in that frame do nothing.
                transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
                Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", false, true);
				Destroy (gameObject);
                
            });
        // Five buttons in hierarchy order. Index 0 to 4 stands for thresholds 10, 30, 50, 70 and
        // 100, the same mapping that SetSelfSprite, SetCanSprite and SetCanedSprite use.
        activeReward = barActive.transform.parent.GetComponentsInChildren<Button>();
        activeReward[0].onClick.AddListener(delegate {
            GetRewardActive(10);
        });
        activeReward[1].onClick.AddListener(delegate {
            GetRewardActive(30);
        });
        activeReward[2].onClick.AddListener(delegate {
            GetRewardActive(50);
        });
        activeReward[3].onClick.AddListener(delegate {
            GetRewardActive(70);
        });
        activeReward[4].onClick.AddListener(delegate {
            GetRewardActive(100);
        });
        // The tables must be loaded before the reply reaches ActiveSmg, which indexes mDicActive,
        // mLevleReward, mLoginReward and mTimerReward.
        ReadActive();
        transform.GetChild(6).GetComponent<Button>().onClick.AddListener(GetRewardLevel);
        transform.GetChild(7).GetComponent<Button>().onClick.AddListener(GetRewardPower);
        SerializeMode mode = new SerializeMode();
        mode.Set();
        HttpPublishClient httpClient = new HttpPublishClient(JsonUtility.ToJson(mode), "get_liveness_info", ActiveSmg, 1);
        // When the push flag for liveness is 1, the server is told through set_push, and the reply
        // is ignored.
        if (PartyMainDown.Instance.pushInfo.liveness == 1)
        {
            HttpPublishClient httpClient1 = new HttpPublishClient(JsonUtility.ToJson(new SetPushMode("liveness")), "set_push", null, 1);
        }
    }
    /// <summary>
    /// Builds the whole panel from the get_liveness_info reply; any nonzero error leaves the panel
    /// unfilled.
    /// </summary>
    void ActiveSmg(string smg,int error)
    {
        if (error != 0)
        {
            return;
        }
        Debug.Log("每日任务信息" + smg);
        JSONNode jSONClass = JSONNode.Parse(smg);
        JSONNode data = jSONClass[HttpKeys.Key_data];
        JSONNode dataNum = data["user_liveness"];
        string num = dataNum["login_num"];
        // The login row shows only for a nonzero count. isNum=1 keeps the count out of the "x"
        // suffix, so 3 days reads "+3".
        if (FontTool.tryParse(num) != 0)
        {
            SetActionEvenyTask(loginDayStr + num+day,num,int.Parse(num), 1);
        }
        // The bar is set before the claimed list is applied, so that SetCanedSprite below
        // overrides the claimable look from SetCanSprite.
        SetBarActive(dataNum["liveness_num"]);
        int index = 0;
        foreach (KeyValuePair<string, ActiveModle> item in mDicActive)
        {
            ++index;
            // The first five enumerated entries are skipped as the threshold rewards. Every other
            // key becomes a task row whose progress value is read from the reply under the same
            // key.
            if (item.Key != "login_num" && index > 5)
            {
                SetActionEvenyTask(item.Value.content, item.Value.value, dataNum[item.Key].AsInt); 
            }
        }
        Debug.Log("活跃度任务数量 ： "+(index-4));
        // Rows are 158 units tall, and the height is the entry count minus 4; with 12 entries the
        // list is 8 rows, or 1264 units.
        rectGoodPartent.sizeDelta = new Vector3(rectGoodPartent.sizeDelta.x,158*(index-4),0);
        JSONArray dataArr = (JSONArray)dataNum["liveness"];
        pushNum = 0;
        // Thresholds listed here were already claimed, and ids other than the five thresholds are
        // counted but otherwise ignored.
        if (dataArr!= null&&dataArr.Count!=0)
        {
            int len = dataArr.Count;
            for (int i = 0; i < len; i++)
            {
                pushNum++;
                int id = dataArr[i].AsInt;
                if (id == 10)
                {
                    SetCanedSprite(0);
                }
                else if (id == 30)
                {
                    SetCanedSprite(1);
                }
                else if (id == 50)
                {
                    SetCanedSprite(2);
                }
                else if (id == 70)
                {
                    SetCanedSprite(3);
                }
                else if (id == 100)
                {
                    SetCanedSprite(4);
                }
            }
        }
        isLogin = false;
        dataArr = (JSONArray)data["level_is_reach"]["reach_level_list"];
      
         if (dataArr != null&&dataArr.Count!=0)
        {
            arrLevel = new int[dataArr.Count];
            for (int i = 0; i < dataArr.Count; i++)
            {
                arrLevel[i] = dataArr[i].AsInt;
            }
            // The first claimable level is shown; the rest wait in arrLevel for later claims.
            RewardLevel(string.Format(levleStr, arrLevel[0]), canGet);
        }
        else
        {
            // With nothing to claim, level 60 and above switches the button to login rewards.
            // Below that the button is disabled and shows the next level that has a gift.
            int lvl = UserPlayer.Instance.Level;
            if (lvl >= 60)
            {
                isLogin = true;
            }
            else
            {
                transform.GetChild(6).GetComponent<Button>().interactable = false;
                ActiveModle modle;
                // For example, at level 23 with gifts at 25 and 30, the scan shows level 25 as not
                // claimable; if no gift lies up to 60, the text is left unchanged.
                for (int i = lvl+1; i <= 60; ++i)
                {
                    if (mLevleReward.TryGetValue(i, out modle))
                    {
                        RewardLevel(string.Format(levleStr, i), canNoGet);
                        break;
                    }

                }
            }
        }
        Debug.Log("isLogin:" + isLogin);
        dataArr = (JSONArray)data["timing_is_reach"];
        if(dataArr!=null&&dataArr.Count!=0)
        {
            currPower = dataArr[0].AsInt;
            isPower = true;
            // A slot id outside 1 to 3 leaves the text unchanged while isPower stays true.
            if (currPower == 1)
            {
				RewardPower(Num50Str,canGet,TimeString(mTimerReward[1].startTime,mTimerReward[1].endTime));
            }
            else if (currPower == 2)
            {
                RewardPower(Num50Str, canGet, TimeString(mTimerReward[2].startTime, mTimerReward[2].endTime));
            }
            else if (currPower == 3)
            {
                RewardPower(Num50Str, canGet, TimeString(mTimerReward[3].startTime, mTimerReward[3].endTime));
            }
        }
        else
        {
            DateTime time = ServerTime.Now;
            // Minutes since midnight on the server clock, compared against the slot windows; for
            // example, 13:10 gives 790.
            int hour = time.Hour * 60 + time.Minute; ;
            Debug.Log("hour:" + hour);
            isPower = false;
            // The checks assume slots 1, 2 and 3 are in time order. The panel shows the next slot
            // as upcoming, or the current slot as open.
            if (hour < mTimerReward[1].startTime)
            {
                RewardPower(Num50Str, timeStr, TimeString(mTimerReward[1].startTime, mTimerReward[1].endTime));
            }
            else if (hour >= mTimerReward[1].startTime && hour < mTimerReward[1].endTime)
            {
                RewardPower(Num50Str, poewrRewardStr, TimeString(mTimerReward[1].startTime, mTimerReward[1].endTime));
            }
            else if (hour >= mTimerReward[1].endTime && hour < mTimerReward[2].startTime)
            {
                RewardPower(Num50Str, timeStr, TimeString(mTimerReward[2].startTime, mTimerReward[2].endTime));
            }
            else if (hour >= mTimerReward[2].startTime && hour < mTimerReward[2].endTime)
            {
                RewardPower(Num50Str, poewrRewardStr, TimeString(mTimerReward[2].startTime, mTimerReward[2].endTime));
            }
            else if (hour >= mTimerReward[2].endTime && hour < mTimerReward[3].startTime)
            {
                RewardPower(Num50Str, timeStr, TimeString(mTimerReward[3].startTime, mTimerReward[3].endTime));
            }
            else if (hour >= mTimerReward[3].startTime && hour < mTimerReward[3].endTime)
            {
                RewardPower(Num50Str, poewrRewardStr, TimeString(mTimerReward[3].startTime, mTimerReward[3].endTime));
            }
            else
            {
                // After slot 3 ends, both text fields show the day-over strings instead of a time
                // range.
                RewardPower(Num50Str, timetadayStr, timetamonStr);
            }
        }

        dataArr = (JSONArray)data["level_is_reach"]["reach_login_num"];
        loginTotalDay = data["level_is_reach"]["login_total"].AsInt;
        if (dataArr != null && dataArr.Count != 0)
        {
            int len = dataArr.Count;
            arrLogin = new int[len];
            for (int i = 0; i < len; i++)
            {
                arrLogin[i] = dataArr[i].AsInt;
            }
        }
        // Reached only when level rewards are exhausted at level 60 or above.
        if (isLogin)
        {
         
            if (arrLogin != null&& arrLogin.Length!=0)
            {
                   RewardLogin(loginDater+ arrLogin[0]+day, canGet);
            }
            else
            {
                Debug.Log("loginTotalDay:"+ loginTotalDay);
                ActiveModle modle;
                // Looks for the next DayGift entry after the days already logged. If loginTotalDay
                // is already at or past loginDay, the loop does not run and the text is left as it
                // was.
                for (int i = loginTotalDay+1; i <= loginDay; ++i)
                {
                    if (mLoginReward.TryGetValue(i, out modle))
                    {
                        RewardLogin(loginDater + i + day, canNoGet);
                        isLogin = false;
                        break;
                    }
                    else
                    {
                        if (i == loginDay)
                        {
                            RewardLogin(loginrewaedStr, canNoGet);
                        }
                    }
                }
            }
            Debug.Log("isLogin:" + isLogin);
        }
        // The button is highlighted only when its state text equals canGet, so the choice follows
        // whichever branch above wrote the text last.
        if (transform.GetChild(6).GetChild(3).GetComponent<Text>().text == canGet)
        {
            transform.GetChild(6).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[1];
            transform.GetChild(6).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(6).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[0];
            transform.GetChild(6).GetChild(4).gameObject.SetActive(false);
        }

        if (transform.GetChild(7).GetChild(4).GetComponent<Text>().text == canGet)
        {
            transform.GetChild(7).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[1];
            transform.GetChild(7).GetChild(6).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(7).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[0];
            transform.GetChild(7).GetChild(6).gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Adds one task row under the list. When isNum is 0 and the progress value is above 1, the
    /// amount gets an "x" multiplier: "5" with value 3 shows "+5x3". The row's child 4 is shown
    /// only for a nonzero value.
    /// </summary>
    public void SetActionEvenyTask(string conActive, string addActive,int value,int isNum=0)
    {
        GameObject goodPrefab =Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/TaskView/EvenyTaskItem", rectGoodPartent.transform, UnityEngine.Vector2.zero,0);
        Transform goodsTran = goodPrefab.transform;
        goodsTran.GetChild(0).GetComponent<Text>().text =conActive;
        if (value > 1&&isNum==0)
        {
            addActive = addActive +"x"+ value;
        }
        goodsTran.GetChild(2).GetComponent<Text>().text ="+"+ addActive;
        goodsTran.GetChild(4).gameObject.SetActive(value == 0 ? false : true);

    }
    /// <summary>
    /// Maps points to bar size piecewise, so the five threshold markers fall at fixed positions. 10
    /// gives 0.1, 30 gives 0.32, 50 gives 0.52 and 70 gives 0.725. 100 gives 0.925, and
    /// 0.725+0.00666*30 also lands near 0.925, so the segments meet.
    /// </summary>
    public void SetBarActive(string conActive)
    {
        // Unparseable text leaves active at 0, which gives a size of 0.
        int.TryParse(conActive, out active);
        float num = zero;
        if (active >= 100)
        {
            // Above 100 the size keeps growing, to about 1.0 near 108 points; Unity's Scrollbar
            // clamps size to 0..1.
            num = 0.9250f + 0.0091f * (active-100);
        }
        else if (active > 70)
        {
            num = 0.725f + 0.00666f * (active-70);
        }
        else if (active > 50)
        {
            num = 0.5200f + 0.01025f * (active-50);
        }
        else if (active > 30)
        {
            num = 0.3200f + 0.0100f * (active-30);
        }
        else if (active > 10)
        {
            num = 0.1000f + 0.0110f * (active-10);
        }
        else
        {
            num = 0.01f * active;
        }
        Debug.Log("_active:" + active);
        barActive.size = num;
        barValue.text = conActive;
        // Icons for all five thresholds are set on every call.
        SetSelfSprite(10,0);
        SetSelfSprite(30,1);
        SetSelfSprite(50,2);
        SetSelfSprite(70,3);
        SetSelfSprite(100,4);

        // Every reached threshold gets the claimable look; ActiveSmg then marks claimed ones
        // afterwards.
        if (active >= 10)
        {
            SetCanSprite(0);
        }
        if (active >= 30)
        {
            SetCanSprite(1);
        }
        if (active >= 50)
        {
            SetCanSprite(2);
        }
        if (active >= 70)
        {
            SetCanSprite(3);
        }
        if (active >= 100)
        {
            SetCanSprite(4);
        }

    }

    /// <summary>
    /// Sets a threshold button's icon from its reward type. The key (for example "10") must exist
    /// in mDicActive, or the indexer throws KeyNotFoundException.
    /// </summary>
    private void SetSelfSprite(int _active,int index)
    {
        string url = mDicActive[_active.ToString()].content;
        switch (url)
        {
            case "coin":
                url = ImgPath.Coin;
                break;
            case "power":
                url = ImgPath.Power;
                break;
            case "heart":
                url = ImgPath.Heart;
                break;
            case "lottery":
                url = ImgPath.Ticket;
                break;
            case "diamond":
                url = ImgPath.Diamond;
                break;
            case "money_battle":
            case "money_duel":
                url = ImgPath.Duel;
                break;
            case "money_enchant":
            case "igone":
                url = ImgPath.Enchant;
                break;
            case "lottery_points_heart":
                url = ImgPath.LotteryPointsHeart;
                break;
            case "lottery_points_diamond":
                url = ImgPath.LotteryPointsDiamond;
                break;
            case "lottery_points_activity":
                url = ImgPath.LotteryPointsActiviate;
                break;
        }
        // A type not listed keeps its own string as the load path. Tickets use the third atlas
        // sprite instead of loading by path.
        if (url.Equals(ImgPath.Ticket))
        {
            activeReward[index].transform.GetChild(0).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[2];
        }
        else
        {
            activeReward[index].transform.GetChild(0).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite(url);
        }
    }
    /// <summary>
    /// Shows the claimed look and disables the button, so a claimed threshold cannot be sent again.
    /// </summary>
    void SetCanedSprite(int index)
    {
        activeReward[index].interactable = false;
        activeReward[index].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        activeReward[index].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Shows the claimable look but leaves interactable as it is.
    /// </summary>
    void SetCanSprite(int index)
    {
        activeReward[index].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        activeReward[index].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores thresholds above the current points. The threshold is stored in currActive, because
    /// the reply callback has no other way to know which one was claimed.
    /// </summary>
    void GetRewardActive(int _active)
    {
        if (_active > active) return;
        currActive = _active;
        isActives = false;
        totchActive =0;
        ActiveSumnit modle = new ActiveSumnit(_active);
        HttpPublishClient httpClient = new HttpPublishClient(JsonUtility.ToJson(modle), "get_liveness_gift", RewardActive, 1);
    }

    void RewardActive(string smg, int error)
    {
        if (error != 0)
        {
            currActive = 0;
            HttpLoop.Instance.ErrorSmgPrompt(error, transform, null);
            return;
        }
        // Plays the reward stored for the threshold. For lottery the last AwardShow argument is 1,
        // and for every other type it is the parsed amount.
        pushNum--;
         ActiveModle modle = mDicActive[currActive.ToString()];
        int num = 0;
        int.TryParse(modle.value, out num);
        if (modle.content == "lottery")
        {
            AwardMgr.Get(AwardMgr.GetType(modle.content)).AwardShow(num, transform.parent,null,1);
        }
        else
        {
            AwardMgr.Get(AwardMgr.GetType(modle.content)).AwardShow(num, transform.parent, null, num);
        }
        if (currActive == 10)
        {
            SetCanedSprite(0);
        }
        else if (currActive == 30)
        {
            SetCanedSprite(1);
        }
        else if (currActive == 50)
        {
            SetCanedSprite(2);
        }
        else if (currActive == 70)
        {
            SetCanedSprite(3);
        }
        else if (currActive == 100)
        {
            SetCanedSprite(4);
        }
        currActive = 0;
    }
    /// <summary>
    /// Claims either the next login reward or the next level reward, depending on isLogin.
    /// </summary>
    void GetRewardLevel()
    {
        Debug.Log("isLogin:"+isLogin);
        isActives = false;
        totchActive = 0;
        if (isLogin)
        {
            GetRewardLogin();
        }
        else if(arrLevel!=null)
        {
            int len = arrLevel.Length;
               for (int i = 0; i < len; i++)
            {
                // Sends only the first unclaimed level and returns; the reply handler moves the
                // display on to the next one.
                if (arrLevel[i] != 0)
                {
                    LevelSumnit modle = new LevelSumnit(arrLevel[i]);
                    HttpPublishClient httpClient = new HttpPublishClient(JsonUtility.ToJson(modle), "get_level_gift", RewardLevel, 1);
                    return;
                }
            }
            // All listed levels are zeroed, so the button is switched off.
            SetLevelEffect();
        }
    }
    /// <summary>
    /// Disabled, plain sprite, badge hidden; the counterpart of SetLoginEffect.
    /// </summary>
    void SetLevelEffect()
    {
        transform.GetChild(6).GetComponent<Button>().interactable = false;
        transform.GetChild(6).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[0];
        transform.GetChild(6).GetChild(4).gameObject.SetActive(false);
    }

    void SetLoginEffect()
    {
        transform.GetChild(6).GetComponent<Button>().interactable = true;
        transform.GetChild(6).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[1];
        transform.GetChild(6).GetChild(4).gameObject.SetActive(true);
    }
    /// <summary>
    /// Writes the title and state texts of the child-6 button; RewardLogin(string,string) writes
    /// the same two fields.
    /// </summary>
    void RewardLevel(string level,string state)
    {
        Text [] texts=transform.GetChild(6).GetComponentsInChildren<Text>();
        texts[0].text = level;
        texts[1].text = state;
    }

    /// <summary>
    /// Formats two minute counts as a range; for example, 750 and 840 give "12:30-14:00".
    /// </summary>
    string TimeString(int timeStart,int endStart)
    {
        Debug.Log((timeStart / 60));
        return string.Format("{0:D2}:{1:D2}-{2:D2}:{3:D2}", timeStart / 60, timeStart % 60, endStart / 60, endStart % 60);
    }

    /// <summary>
    /// The first text is always Num50Str; the power argument only appears in the log.
    /// </summary>
    void RewardPower(string power, string state,string timer)
    {
        Debug.Log("power:   "+ power+"   state:   "+state+"   timer:   "+ timer);
        Text[] texts = transform.GetChild(7).GetComponentsInChildren<Text>();
        texts[0].text = Num50Str;
        texts[1].text = state;
        texts[2].text = timer;
    }

	/// <summary>
	/// Reply to get_level_gift. It advances the button to the next entry and then plays the rewards
	/// of the level just claimed.
	/// </summary>
	void RewardLevel(string smg,int error)
    {
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, transform, null);
            return;
        }

        // The first nonzero entry is the level that was just claimed, because GetRewardLevel sent
        // that one.
        int len = arrLevel.Length;
        for (int i = 0; i < len; i++)
        {
            if (arrLevel[i] != 0)
            {
                // Another claimable level remains, so it is shown next as claimable.
                if (i + 1 < len)
                {
                    RewardLevel(string.Format(levleStr, arrLevel[i + 1]), canGet);
                }
                else
                {
                    // The last level is done. At 60 and above the button switches to login
                    // rewards; below 60 it shows the next level gift as not claimable.
                    if (UserPlayer.Instance.Level >= 60)
                    {
                        SetLevelEffect();

                        ActiveModle modle;
                        // The first DayGift entry from day 1 up to loginTotalDay is shown as
                        // claimable, and isLogin is turned on. If none exists, entries after
                        // loginTotalDay are searched as upcoming.
                        for (int j = 1; j <= loginTotalDay; ++j)
                        {
                            if (mLoginReward.TryGetValue(j, out modle))
                            {
                                RewardLogin(loginDater + j + day, canGet);
                                SetLoginEffect();
                                isLogin=true;
                                break;
                            }
                            else
                            {
                                if (j == loginTotalDay)
                                {
                                    for (int t= loginTotalDay + 1; t <= loginDay; ++t)
                                    {
                                        if (mLoginReward.TryGetValue(t, out modle))
                                        {
                                            RewardLogin(loginDater + t + day, canNoGet);
                                            isLogin = false;
                                            SetLevelEffect();
                                            break;
                                        }
                                        else
                                        {
                                            if (t == loginDay)
                                            {
                                                SetLevelEffect();
                                                RewardLogin(loginrewaedStr, canNoGet);
                                            }
                                        }
                                    }

                                  
                                }
                            }
                        }
                    }
                    else
                    {
                        // Searches upward from the claimed level for the next level that has a
                        // gift.
                        for (int j = arrLevel[i] + 1; j <= 60; ++j)
                        {
                            ActiveModle modle;
                            if (mLevleReward.TryGetValue(j, out modle))
                            {
                                SetLevelEffect();
                                RewardLevel(string.Format(levleStr, j), canNoGet);
                                break;
                            }

                        }
                    }
                }
                nLevelIndex = 0;
                ActiveModle modle1;
                mLevleReward.TryGetValue(arrLevel[i], out modle1);
                // A missing table entry yields a default struct with null content, so no rewards
                // are played.
                if (modle1.content != null)
                {
                    mLevelData = modle1.content.Split(',');
                    RewardLevel();
                }
                // Zeroed after the display update, so the next GetRewardLevel sends the following
                // level.
                arrLevel[i] = 0;
                break;              
            }
        }
    }

    /// <summary>
    /// Plays one reward from mLevelData, then returns as the AwardShow callback to play the next.
    /// The fields hold up to five (type, amount, id) triples starting at index 1, so the triples
    /// sit at 1, 4, 7, 10 and 13.
    /// </summary>
    void RewardLevel()
    {
        // nLevelIndex 0 reads fields 1 to 3, and nLevelIndex 2 reads fields 7 to 9; past index 15
        // the chain stops and resets.
        int index = nLevelIndex * 3 + 1;
        if (index> 15)
        {
            nLevelIndex = 0;
            return;
        }
        ++nLevelIndex;
        string type = mLevelData[index];
        if (string.IsNullOrEmpty(type))
        {
            // An empty type ends the chain early for rows with fewer than five rewards.
            nLevelIndex = 0; return;
        }
        string num =mLevelData[index+1];
        string giftId= mLevelData[index+2];
        // Field 15 is the last field of the row and carries the trailing character, which is
        // dropped as in ReadActive.
        if (index == 13)
        {
            giftId = giftId.Remove(giftId.Length - 1, 1);
        }
        int value = 0;
        int.TryParse(num, out value);
        int giftValue = 0;
        int.TryParse(giftId, out giftValue);
        // Types are normalized to the names AwardMgr is given elsewhere here: anything containing
        // "ticket" becomes "lottery", and "money_enchant" becomes "igone".
        if (type.Contains("ticket"))
        {
            type = "lottery";
        }
        if (type== "money_enchant")
        {
            type = "igone";
        }
        // Every reward but the fifth passes this method as its callback, so rewards show one after
        // another; the fifth ends the chain.
        if (index != 13)
        {
            AwardMgr.Get(AwardMgr.GetType(type)).AwardShow(value, transform.parent, RewardLevel, giftValue);
        }
        else
        {
            AwardMgr.Get(AwardMgr.GetType(type)).AwardShow(value, transform.parent, null, giftValue);
        }
    }
    
    /// <summary>
    /// Clears the highlight first. When no slot is open and unclaimed, it shows the timed-gift info
    /// popup instead of sending a request.
    /// </summary>
    void GetRewardPower()
    {
        transform.GetChild(7).GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[0];
        transform.GetChild(7).GetChild(6).gameObject.SetActive(false);
        isActives = false;
        totchActive = 0;
        if (currPower == 0|| !isPower)
        {
            RewardShowInfo();
            return;
        }
        PowerSumnit modle = new PowerSumnit(currPower);
        HttpPublishClient httpClient = new HttpPublishClient(JsonUtility.ToJson(modle), "get_timing_gift", RewardPower, 1);
    }

    /// <summary>
    /// Shows a popup describing the timed gifts, built once and then only hidden and shown again.
    /// </summary>
    void RewardShowInfo()
    {
        if (exitGame != null)
        {
            exitGame.SetActive(true);
            return;
        }
        exitGame = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform, Vector3.zero, 0);
        // The overriding Canvas with sort order 2000 draws the popup above the panel. A nested
        // Canvas needs its own GraphicRaycaster for its button to receive clicks.
        Canvas canvas=exitGame.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingOrder = 2000;
        exitGame.AddComponent<GraphicRaycaster>();
        Transform tran = exitGame.transform;
        tran.GetChild(0).GetChild(1).gameObject.SetActive(false);
        Text content= tran.GetChild(0).GetChild(2).GetComponent<Text>();
        content.alignment = TextAnchor.UpperLeft;
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(760, 200);
        // Slot 1's description text is shown for all slots.
        content.text = string.Format("<size=40>{0}</size>", mTimerReward[1].Content);
        Transform sum_2 = tran.GetChild(1);
        sum_2.GetChild(0).gameObject.SetActive(false);
        sum_2.GetChild(1).gameObject.SetActive(false);
        sum_2.GetChild(2).gameObject.SetActive(false);
        sum_2.GetChild(4).gameObject.SetActive(false);
        sum_2.GetChild(3).GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20008");
        RectTransform rect= sum_2.GetChild(3).GetComponent<RectTransform>();
        rect.anchoredPosition3D = new Vector3(20, -133, 0);
        sum_2.GetChild(3).GetComponent<Button>().onClick.AddListener(delegate
        {
            exitGame.gameObject.SetActive(false);
        });
      

    }
    
    /// <summary>
    /// Reply to get_timing_gift: plays the slot's gift, and clears isPower so the next click opens
    /// the info popup.
    /// </summary>
    void RewardPower(string smg, int error)
    {
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, transform, null);
            return;
        }
        string type =mTimerReward[currPower].type;
        if (type.Contains("ticket"))
        {
            type = "lottery";
        }
        if (type == "money_enchant")
        {
            type = "igone";
        }
        // This call passes giftId first and the amount last, the reverse of the order
        // RewardLevel() uses.
        AwardMgr.Get(AwardMgr.GetType(type)).AwardShow(mTimerReward[currPower].giftId, transform.parent,null, mTimerReward[currPower].num);
        isPower = false;
        // The state text goes back to the open-window string for the slot just claimed.
        if (currPower == 1)
        {
            RewardPower(Num50Str, poewrRewardStr, TimeString(mTimerReward[1].startTime, mTimerReward[1].endTime));
        }
        else if (currPower == 2)
        {
            RewardPower(Num50Str, poewrRewardStr, TimeString(mTimerReward[2].startTime, mTimerReward[2].endTime));
        }
        else if (currPower == 3)
        {
            RewardPower(Num50Str, poewrRewardStr, TimeString(mTimerReward[3].startTime, mTimerReward[3].endTime));
        }

    }
    void RewardLogin(string level, string state)
    {
        Text[] texts = transform.GetChild(6).GetComponentsInChildren<Text>();
        texts[0].text = level;
        texts[1].text = state;
    }

    /// <summary>
    /// Sends the first unclaimed login day; nothing happens when arrLogin is null or fully claimed.
    /// </summary>
    void GetRewardLogin()
    {
        if (arrLogin != null)
        {
            int len = arrLogin.Length;
            for (int i = 0; i < len; i++)
            {
                if (arrLogin[i] != 0)
                {
                    LoginSumnit modle = new LoginSumnit(arrLogin[i]);
                    HttpPublishClient httpClient = new HttpPublishClient(JsonUtility.ToJson(modle), "get_login_gift", RewardLogin, 1);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Reply to get_login_gift. It plays the day's rewards through the same five-triple chain as
    /// level gifts, then moves the button on to the next day.
    /// </summary>
    private void RewardLogin(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, transform, null);
            return;
        }

        int len = arrLogin.Length;
        for (int i = 0; i < len; i++)
        {
            if (arrLogin[i] != 0)
            {
                nLevelIndex = 0;
                ActiveModle modle;
                mLoginReward.TryGetValue(arrLogin[i], out modle);
                // DayGift rows share the LevelGift field layout, so RewardLevel() can read them;
                // the zeroed entry marks this day claimed.
                mLevelData = modle.content.Split(',');
                arrLogin[i] = 0;
                RewardLevel();
                // The next listed day is assumed to be unclaimed and shown as claimable.
                if (i + 1 < len)
                {
                    RewardLogin(loginDater + arrLogin[i + 1] + day,canGet);
                }
                else
                {
                    Debug.Log(loginTotalDay+":"+ loginDay);
                    ActiveModle modle1;
                    // With no listed days left, the button shows the next DayGift entry after the
                    // total as upcoming. If none exists, it shows the final login string, and the
                    // button is disabled either way.
                    for (int j = loginTotalDay + 1; j <= loginDay; ++j)
                    {
                        if (mLoginReward.TryGetValue(j, out modle1))
                        {
                            RewardLogin(loginDater + j + day, canNoGet);
                            isLogin = false;
                            SetLevelEffect();
                            break;
                        }
                        else
                        {
                            if (j == loginDay)
                            {
                                SetLevelEffect();
                                RewardLogin(loginrewaedStr, canNoGet);
                            }

                        }
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// Resets the same isActives and totchActive pair that each claim handler also clears.
    /// </summary>
    public void CheckRewardActive()
    {
        if (isActives)
        {
            isActives = false;
            totchActive = 0;
        }
    }


    /// <summary>
    /// Resource paths of reward icons, used by SetSelfSprite through
    /// Game.Tool.HttpInitCreat.LoadSprite.
    /// </summary>
    class ImgPath
    {
        const string UITask = "UI/UIPartyMain/UITask/";
        const string Active = "UI/UIPartyMain/Active/";

        public const string Coin = "UI/UIPartyMain/UITask/1_huobi_2";
        public const string Power = "UI/UIPartyMain/UITask/1_huobi_1";
        public const string Heart = "UI/UIPartyMain/UITask/1_huobi_6";
        public const string Ticket = "UI/UIPartyMain/Active/1_huoyuedu_9";
        public const string Diamond = "UI/UIPartyMain/UITask/1_huobi_3";
        public const string Duel = "UI/UIPartyMain/UITask/1_huobi_4";
        public const string Enchant = "UI/UIPartyMain/UITask/1_huobi_5";
        public const string LotteryPointsHeart = "UI/UIPartyMain/UITask/1_huobi_10";
        public const string LotteryPointsDiamond = "UI/UIPartyMain/UITask/1_huobi_9";
        public const string LotteryPointsActiviate = "UI/UIPartyMain/UITask/1_huobi_8";
    }
}
