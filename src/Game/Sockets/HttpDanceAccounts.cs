/*
 * Drives the settlement screen shown after a dance chapter. Start sends three requests, for target
 * info, leaving the chapter and the accepted task list, each carrying the current dance id. Each
 * callback first bumps a shared counter, and the exit button under child 7 becomes clickable once
 * all three have answered, errors included. The task callback builds a name/status list and
 * rotates it every second when it is long, and the target callback adds one row per known target.
 * The settlement callback fills in heart and Gen counts and animates the experience bar before
 * storing the new level and experience on UserPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using Game;
using Game.ModleMate;
using Game.Logic;
using Game.UIView.Dances;
using Game.Tool;

namespace Game.Sockets {
public class HttpDanceAccounts : MonoBehaviour
{
	// 结算
	// 加号+
	public static readonly string stAdd = "+";
	// 获得等级
	public static readonly string stLv = Singleton<Language>.Instance.Get("20223");
	// 下一级需求
	public static readonly string stExpUp = Singleton<Language>.Instance.Get("21187");
	// 未完成
	public static readonly string stNorFinish = Singleton<Language>.Instance.Get("21188");
	// 完成
	public static readonly string stFinish= Singleton<Language>.Instance.Get("21189");

	// 目标
	private string[] stArrTask;
	/// <summary>
	/// Index of the name/status pair shown in the header slot; it steps by 2 on each
	/// AccountsTaskSort call and wraps to 0.
	/// </summary>
	private int nTaskSort;
	/// <summary>
	/// How many of the three request callbacks have run so far.
	/// </summary>
	private int nFinish;

	private Transform ExpTrans;
	private Scrollbar expBar;

	void Start(){
		ExpTrans = transform.GetChild(6);
		expBar 	 = ExpTrans.GetChild(4).GetComponent<Scrollbar>();
		AccountsMode accountsM = new AccountsMode(Singleton<DanceLogic>.Instance.mCurrDanceId);
		string json = JsonUtility.ToJson(accountsM);
		// Replies reach these callbacks from HttpLoop.Update, which never forwards codes 70002,
		// 74000 or 74001, so after such a reply nFinish can stay below 3.
		HttpPublishClient targetShow = new HttpPublishClient(json,"get_target_info",DanceAccountsTarget);
		HttpPublishClient accounts 	 = new HttpPublishClient(json,"leave_chapter",DanceAccountsShow);
		HttpPublishClient accountsTask = new HttpPublishClient(json,"get_accepted_task_list",DanceAccountsTask);

		Singleton<AssetsBundleManage>.Instance.SaveCurrDontAbundle(null);
    }
    /// <summary> 退出按钮成功判定 </summary>
    private void DanceAccountsExit(){
		++nFinish;
		// Counts replies, not successes, because every callback calls this before it checks its
		// error code.
		if(nFinish >= 3) {
			transform.GetChild(7).GetComponent<Button>().interactable = true;
		}
	}
	
    /// <summary> 记录目标 </summary>
    private void DanceAccountsTask(string smg,int error)
    {
		DanceAccountsExit();
		Debug.Log(smg);

		if(error != 0){
			HttpLoop.Instance.ErrorSmgPrompt(error, transform.parent, null);
			return;
		}
		
		JSONNode taskJson = JSONNode.Parse(smg)[HttpKeys.Key_data];
		
		JSONClass arrNode = (JSONClass)taskJson[HttpKeys.Key_task_list];
		string[] taskkeys = arrNode.Keys();
		
		if(taskkeys == null) {
			return;
		}
		
		int taskLength = taskkeys.Length;
		// Flat layout with each name at an even index and its status at the next odd index; tasks
		// a and b give [name a, status a, name b, status b]. A status other than 0 or 1, or a task
		// unknown to TaskManager, leaves that slot null.
		stArrTask = new string[taskLength * 2];
		for(int i = 0; i < taskLength; ++i) {
			JSONNode ja  = arrNode[taskkeys[i]];
			
			int taskStatus = ja["status"].AsInt;
			if(taskStatus == 0) {
				stArrTask[i * 2 + 1] = stNorFinish;
			}
			else if(taskStatus == 1) {
				stArrTask[i * 2 + 1] = stFinish;
			}
			TaskTable taskC = Singleton<TaskManager>.Instance.TaskInf(taskkeys[i]);
			if(taskC != null) {
				stArrTask[i * 2] = taskC.Name;
			}
		}
		AccountsTaskSort();
		// More than 8 entries means more than four tasks, more than the header and three list
		// slots can hold, so the list rotates every second after a 1 s delay.
		if(stArrTask != null && stArrTask.Length > 8) {
			InvokeRepeating("AccountsTaskSort",  1, 1f);
		}
	}

	private void AccountsTaskSort()
	{
		if(stArrTask != null) {
			int length = stArrTask.Length;
			if(length <= 0) {
				return;
			}
			if(nTaskSort >= length) {
				nTaskSort = 0;
			}
			// Example with 10 entries and nTaskSort 8: the header shows pair 8, tSort becomes 10
			// and wraps to 0 below, and the three list slots show pairs 0, 2 and 4.
			int tSort = nTaskSort;
			nTaskSort += 2; 
			transform.GetChild(2).GetChild(0).GetComponent<Text>().text = stArrTask[tSort];
			transform.GetChild(2).GetChild(1).GetComponent<Text>().text = stArrTask[tSort + 1];
			
			tSort += 2;
			Text[] goText = transform.GetChild(3).GetComponentsInChildren<Text>();
			for(int i = 0; i < 3; ++i) {
				if(tSort >= length && length > 8) {
					tSort = 0;
				}

				// Slot i needs at least i + 2 pairs in total. With 3 tasks (6 entries) slots 0 and
				// 1 are filled, and the method returns at slot 2, leaving that slot's text as it
				// was.
				if(length > (i + 1) * 2) {
					goText[i * 2].text = stArrTask[tSort];
					goText[i * 2 + 1].text = stArrTask[tSort+ 1];
				}
				else {
					return;
				}
				tSort += 2;
			}
		}
	}

	// 目标
	private void DanceAccountsTarget(string smg,int error){

		Debug.Log(smg);
		DanceAccountsExit();

		if(error != 0){
			// On error the prompt opens under the grandparent and the parent object is made active
			// again.
			HttpLoop.Instance.ErrorSmgPrompt(error, transform.parent.parent, null);
			transform.parent.gameObject.SetActive(true);
			return;
		}

		JSONNode targetJson = JSONNode.Parse(smg)[HttpKeys.Key_data];
		
		JSONArray targetIdA = (JSONArray)targetJson["target_id_list"];

		int targetCount = targetIdA.Count;
		if( targetCount == 0){
			return;
		} 
		
		string[] targetIdStr= new string[targetCount];
		for(int i = 0; i < targetCount; i++) {
			targetIdStr[i] = targetIdA[i].ToString(false);
			Debug.Log(targetIdStr[i]);
		}
		TargetMode targetTable;
		
		int nInit = 0;
		try{
		for(int i = 0; i < targetCount; i++){
			targetTable = TargetModeMgr.FindTarget(targetIdStr[i]);
			if(targetTable != null){
			++nInit;
			// Only targets found by TargetModeMgr advance nInit, so rows stack 80 units apart with
			// no gaps, at y 172, 92, 12 and so on.
			Transform targetNode = 
					HttpInitCreat.InitHttpInitCreat("Prefab/Talk/TaskBigBack", transform,
					new Vector3(190,252 - nInit * 80,0), 0).transform;
			
			// Progress is read from the target id key and the required count from the id plus
			// "num", e.g. keys 5 and 5num. Progress at or above the requirement shows the finished
			// text instead of a fraction.
			int NumTarget = targetJson[targetIdStr[i]].AsInt;
			int tableNum = targetJson[targetIdStr[i] + "num"].AsInt;
			
			if(NumTarget >= tableNum) {
				targetNode.GetChild(1).GetComponent<Text>().text = stFinish;
			}
			else {
				targetNode.GetChild(1).GetComponent<Text>().text = NumTarget + "/" + tableNum;
			}
			targetNode.GetChild(0).GetComponent<Text>().text = targetTable.content;
			}

		}
		}catch{ return;}
	}

	// 结算
	private void DanceAccountsShow(string smg,int type){
		Debug.Log(smg);
		DanceAccountsExit();

		if(type != 0){
			HttpLoop.Instance.ErrorSmgPrompt(type, transform.parent, null);
			return;
		}
		
		JSONNode accountsJson = JSONNode.Parse(smg)[HttpKeys.Key_data];
		int expAccounts = 	accountsJson[HttpKeys.Key_exp].AsInt; 	//获得经验
		// Hearts shown are the base award plus chapter_close_target.get_heart_num.
		int heartAccounts = accountsJson[HttpKeys.Key_heart].AsInt + accountsJson["chapter_close_target"]["get_heart_num"].AsInt; // 获得爱心
		int expCurr = accountsJson[HttpKeys.Key_currentexp].AsInt; // 当前等级已累计经验
		int expUp = accountsJson[HttpKeys.Key_upexp].AsInt; // 升级需求经验
		int levelLv = accountsJson[HttpKeys.Key_level].AsInt; // 等级
		int expAdd = accountsJson[HttpKeys.Key_exp].AsInt;
		
		SetAccountsLove(heartAccounts);

		// The Gen count is the number of items loaded from My_Gen.txt in persistentDataPath; if
		// nothing loads, that text is left unchanged.
		System.Collections.ArrayList accountsGenlistItem = Tool.StreamTool.LoadFile(Application.persistentDataPath,"My_Gen.txt");
		if(accountsGenlistItem != null)
			SetAccountsGen(accountsGenlistItem.Count);
		
		StartCoroutine(SetAccountsBarExp(expCurr,expUp,levelLv,expAdd));
	}

	private void SetAccountsLevel(int levelLv)
	{
		ExpTrans.GetChild(0).GetComponent<Text>().text=string.Format(stLv,levelLv);
	}

	private void SetAccountsGen(int genNum){
		ExpTrans.GetChild(10).GetComponent<Text>().text = stAdd + genNum;
	}

	private void SetAccountsLove(int loveNum)
	{
		if(UserPlayer.Instance.Expcard == 1) {
			ExpTrans.GetChild(8).GetComponent<Text>().text = stAdd + loveNum + Singleton<Language>.Instance.Get("21190");//"×1.5倍"
		}
		else {
			ExpTrans.GetChild(8).GetComponent<Text>().text = stAdd + loveNum;
		}
	}

	private void SetAccountsCoin(int coinNum)
	{
		ExpTrans.GetChild(6).GetComponent<Text>().text = stAdd + coinNum;
	}
	
	private void SetAccountsAddExp(float expnNum)
	{
		if(UserPlayer.Instance.Expcard == 1) {
			// Abs is applied to the truncated value, so 12.8 shows as +12.
			ExpTrans.GetChild(2).GetComponent<Text>().text = stAdd + Mathf.Abs((int)expnNum) + Singleton<Language>.Instance.Get("21191");
		}
		else {
			ExpTrans.GetChild(2).GetComponent<Text>().text = stAdd + Mathf.Abs((int)expnNum);
		}
	}

	private void SetAccountsnNextExp(int expnNum)
	{
		ExpTrans.GetChild(3).GetComponent<Text>().text = stExpUp + expnNum;
	}

	/// <summary>
	/// Animates 50 fixed-update steps starting from UserPlayer's stored level and experience, which
	/// must still hold the pre-chapter values, then writes the server's level and experience back.
	/// Each step adds addExp/50. When the running total passes the current threshold, the shown
	/// level rises and the total restarts at 0, dropping that step's overflow. For instance, if
	/// GetUpAGameExp(3) returned 100, old exp 90 with addExp 50 would cross at step 11 and end near
	/// 39 at level 4.
	/// </summary>
	private IEnumerator SetAccountsBarExp(int expCurr,int expUp,int lvCurr, int addExp)
	{
		int oldLevel = UserPlayer.Instance.Level;
		int oldExp = UserPlayer.Instance.Current_exp;

		// Shown after the animation as the experience still needed, e.g. 100 - 30 = 70.
		int nextUpExp = expUp - expCurr;
		int currUpExp = expUp;
		float expAdd = oldExp * 1f;
		SetAccountsLevel(oldLevel);

		if(oldLevel != lvCurr) { // 升级
			// While the shown level is below the server's level, the threshold comes from GameExp
			// for that level; otherwise it stays expUp.
			currUpExp = GameExp.GetUpAGameExp(oldLevel);
		}

		float oneAddExp =  addExp / 50.0f;
		expBar.size = oldExp * 1.0f / expUp;

		for(int i = 1; i < 51; ++i) {
			expAdd += oneAddExp;
			SetAccountsAddExp(oneAddExp * i);
			if(expAdd > currUpExp) { // 升级
				SetAccountsLevel(++oldLevel);
				if(oldLevel != lvCurr) { // 升级
					currUpExp = GameExp.GetUpAGameExp(oldLevel);
				}
				oldExp = 0;
				expAdd = 0;
			}
			// The bar is always scaled by expUp, the requirement reported for the final level.
			expBar.size = expAdd / expUp;
			yield return HttpLoop.waitFDS;
		}

		SetAccountsAddExp(addExp);
		SetAccountsnNextExp(nextUpExp);
		
		UserPlayer.Instance.Level = lvCurr;
		UserPlayer.Instance.Current_exp = expCurr;
	}

}
	

}
