/*
 * Shows a cost and the player's matching balance on a fixed child layout: 0 balance text, 1 cost
 * text, 2 currency icon, 3 a label and 4 the Masonry count. It starts in coin mode and listens to
 * balance changes from UserPlayer and to the CreatCostMoney and BuyMaterialCost events, removing
 * each listener in OnDestroy. A CreatCostMoney event can switch it to ingot mode, which hides
 * children 4 and 5 and disables the Button.
 */
using Game.Manage;
using Game.Tool;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class ShowCostMoney : MonoBehaviour
{
    private Image mMoneyIcon;
    private Text mMoneCost;
    private Text mMoneyHold;
    private Text mCoinTex;
    private eCostType eType = eCostType.CostGold;
    private UserPlayer user;
    void Awake()
    {
        user = UserPlayer.Instance; 
        mMoneyIcon = transform.GetChild(2).GetComponent<Image>();
        mMoneCost = transform.GetChild(1).GetComponent<Text>();
        mMoneyHold = transform.GetChild(0).GetComponent<Text>();
        mCoinTex = transform.GetChild(4).GetComponentInChildren<Text>();
        UserPlayer.Instance.DelChange += HoldMoney;
        transform.GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20150");
        Singleton<EventDispatch>.Instance.AddEvent<eCostType, int>("CreatCostMoney", CostMoney);
        Singleton<EventDispatch>.Instance.AddEvent("BuyMaterialCost",CoinShow);
        // Start replaces this with the coin balance while the mode is still CostGold.
        mMoneyHold.text = user.Ingot.ToString();
    }

    void Start()
    {
        if (eType == eCostType.CostGold)
        {
            HoldMoney("Coin");
        }
    }

    void OnDestroy()
    {
    
        Singleton<EventDispatch>.Instance.RemoveEvent<eCostType, int>("CreatCostMoney", CostMoney);
        Singleton<EventDispatch>.Instance.RemoveEvent("BuyMaterialCost", CoinShow);
        UserPlayer.Instance.DelChange -= HoldMoney;
    }

    void HoldMoney(string type)
    {
        // Ingot mode updates only on an Ingot change, recover mode on any change and coin mode
        // only on a Coin change; the Masonry count is refreshed in every case.
        if (eType == eCostType.CostIngot)
        {
            if (type == "Ingot")
            {
                mMoneyHold.text = user.Ingot.ToString();
            }
        }
        else if (eType == eCostType.CostRecover)
        {
            mMoneyHold.text = user.Recevor.ToString();
        }
        else if (type == "Coin")
        {
            mMoneyHold.text = user.Coin.ToString();
        }
        mCoinTex.text = user.Masonry.ToString();
    }

    private void CostMoney(eCostType type, int cost)
    {
        if (eType != type)
        {
            if (type == eCostType.CostIngot)
            {
                eType = eCostType.CostIngot;
                mMoneyIcon.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_5");
                mMoneyHold.text = user.Ingot.ToString();
                transform.GetChild(4).gameObject.SetActive(false);
                transform.GetChild(5).gameObject.SetActive(false);
                transform.GetComponent<Button>().enabled = false;
            }
            else if (type == eCostType.CostRecover)
            {
                // A CostRecover request also ends in CostIngot mode with the same icon, but leaves
                // children 4 and 5 and the Button as they are.
                eType = eCostType.CostIngot;
                mMoneyIcon.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_5");
            }
            mMoneyIcon.SetNativeSize();
        }
       // The cost is shown negated, e.g. 30 becomes -30.
       mMoneCost.text = "-" + cost;
    }

    public void MatBuy()
    {
        ShopManage.BuyMat(transform.parent);
    }

   public void CoinBuy()
    {
        // CoinShow is passed as the callback so both counts refresh after the purchase.
        ShopManage.BuyCoin(transform.parent,CoinShow);
    }

    /// <summary>
    /// 用于感悟金币
    /// </summary>
    void CoinShow()
    {
        mCoinTex.text = user.Masonry.ToString();
        if (eType == eCostType.CostGold)
        {
            mMoneyHold.text = user.Coin.ToString();
        }
    }

}
