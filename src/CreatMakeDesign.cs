/*
 * One entry in a list of design types that acts like a radio button. MakeDesignReset fills or
 * hides the entry whose mSelfId matches. OnClick disables this entry's button and broadcasts
 * "MakeDesignSel", so every other entry re-enables its own. MakeDesignNum updates the owned count
 * of the entry bound to a given clothing id. Listeners are added in Awake before the object is
 * hidden, so a hidden entry still receives these events.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatMakeDesign : MonoBehaviour
{
    ///<summary>
    ///
    ///设计类型条目
    ///</summary>
    public int mSelfId;  //设计类型条目ID
    int mClothId;  // clothId

    Button mMakeDesignSel;//是否可选择
    Text mMakeDesignType;//设计类型
    Text mMakeDesignHave;//持有设计图
    void Awake()
    {
        mMakeDesignSel = transform.GetChild(0).GetComponent<Button>();
        mMakeDesignType = transform.GetChild(1).GetComponent<Text>();
        mMakeDesignHave = transform.GetChild(2).GetComponent<Text>();
        gameObject.SetActive(false);

     
        Singleton<EventDispatch>.Instance.AddEvent<int,int>("MakeDesignSel", MakeDesignSel);
        Singleton<EventDispatch>.Instance.AddEvent<int,string,int,int>("MakeDesignReset", MakeDesignReset);
        Singleton<EventDispatch>.Instance.AddEvent<int,int>("MakeDesignNum", MakeDesignNum);

    }

    private void OnDestroy()
    {
    
        Singleton<EventDispatch>.Instance.RemoveEvent<int,int>("MakeDesignSel", MakeDesignSel);
        Singleton<EventDispatch>.Instance.RemoveEvent<int,string,int,int>("MakeDesignReset", MakeDesignReset);
        Singleton<EventDispatch>.Instance.RemoveEvent<int,int>("MakeDesignNum", MakeDesignNum);

    }

    /// <summary>
    /// 设计图数量改变
    /// </summary>
    /// <param name="clothid"></param>
    /// <param name="num"></param>
    private void MakeDesignNum(int clothid,int num)
    {
        Debug.Log("<color=#154846>MakeDesignNum</color>");
        // mClothId stays 0 until a reset binds the entry, so unbound entries ignore count changes.
        if (mClothId != 0 && mClothId == clothid)
            mMakeDesignHave.text = num.ToString();
    }
    /// <summary>
    /// 点击设计菜单时 让其他菜单激活 选择按钮 
    /// </summary>
    /// <param name="id">设计类型条目id</param>
    private void MakeDesignSel(int id,int clothId)
    {
        if (id != mSelfId)
        {
            mMakeDesignSel.interactable = true;
        }
    }

    /// <summary>
    /// 三种设计图类型的设置
    /// </summary>
    /// <param name="id">选中设计图类型条目ID</param>
    /// <param name="makeType">设计类型</param>
    /// <param name="hvaeNum">设计图数量</param>
    private void MakeDesignReset(int id, string makeType, int hvaeNum,int clothID)
    {
        Debug.Log("< color =#154846>MakeDesignReset</color>");
        if (id != mSelfId)
            return;
        // An empty type name hides the entry and leaves its previous clothing id in place.
        if (string.IsNullOrEmpty(makeType)) { gameObject.SetActive(false); return; }

        // Entry 0 starts as the selected one, so its button is disabled; every other id stays
        // selectable.
        if (id == 0)
            mMakeDesignSel.interactable = false;
        else
            mMakeDesignSel.interactable = true;

        mClothId = clothID;
        gameObject.SetActive(true);
        mMakeDesignType.text = makeType;
        mMakeDesignHave.text = hvaeNum.ToString();
    }

    public void OnClick()
    {
        // Disabling the button first marks this entry as selected. Its own MakeDesignSel handler
        // then ignores the broadcast because the id matches.
        mMakeDesignSel.interactable = false;
        Singleton<EventDispatch>.Instance.TriggerEvent("MakeDesignSel", mSelfId,mClothId);
    }
}
