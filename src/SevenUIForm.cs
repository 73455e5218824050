/*
 * Shows a seven-day sign-in panel. Day rewards are read once from Checkin7Days.csv into a static
 * table, and each day slot gets its item icon and rarity frame. SevenRecieiveStateGet must run
 * after Awake: it marks the claimed days and adds a claim button to the next day. A successful
 * claim grants that day's item and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;
using Game.Award;

public class SevenUIForm : MonoBehaviour {

    private class SevenDay
    {
        public int day;
        public string type;
        public int giftID;
        public int num;

        public SevenDay() { }
    }

    [System.Serializable]
    private class CheckinDay : SerializeMode
    {
        /// <summary>
        /// Sent as the day being claimed, which is the claimed count plus one.
        /// </summary>
        public int login_time;
        public int checkin_num;
        public CheckinDay(int day)
        {
            this.checkin_num = 0;
            this.login_time = day;
            this.Set();
        }
    }

    private static SevenDay[] seven;

    private int canCheckin;
    private int dayTime;
    IconView[] iconDay;
    private Button btnReward;

    /// <summary>
    /// Loads the table only while it is null, so later calls keep the first load. Data rows start
    /// at the third line, blank lines leave their slot null, and the last character of column 3 is
    /// dropped before it is parsed.
    /// </summary>
    public static void ResetData()
    {
        if (seven != null)
            return;
        seven = new SevenDay[7];
        string[] file_lines = StreamTool.LoadStreamingText("Checkin7Days.csv");
        if (file_lines != null && file_lines.Length > 2)
        {
            for (int i =2, _ie=file_lines.Length; i < _ie; i++)
            {
                if (string.IsNullOrEmpty(file_lines[i]))
                    continue;
                string[] columns = file_lines[i].Split(',');
                SevenDay s7 = seven[i-2] = new SevenDay();
                int.TryParse( columns[0] , out s7.day);
                s7.type = columns[1];
                int.TryParse(columns[2], out s7.giftID);
                int.TryParse(columns[3].Remove((columns[3].Length - 1), 1), out s7.num);
            }
        }
    }

    void Awake()
    {
        ResetData();
        this.ResetView();
        if (PartyMainDown.Instance.pushInfo.checkin == 1)
            new HttpPublishClient(JsonUtility.ToJson(new SetPushMode("checkin")), "set_push", null, 1);
    }

    /// <summary>
    /// Rarity picks the frame: 3 or 4 uses frame_1, 5 and up uses frame_2, and anything else uses
    /// frame_0. In bundle mode the icon is passed on as a material. Otherwise the sprite is set
    /// directly and the material stays null.
    /// </summary>
    private void ResetView()
    {
        iconDay = base.gameObject.GetComponentsInChildren<IconView>();        
        for (int i = 0; i < 7; i++)
        {
            Game.ModleMate.ClothModle clothModle = Singleton<Game.ModleMate.ClothModleMgr>.Instance.ClothIdToClothModleGet(seven[i].giftID);
            if (clothModle == null)
                continue;
            Material _ico= null;
			if (HttpPublishClient.loadMode == eLoadMode.Abundle)
			{
				_ico = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(clothModle.AbundleName, clothModle.CCDIcon, clothModle.CCDType);
			}
			else
			{
                iconDay[i].iconImage.sprite = HttpInitCreat.LoadSprite(string.Concat("AbundleIcon/", FontTool.GetClothesType(clothModle.CCDType), "/", clothModle.CCDIcon));
            }
            int _u = 0;
            if (clothModle.CCDrarity > 2 && clothModle.CCDrarity < 5)
                _u = 1;
            else if (clothModle.CCDrarity > 4)
                _u = 2;

            Sprite _bai = HttpInitCreat.LoadSprite("UI/FreeCloth/frame_" + _u);
            iconDay[i].SetText(0, clothModle.CCDrarity, seven[i].giftID, clothModle.CCDname, _ico, _bai, false);
        }
    }

    public void ExitOnClick()
    {
        Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", false, true);
        if (btnReward != null) btnReward.onClick.RemoveAllListeners();
        Destroy(base.gameObject);
    }

    public void SevenRecieiveStateGet(SimpleJSON.JSONNode data)
    {
        this.canCheckin = data["is_can_checkin"].AsInt;// 返回是否以领取
        this.dayTime = data["days_time"].AsInt;//返回领取天数

        for (int i = 0; i < dayTime; i++)
        {
            // Claimed days get their marker (child 6) and the overlay on their parent (child 2).
            iconDay[i].transform.GetChild(6).gameObject.SetActive(true);
            iconDay[i].transform.parent.GetChild(2).gameObject.SetActive(true);
        }
        // The claimable slot is the one at index dayTime. Example: dayTime 3 marks slots 0 to 2,
        // puts the button on slot 3, and the request sends 4.
        if (canCheckin == 1 && dayTime <= 6)
        {
            var _getRecieve = iconDay[dayTime].transform.parent.GetChild(2);
            _getRecieve.GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[0];
            _getRecieve.gameObject.SetActive(true);
            this.btnReward = _getRecieve.gameObject.AddComponent<Button>();
            this.btnReward.onClick.AddListener(() => 
            {
                new HttpPublishClient(JsonUtility.ToJson(new CheckinDay(dayTime + 1)), "checkin", this.SignDayReward, 1);
            });
        }
    }

    /// <summary>
    /// On failure the claim listener is added again so the player can retry. On success the reward
    /// for seven[dayTime] is granted and displayed, and then all listeners are removed so it can't
    /// be claimed twice.
    /// </summary>
    private void SignDayReward(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            btnReward.onClick.AddListener(() =>
            {
                new HttpPublishClient(JsonUtility.ToJson(new CheckinDay(dayTime + 1)), "checkin", this.SignDayReward, 1);
            });
            HttpLoop.Instance.ErrorSmgPrompt(error, transform.parent, null);
            return;
        }
        IconModleMgr.Intante.SetClothIconNum(seven[this.dayTime].giftID, 1, 2);
        btnReward.GetComponent<Image>().sprite = GetComponent<SpritePackerAtla>().Packer[1];
        AwardMgr.Get(eAwardType.eCloth).AwardShow(seven[this.dayTime].giftID, transform.parent, null, 1);
        try
        {
            btnReward.transform.parent.GetChild(0).GetChild(6).gameObject.SetActive(true);
        }
        catch { }

        this.btnReward.onClick.RemoveAllListeners();
    }
}
