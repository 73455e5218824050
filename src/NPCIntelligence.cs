/*
 * Drives an NPC intelligence panel with four unlock slots: slot 0 is the hobby/nature button and
 * slots 1–3 are camp buttons. Each slot is shown or hidden from the NPC's unlock flags, and
 * clicking one opens an investigate popup listing the materials and coin that slot's condition
 * needs. SetTradeLateInfo must run before any slot is clicked, since it sets npcMod and conds,
 * which the click handlers read. Popup material rows are pooled and reused across clicks. Clicking
 * a row toggles a sub-panel listing up to four NPCs whose hobby matches that material. A Survey
 * button opens a separate reward popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using RCSV;
using Game.Tool;
using Game.Sockets;
using Game.ModleMate;
using Game.Award;

public class NPCIntelligence : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later duplicate destroys its own component instead of replacing it.
    /// </summary>
    private static NPCIntelligence instance;
    public static NPCIntelligence Instance
    {
        get {return instance;}
    }

    //四个按钮
    [SerializeField]
    private GameObject[] npc_Camp;
    [SerializeField]
    private GameObject[] npc_Hobby_Nature;

    //四个按钮Img
    private Button[] unlockBtn;
    //四个按钮Trf
    private Transform[] btnTrf;
    /// <summary>
    /// unlockObj[i] holds the objects shown once slot i is unlocked. Index 0 reuses the
    /// npc_Hobby_Nature array, and 1–3 each wrap one camp object.
    /// </summary>
    private GameObject[][] unlockObj;

    private Button reward;

    //等级报记录
    private NpcModle npcMod;
    //是否解锁记录
    private NpcModleMgr m_Npc_Manage;

    /// <summary>
    /// Resources prefix for material textures, completed in ChangeForeGen as rate + "_" + id or
    /// rate + "_di".
    /// </summary>
    private string path = "UI/UIPartyMain/GenList/";
    //读取csv对象
    private UnlockCond[] conds;
    private NpcInvestigate npcInves;
    private GameObject npc_Investigate;
    private GameObject awardObj;

    //转换类型所需要材料
    private TradeVersion tradeVersion;

    /// <summary>
    /// Pool of material rows in the popup, indexed by material position; it only grows.
    /// </summary>
    private List<Transform> changeForeGen;
    private Transform goldtrf;


    //读取的csv
    private ReadNpcIntelCsv readNpcInt;

    /// <summary>
    /// Index of the material row whose NPC list is open, or -1 when none is open.
    /// </summary>
    private int changNpcInfo;
    void Awake() {
        if(instance != null && instance != this) {
            Destroy(this);
        }
        else {
            instance = this;
        }

        //添加四个按钮
        btnTrf = new Transform[4];
        // Slot 0 is a sibling looked up through the parent, while slots 1–3 are children of this
        // object.
        btnTrf[0] = transform.parent.Find("Npc_Hobby_Nature_Button");
        btnTrf[1] = transform.Find("Npc_Camp1");
        btnTrf[2] = transform.Find("Npc_Camp2");
        btnTrf[3] = transform.Find("Npc_Camp3");


        if(m_Npc_Manage == null) {
            m_Npc_Manage = Singleton<NpcModleMgr>.Instance;
        }
        // The CSV is read once here; SetTradeLateInfo and NpcInvestigate look it up by npc_id
        // through ReadNpcInt.
        readNpcInt = new ReadNpcIntelCsv();
        readNpcInt.ReadNpcInt();

        // Slots 1–3 each get a one-element array, filled from npc_Camp[0..2] below, so npc_Camp
        // needs at least three entries.
        unlockObj = new GameObject[][] { npc_Hobby_Nature, new GameObject[1], new GameObject[1], new GameObject[1] };

        for(int i = 1; i < 4; i++) {
            unlockObj[i][0] = npc_Camp[i - 1];
        }

        reward = transform.parent.Find("Survey").GetComponent<Button>();
        reward.onClick.AddListener(SurveyReward);

        tradeVersion = new TradeVersion();


        changeForeGen = new List<Transform>();
    }

    void Start()
    {
        unlockBtn=new Button[4];
        // Slot 0 has no Button on its object, so one is added at runtime; slots 1–3 already carry
        // one.
        unlockBtn[0] = btnTrf[0].gameObject.AddComponent<Button>();
        unlockBtn[1] = btnTrf[1].GetComponent<Button>();
        unlockBtn[2]=btnTrf[2].GetComponent<Button>();
        unlockBtn[3]=btnTrf[3].GetComponent<Button>();

        for(int i=0;i<4;i++) {
            // A fresh string per iteration gives each lambda its own slot index, parsed back by
            // tryParse, so button i opens condition i.
            string id = i + "";
            unlockBtn[i].onClick.AddListener(()=> { NpcInvestigate(tryParse(id)); });
        }
    }
    /// <summary>
    /// 打开解锁页面
    /// </summary>
    void NpcInvestigate(int i) {
        // conds is null until SetTradeLateInfo has run, so this needs an NPC to be set first.
        tradeVersion.TeadeGens = conds[i].teadeGens;
        if(BackMainManage.Instance!=null)
            BackMainManage.Instance.SetBlurTrue(PartyMainDown.Instance.transform);

        // The popup is created once under the great-grandparent transform and afterwards only
        // reactivated.
        if(npc_Investigate == null) {
            npc_Investigate =HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/Npc_Investigate", transform.parent.parent.parent,Vector3.zero);
            npcInves = npc_Investigate.GetComponent<NpcInvestigate>();
        }
        else {
            npc_Investigate.SetActive(true);
        }

        //获取当前的npc
        npcInves.NpcId = npcMod.npc_id;
        // IntelNum is one-based: slot 0 becomes 1, and NpcInvestigate writes isUnlock[intelNum -
        // 1].
        npcInves.IntelNum = i + 1;

        ChangeForeGen(i);
    }

    /// <summary>
    /// Lays out one row per required material, then a gold row for conds[id].coin. Each row shows a
    /// shortage marker when the stored count or the player's coin falls short.
    /// </summary>
    void ChangeForeGen(int id) {
        if(tradeVersion.TeadeGens==null)
            return;

        int length = tradeVersion.TeadeGens.Length;
        int x=0;

        List<PartyMainGen> smgList = SendMessageGen.smgSortGen;
        int smgListLength = smgList.Count;
        //更新记录
        changNpcInfo = -1;
        for(int i=0;i<length;i++) {
            // Rows sit 280 apart from x = 20: for three materials, 20, 300 and 580; the gold row
            // then goes at 860.
            x = 20 + 280 * i;
            Transform changeTrf;
            Button button=null;;
            if(changeForeGen.Count <= i) {
                changeTrf=HttpInitCreat.InitHttpInitCreat("Prefab/Shop/ChangeGenItem", npc_Investigate.transform.Find("BackGround").Find("ChangeForeGen"),new Vector3(x, -6, 0)).transform;
                changeForeGen.Add(changeTrf);
                changeTrf.gameObject.AddComponent<NonDrawingGraphic>();
                button = changeTrf.gameObject.AddComponent<Button>();
            }
            else {
                changeTrf = changeForeGen[i];
                button = changeTrf.GetComponent<Button>();
                // Reused rows drop their old click handler, so a click never runs handlers from
                // earlier conditions.
                button.onClick.RemoveAllListeners();
                changeTrf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, -6, 0);
            }

            // Copies the loop index so each row's handler keeps its own material position.
            int j = i;
            //选择材料展示可转换的爱好和性格的npc
            button.onClick.AddListener(() =>{
                Transform cur= npc_Investigate.transform.GetChild(1);
                
                //复位父类与取消选择记录
                if(GetGenOnNpcInfo(j)) {
                    return;
                }

                // Moves the sub-panel's child 1 over the clicked row: row 0 gives -286, row 1
                // gives 0, row 2 gives 286.
                cur.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-286+j*286, 342, 0);

                List<NpcModle> npc= Singleton<NpcModleMgr>.Instance.Npc;
                int length2 = npc.Count;
                Debug.Log(j);
                string ferine = FontTool.Set_Hobby(tradeVersion.TeadeGens[j].Id);
                int flag=3;
                // Only NPCs with mTypeFavor 1 and a matching hobby fill children 3 to 6, which
                // caps the list at four.
                for(int k = 0; k < length2; k++) {
                    if(flag>=7)
                        break;

                    if(npc[k].mTypeFavor==1) {
                        if(npc[k].npc_hobby1 == ferine || npc[k].npc_hobby2 == ferine) {
                            cur.GetChild(flag).GetComponent<Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(npc[k].npc_npc_head);
                            cur.GetChild(flag).GetChild(0).GetComponent<Text>().text = npc[k].npc_firstname;
                            cur.GetChild(flag).gameObject.SetActive(true);
                            flag++;
                        }
                    }
                }
                // Hides the leftover children among 3 to 6 that received no NPC.
                for(; flag < 7; flag++) {
                    cur.GetChild(flag).gameObject.SetActive(false);
                }
            });


            //材料是相对应的button
            changeTrf.GetChild(0).GetChild(2).GetComponent<Text>().text = FontTool.MateRare(tradeVersion.TeadeGens[i].rate)  + Singleton<Language>.Instance.Get("21168") +FontTool.MateType( tradeVersion.TeadeGens[i].Id) +Singleton<Language>.Instance.Get("21169");
            changeTrf.GetChild(1).GetChild(0).GetComponent<Text>().text = "x"+ tradeVersion.TeadeGens[i].Num;

            //材料图片改变
            int rate = tradeVersion.TeadeGens[i].rate;
            string name = tradeVersion.TeadeGens[i].Id;
            int haveGen = 0;
            // Takes the count of the first entry with matching type and rarity and a positive
            // count, then stops.
            for(int k = 0; k < smgListLength; k++) {
                if(smgList[k].GenType == name && smgList[k].GenRare == rate) {
                    if(smgList[k].GeninNum > 0) {
                        haveGen += smgList[k].GeninNum;
                        break;
                    }
                }
            }
            
            int num = 0;
            // Num is text; if it fails to parse, num stays 0 and no shortage marker is shown.
            int.TryParse(tradeVersion.TeadeGens[i].Num, out num);
            if(haveGen < num) {
                changeTrf.GetChild(2).gameObject.SetActive(true);
            }
            else {
                changeTrf.GetChild(2).gameObject.SetActive(false);
            }



            // Rate 99 uses one fixed texture. Any other rate builds the path from rate and id,
            // e.g. rate 2, id "x" gives path + "2_x".
            if(rate != 99)
                name = path + rate + "_" + name;
            else
                name = path + "5_renwu_1";

            string name2 = path + rate + "_di";

            Debug.Log(name2 + " " + name);

            changeTrf.GetChild(0).GetChild(0).GetComponent<RawImage>().texture =  Resources.Load(name2, typeof(Texture)) as Texture;
            changeTrf.GetChild(0).GetChild(1).GetComponent<RawImage>().texture = Resources.Load(name, typeof(Texture)) as Texture;

        }
        x += 280;
        // The gold row is created once and reused. Its coin text and shortage marker are refreshed
        // on every call.
        if(goldtrf == null) {
            goldtrf = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/GoldItem", npc_Investigate.transform.Find("BackGround").Find("ChangeForeGen"),new Vector3(x,-6,0)).transform;
        }
        Text text = goldtrf.Find("MateriaItem").Find("MateriaText").GetComponent<Text>();
        text.text = Singleton<Language>.Instance.Get("21330") + conds[id].coin;
        if(UserPlayer.Instance.Coin < conds[id].coin)
            goldtrf.Find("Image").gameObject.SetActive(true);
        else
            goldtrf.Find("Image").gameObject.SetActive(false);

    }
    /// <summary>
    /// Toggles the NPC sub-panel for row btn and returns true when the click closed it.
    /// </summary>
    private bool GetGenOnNpcInfo(int btn) {
        bool isTrue = btn == changNpcInfo;
        if(isTrue) {
            npc_Investigate.transform.GetChild(1).gameObject.SetActive(false);
            changNpcInfo = -1;
        }
        else {
            npc_Investigate.transform.GetChild(1).gameObject.SetActive(true);
            changNpcInfo = btn;
        }
        return isTrue;

    }

    //将已解锁的设置为不可见，未解锁的可见
    public void SetTradeLateInfo(NpcModle npc) {
        npcMod = npc;
        conds = readNpcInt.Intelligence[npc.npc_id].conds;
        bool isTrue;
        for(int i = 0; i < 4; i++) {
            isTrue =  npc.isUnlock[i] == 0 ? true : false;
            btnTrf[i].gameObject.SetActive(isTrue);
            foreach(GameObject go in unlockObj[i]) {
                go.SetActive(!isTrue);
            }
        }
    }

    public ReadNpcIntelCsv ReadNpcInt {
        get { return readNpcInt; }
    }

    public TradeVersion _TradeVersion {
        get { return tradeVersion; }
    }
    public NpcModle NpcMod {
        get { return npcMod; }
    }

    /// <summary>
    /// The reward popup is created once, then reactivated, and refreshes its list each time it
    /// opens.
    /// </summary>
    private void SurveyReward() {
        if(BackMainManage.Instance != null)
            BackMainManage.Instance.SetBlurTrue(PartyMainDown.Instance.transform);
        if(awardObj == null) {
            awardObj=HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/Npc_SurveyReward", transform.parent.parent.parent,Vector3.zero);
        }
        else {
            awardObj.SetActive(true);
        }
        awardObj.GetComponent<NpcReward>().ObjSetActive();
    }

   /// <summary>
   /// Returns 0 when s does not parse.
   /// </summary>
   static int tryParse(string s) {
        int num = 0;
        int.TryParse(s, out num);
        return num;
    }

}
