/*
 * Requests the drops of an action from the server and plays them back one at a time.
 * ReceiveMessage fills two queues, m_Loots_Dic for exp, coin and diamond and my_lootArray for
 * intelligence ids, and fills the exp bar at once; Set_Action then shows the next drop by
 * priority. Each shown drop schedules SetNorAction with InvokeRepeating, whose first run hides the
 * icon, cancels the repeat and calls Set_Action again, until both queues are empty. gen_num counts
 * intelligence drops shown and is reported through LootsEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using Game.Sockets;
using System.Collections.Generic;
using Game.Tool;
using Game.Award;

/// <summary>
/// 掉落物服务器管理
/// </summary>
public class NetLoots : HttpCheck
{
    /// <summary>
    /// Reused drop views by slot: 0 intelligence, 1 coin and diamond, 2 exp.
    /// </summary>
    private GameObject[] my_loot;
    private GameObject current_game;
    private List<string> my_lootArray;
    private Dictionary<string, string> m_Loots_Dic;
    public Game.Manage.DanceManage danceManage { private get; set; }
    private string message;
    private static NetLoots my_netLoot;
    private int gen_num = 0;

    public delegate void LootsDelegate(int num);
	public event LootsDelegate LootsEvent;

    private string invoke = "SetNorAction";

    private string my_Path = "UI/UIPartyMain/GenList/";

    public static NetLoots my_NetLoot
    {
        get { return my_netLoot; }
    }

    public int Gen_num
    {
        get { return this.gen_num; }
    }

	/// <summary>
	/// Replaces the counter and notifies LootsEvent subscribers with the new value.
	/// </summary>
	public void Reset_Gen_Num(int num){
		gen_num = num;
		if(LootsEvent!=null){
		    LootsEvent(this.gen_num);
		}
	}

    /// <summary>
    /// 组件初始化
    /// </summary>
    private void Awake()
    {
        // A duplicate removes only its own component; the first instance keeps its queues.
        if (my_netLoot != null && my_netLoot != this)
        {
             Destroy(this);
        }
        else
        { 
            my_netLoot = this;
            m_Loots_Dic = new Dictionary<string,string>();
            my_lootArray = new List<string>();
            my_loot = new GameObject[8];
        }
    }

    /// <summary>
    /// 停止重复调用
    /// </summary>
    private void SetNorAction()
    {
        // Although scheduled with InvokeRepeating, the cancel here makes this run once per shown
        // drop; danceManage is told, then the next drop is picked.
        if(current_game!=null){current_game.SetActive(false);}
        CancelInvoke(invoke);
        if (danceManage != null)
        { danceManage.ResetNextNum(); }
        Set_Action();
    }

    /// <summary>
    /// 行动点图标显示
    /// </summary>
    private void Set_Intelligence_Action(string id)
    {
        // Shows the first queued intelligence id, counts it, removes its first occurrence from the
        // list, and hides it after 5 seconds or on click.
        IsAcceptSever = false;
        current_game = my_loot[0];
        if(current_game==null)
        {
            my_loot[0] = Loots_Instantiate("Loots_Gen");
			Debug.Log(my_loot[0]);
            current_game = my_loot[0];
			// Added once, when the icon is made: a click runs SetNorAction once however often
			// the icon is reused.
			current_game.GetComponent<Button>().onClick.AddListener(SetNorAction);
        }
        LootsGen Icon = current_game.GetComponent<LootsGen>();
        Icon.LootsInf(id, null,1);
        gen_num++;
		if(LootsEvent!=null){
		    LootsEvent(this.gen_num);
		}
        my_lootArray.Remove(id);
       
		current_game.SetActive(true);
        InvokeRepeating(invoke, 5f, 0.001f);
    }

    /// <summary>
    /// 币钻掉落物实例化
    /// </summary>
    public void Change_Coin_Loots_Diamond(int type, string num)
    {
        LootsIcon icon = null;
        current_game = my_loot[1];
        if(current_game==null)
        {
            my_loot[1]= Loots_Instantiate("Loots_diamond_coin");
            current_game = my_loot[1];
        }
        icon = current_game.GetComponent<LootsIcon>();
        icon.Coin_Diamond(type,num,null);
		current_game.SetActive(true);
        // Coin and diamond drops stay 2.5 seconds before the next one.
        InvokeRepeating(invoke, 2.5f, 0.001f);
    }

    private void Change_Exp(string num)
    {
        current_game = my_loot[2];
        Loot.ExpBar icon = current_game.GetComponent<Loot.ExpBar>(); 
        icon = current_game.GetComponent<Loot.ExpBar>() ;
        icon.Add_Exp(num);
        current_game.SetActive(true);
        InvokeRepeating(invoke, 2.5f, 0.001f);
    }

    /// <summary>
    /// 经验动画
    /// </summary>
    /// <param name="current_exp"></param>
    /// <param name="upexp"></param>
    /// <param name="levels"></param>
    private void Exp(int current_exp, int upexp, int levels)
    {
        // Fills the exp bar as soon as the reply arrives, creating the view on first use.
        Loot.ExpBar icon = null;
        current_game = my_loot[2];
        if (current_game == null)
        {
            my_loot[2] = Loots_Instantiate("Loots_Exp");
            current_game = my_loot[2];
        }
        icon = current_game.GetComponent<Loot.ExpBar>();  
        icon. Add_Exp_Bar(current_exp, upexp, levels);
    }

    /// <summary>
    /// 判断下一个掉落物优先级
    /// </summary>
    private void Set_Action()
    {
        // Priority is exp, then coin, then diamond; intelligence ids wait until the dictionary is
        // empty. When both queues are empty nothing is scheduled and the chain stops.
        if (m_Loots_Dic.Count != 0)
        {
            string value = string.Empty;
            if (m_Loots_Dic.TryGetValue("exp", out value))
            {
                // The exp entry is only removed here, because its bar is filled when the reply
                // arrives and is not re-shown; the next entry shows at once.
                m_Loots_Dic.Remove("exp");
                Set_Action();
            }
            else if (m_Loots_Dic.TryGetValue("coin", out value))
            {
                Change_Coin_Loots_Diamond(0, value);
                m_Loots_Dic.Remove("coin");
            }
            else if (m_Loots_Dic.TryGetValue("diamond", out value))
            {
                Change_Coin_Loots_Diamond(1, value);
                m_Loots_Dic.Remove("diamond");
            }
        }
        else if(my_lootArray.Count!=0)
        {
            this.Set_Intelligence_Action(my_lootArray[0]);
            return;
        }
    }

    private GameObject Loots_Instantiate(string loot)
    {

        // Loads the prefab by name from Resources, parents it under this object and resets its
        // scale.
        var gen_loot = Resources.Load("Prefab/Award/" + loot) as GameObject;
        GameObject Gen_Loots = Instantiate(gen_loot);
        Transform gen_Trans = Gen_Loots.transform;
        gen_Trans.SetParent(this.transform);
        gen_Trans.localScale = Vector3.one;
        return Gen_Loots;
    }
    public void Send(string id)
    {
		LootsMode lm = new LootsMode (UserPlayer.Instance.uid, id);
		m_MsgSend = JsonUtility.ToJson (lm);
		Debug.Log (m_MsgSend);
		SendMessage ();
    }

    protected sealed override void SendMessage()
    {
        // An address set elsewhere is kept; otherwise get_loots is used.
        if (m_TcpAdr == null)
        {
            m_TcpAdr = "get_loots";
        }
        AddListenerNetHttp();
    }

    protected sealed override void ReceiveMessage(string smg, int type)
    {
        // Stops any pending auto advance before the new reply refills the queues, and hides the
        // icon it would have hidden.
        if (IsInvoking(invoke)) { current_game.SetActive(false); }
        CancelInvoke(invoke);
        Debug.Log(smg);
        //服务器收到一次消息
        IsAcceptSever = false;
        JSONNode _json = JSONNode.Parse(smg);
        JSONNode _data = _json[HttpKeys.Key_data];
        JSONNode _exp = _json[HttpKeys.Key_exp];
        JSONNode _inter  = _data[HttpKeys.Key_intelligence];
        JSONNode _coin = _data[HttpKeys.Key_coin];
        JSONArray _coinsArray = null;
        if (_coin != null)
        {
            _coinsArray = (JSONArray)_data[HttpKeys.Key_coin];
        }
        JSONNode _diamond = _data[HttpKeys.Key_diamond];
        //经验动画
        if (_exp != null)
        {
            // An entry of an earlier reply still queued is replaced; the same holds for coin and
            // diamond.
            m_Loots_Dic["exp"] = _exp.ToString();
            int exp = _exp[HttpKeys.Key_currentexp].AsInt;
            int upexp = _exp[HttpKeys.Key_upexp].AsInt;
            int levels = _exp[HttpKeys.Key_level].AsInt;
            Exp(exp, upexp, levels);
        }
        //币动画
        if (_coinsArray != null && _coinsArray.Count > 0)
        {
            // Coin amounts are summed into one drop: [20, 30] queues "50".
            int num = 0;
            for (int i = 0; i < _coinsArray.Count; i++)
            {
                num += _coinsArray[i].AsInt;
            }
            m_Loots_Dic["coin"] = num.ToString();
        }
        //钻石动画
        if (_diamond != null)
        {
            m_Loots_Dic["diamond"] = _diamond.ToString();
        }
        //行动点动画
		if (_inter != null) {
			// Each intelligence id is queued in reply order and passed to StreamTool.CreateFile
			// with My_Gen.txt under persistentDataPath.
			string[] int_id = Game.Tool.Mate.ArraySimple(_inter.ToString());
			if (int_id != null) {
				for (int i = 0; i < int_id.Length; i++) {
					string find_id = int_id[i];
					my_lootArray.Add (find_id);
					//将掉落的行动点存储到文件
					StreamTool.CreateFile (Application.persistentDataPath, "My_Gen.txt", find_id);
				}
			}
		}
        IsAcceptSever = false;
        // Starts the chain with the highest-priority queued drop.
        Set_Action();
    }
}
