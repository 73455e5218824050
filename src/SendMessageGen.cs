/*
 * Shows the player's intelligence cards. The static smgSortGen catalogue holds one PartyMainGen
 * per id that has a GenStream line in a fixed id range; ResetGen adds missing entries. On Start,
 * and on each later enable, the view hides its cards and sends the uid as get_intelligence_list
 * through the inherited request fields. The reply counts owned copies per id and shows one card
 * per distinct owned entry, reusing pooled objects or creating new ones. It also places the
 * selection marker and fills the info panel. The sort methods reorder the catalogue and move the
 * shown cards to match.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.ModleMate;
using UnityEngine.UI;

public class SendMessageGen : Game.Sockets.HttpCheck
{
    /// <summary>
    /// This is shared by every instance. CheckGen searches it in order and returns the first entry
    /// whose id matches, or null.
    /// </summary>
    public static List<PartyMainGen> smgSortGen = new List<PartyMainGen>();

    private string pglGenPath = "UI/UIPartyMain/GenList/";
    [SerializeField]
    private PlayerGenList pglGenList;
    [SerializeField]
    private PartyMainGInf pglGenInf;
    [SerializeField]
    private GameObject Gen_Nor;
    private GenStream pglReadGen;
    private RectTransform smgSelect;
    private Vector3 smgSelectPos = new Vector3(85f, 92f, 0f);


    private bool smgFirst;
    private char smgChar = ',';
    private Dictionary<string, Transform> smgDicGen;
    private List<GameObject> genList;
    private bool is_start;
    private GameObject socketload;
    //玩家拥有的情报
    private string[] pglGen;

    //检查情报
    public static PartyMainGen CheckGen(string id)
    {
        int count = smgSortGen.Count;
        PartyMainGen ret = null;
        for (int i = 0; i < count; i++)
        {
            ret = smgSortGen[i];
            if (ret.GenId == id)
            {
                return ret;
            }
        }
        return null;
    }

    //重置情报
    public static void ResetGen()
    {
        // The range is inclusive, 241 ids. Entries already present are skipped, so repeated calls
        // add no duplicates. Ids without a stream line are left out.
        for (int i = 4005001; i <= 4005241; i++)
        {
            string id = i.ToString();
            PartyMainGen tempGen = CheckGen(id);
            if (tempGen == null)
            {
                tempGen = new PartyMainGen();
                string pglstrline = GenStream.Instance.LineContent(ref id);
                if (pglstrline != null)
                {
                    PlayerGenInit(ref tempGen, ref pglstrline);
                    smgSortGen.Add(tempGen);
                }
            }
        }
    }

    //清除情报数量
    public static void ClearNumGen()
    {
        // Only the counts of ids in the range are reset. The entries themselves stay in the
        // catalogue.
        for (int i = 4005001; i <= 4005241; i++)
        {
            PartyMainGen tempGen = CheckGen(i.ToString());
            if (tempGen != null)
            {
                tempGen.GeninNum = 0;
            }
        }
    }

    //转换数据
    private static void PlayerGenInit(ref PartyMainGen pGen, ref string pGenLine)
    {
        // Field order is id, type, rarity, name, content. A line with fewer than five fields, or a
        // non-numeric rarity, throws here.
        string[] strtemp = pGenLine.Split(',');
        if (strtemp.Length == 0)
        {
            return;
        }
        pGen.GenId = strtemp[0];
        pGen.GenName = strtemp[3];
        pGen.GenRare = int.Parse(strtemp[2]);
        pGen.GenType = strtemp[1];
        pGen.GeninContent = strtemp[4];
        pGen.GeninNum = 0;
    }

    void Awake()
    {
        // This sets the inherited request name that SendMessage's request goes to.
        m_TcpAdr = "get_intelligence_list";
        is_start = false;
        pglReadGen = GenStream.Instance;
        if (smgSortGen == null)
        {
            smgSortGen = new List<PartyMainGen>();
        }
        genList = new List<GameObject>();
        smgDicGen = new Dictionary<string, Transform>();
    }

    // 初始化
    void Start()
    {
        ClearGen();
        SendMessage();
        // OnEnable runs before Start on the first activation. Setting this flag only after Start's
        // own send keeps OnEnable from sending a second request then.
        is_start = true;
    }
    //发送信息
    void OnEnable()
    {
        ClearGen();
        if (is_start)
        {
            SendMessage();
        }
    }

    protected sealed override void SendMessage()
    {
        // The empty-list notice stays hidden until a reply with no ids shows it again.
        Gen_Nor.SetActive(false);
        Game.Sockets.SerializeMode httpSend = new Game.Sockets.SerializeMode();
        httpSend.Uid = UserPlayer.Instance.uid;
        m_MsgSend = JsonUtility.ToJson(httpSend);
        AddListenerNetHttp();
        // The loading overlay is created only if none exists. GenNetHttp destroys the one this
        // instance created.
        if (GameObject.Find("SocketLoad(Clone)") == null)
        {
            socketload = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/ScenePath/SocketLoad", GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);
        }
    }

    protected sealed override void ReceiveMessage(string smg, int type)
    {
        IsAcceptSever = false;
        GenNetHttp(smg);
    }

    //收到信息
    private void GenNetHttp(string smg)
    {
        if (socketload != null)
        {
            Destroy(socketload.gameObject);
        }
        Debug.Log("玩家拥有的情报 : " + smg);
        IsAcceptSever = false;
        var d = SimpleJSON.JSONNode.Parse(smg);
        SimpleJSON.JSONNode js = d[HttpKeys.Key_data];
        // The reply is a list of ids. A repeated id means the player owns several copies.
        SimpleJSON.JSONArray list = (SimpleJSON.JSONArray)js[HttpKeys.Key_intelligence_list];
        int count2 = list.Count;
        pglGen = new string[count2];
        for (int i = 0; i < count2; i++)
        {
            pglGen[i] = (string)list[i];
        }
        int count = pglGen.Length;
        if (count == 0)
        {
            Gen_Nor.SetActive(true);
        }
        // Counts are zeroed first, so a new reply does not add to the totals from an earlier one.
        ClearNumGen();
        //用于统计拥有情报数量
        List<PartyMainGen> genLi = new List<PartyMainGen>();
        for (int i = 0; i < count; i++)
        {
            string pglGenid = pglGen[i];
            PartyMainGen tempGen = CheckGen(pglGenid);
            if (tempGen != null)
            {
                // For ids [a, a, b], a gets 2 and b gets 1, and genLi holds [a, b] in first-seen
                // order. Ids missing from the catalogue are ignored.
                tempGen.GeninNum++;
                if (tempGen.GeninNum == 1)
                {
                    //开始判断玩家第一次获得的情报
                    genLi.Add(tempGen);
                }
            }
        }

        int listCount = genLi.Count;
        int instCount = genList.Count;
        Debug.Log(listCount + ":" + instCount);
        for (int i = 0; i < listCount; i++)
        {
            PartyMainGen innerGen = genLi[i];
            // The selection marker prefab is loaded only once, before the first card that needs
            // it.
            if (i == 0 && smgSelect == null)
            {
                GameObject pglSelectPre = Resources.Load<GameObject>("Prefab/MainMenu/Gen_Select");
                GameObject pglSelectObj = Instantiate(pglSelectPre);
                smgSelect = pglSelectObj.GetComponent<RectTransform>();
            }
            // instCount is fixed before the loop, so a pool smaller than needed makes every card
            // in this pass new. With 3 pooled and 5 needed, 5 are created and the pool grows to 8.
            // Otherwise the first listCount pooled cards are reused.
            if (instCount < listCount)
            {
                GenInstantiate(innerGen);
            }
            else
            {
                genList[i].SetActive(true);
                smgDicGen.Add(innerGen.GenId, genList[i].transform);
                PlayerGen pglGenTemp = genList[i].GetComponent<PlayerGen>();
                genList[i].transform.SetSiblingIndex(i);
                OnGenRaw(innerGen, pglGenTemp);
            }
        }
        // This count includes duplicates and ids not in the catalogue.
        pglGenInf.GenInfos(ref count);
        int rectCount = smgDicGen.Count;
        // Integer division sets the rows. For 20 cards: 865 + (20 - 12) / 4 * 216 = 1297.
        if (rectCount > 16)
        {
            pglGenList.su_Rect.sizeDelta = new Vector3(876, 865 + (rectCount - 12) / 4 * 216);
        }
        //帮助玩家第一次获取情报弹出详细框
        if (clicknum == 0 && SaveTeachInfo.TeachInfoDic["step9"] == 0)
        {
            GameObject.Find("NewPlayerTeachObject").GetComponent<TeachMainTask>().FirstClickInformation();
            clicknum++;
        }
    }
    private int clicknum = 0;

    //清除所有情报
    private void ClearGen()
    {
        int countLi = genList.Count;
        for (int i = 0; i < countLi; i++)
        {
            genList[i].SetActive(false);
        }
        // Clearing the map keeps the Add calls in the next reply from meeting keys left over from
        // the last one.
        smgDicGen.Clear();
    }

    //预制体实例化
    private void GenInstantiate(PartyMainGen gen)
    {
        PartyMainGen pglGen = gen;
        GameObject instObj = Instantiate(pglGenList.PglPrefab);
        Transform instTrans = instObj.transform;
        instTrans.SetParent(pglGenList.Parent);
        instTrans.localScale = Vector3.one;
        instTrans.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        PlayerGen pglGenTem = instTrans.GetComponent<PlayerGen>();
        OnGenRaw(pglGen, pglGenTem);
        smgDicGen.Add(pglGen.GenId, instTrans);
        genList.Add(instObj);

        // The first card this instance creates gets the selection marker and fills the info panel.
        // smgSelect was created at loop index 0, so it exists here.
        if (!smgFirst)
        {
            smgFirst = true;
            smgSelect.transform.SetParent(genList[0].transform);
            smgSelect.transform.localScale = Vector3.one;
            smgSelect.anchoredPosition3D = smgSelectPos;
            OnGenInf(pglGen);
        }
    }

    //初始化情报
    private void OnGenRaw(PartyMainGen pMainGen, PlayerGen pGen)
    {
        int genR = pMainGen.GenRare;
        // A rarity outside 1 to 4 uses background 1. The icon uses the raw rarity, except 99,
        // which gets a fixed icon; rarity 99 gives "1_di" and "5_renwu_1".
        genR = genR <= 0 || genR > 4 ? 1 : genR;
        string spr_rare = pglGenPath + genR + "_di";
        string spr_icon = string.Empty;
        if (pMainGen.GenRare != 99)
        {
            spr_icon = pglGenPath + pMainGen.GenRare + "_" + pMainGen.GenType;
        }
        else
        {
            spr_icon = pglGenPath + "5_renwu_1";
        }
        pGen.pgRares.sprite = Resources.Load(spr_rare, typeof(Sprite)) as Sprite;
        pGen.pgIcons.sprite = Resources.Load(spr_icon, typeof(Sprite)) as Sprite;
        pGen.pgNums.text = pMainGen.GeninNum.ToString();
        pGen.pgBtns.onClick.AddListener(() =>
        {
            OnclickGen(pMainGen, pGen);
        });
    }

    //情报选择
    private void OnclickGen(PartyMainGen pMainGen, PlayerGen pGen)
    {
        // The marker moves to the clicked card and keeps its fixed offset.
        smgSelect.transform.SetParent(pGen.transform);
        smgSelect.anchoredPosition3D = smgSelectPos;
        OnGenInf(pMainGen);
    }

    //情报信息
    private void OnGenInf(PartyMainGen pMainGen)
    {
        int pglrank = pMainGen.GenRare;
        string pgltype = pMainGen.GenType;
        string pglname = pMainGen.GenName;
        string pglcontent = pMainGen.GeninContent;
        string pglTypeTrans = Game.Tool.FontTool.MateType(pgltype);
        pglGenInf.GenInfos(ref pglname, ref pglrank, ref pglTypeTrans, ref pglcontent);
    }

    //排序情报 稀有度
    public void OnSortRate()
    {
        // The whole catalogue is sorted, including entries the player does not own. Each shown
        // card then gets its entry's position in the sorted list as its sibling index.
        smgSortGen.Sort(new GenComparer());
        for (int i = 0; i < smgSortGen.Count; i++)
        {
            Transform tempTrans = null;
            PartyMainGen pglGen = smgSortGen[i];
            if (smgDicGen.TryGetValue(pglGen.GenId, out tempTrans))
            {
                smgDicGen[pglGen.GenId].SetSiblingIndex(i);
            }

        }
    }
    //排序情报 类型
    public void OnSortType()
    {
        // This works like OnSortRate but sorts with GenComparerTo.
        smgSortGen.Sort(new GenComparerTo());
        for (int i = 0; i < smgSortGen.Count; i++)
        {
            Transform tempTrans = null;
            PartyMainGen pglGen = smgSortGen[i];
            if (smgDicGen.TryGetValue(pglGen.GenId, out tempTrans))
            {
                smgDicGen[pglGen.GenId].SetSiblingIndex(i);
            }

        }
    }
}
