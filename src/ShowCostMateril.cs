/*
 * Shows one required crafting material with its held and needed counts, and opens a purchase popup
 * when its icon is clicked. A "CreatMateril" event fills or hides the slot whose nShowId matches.
 * The popup lets the player pick a quantity and sends a buy_product request with a ShopMaterial
 * body. On success it deducts coins, shows the award, redraws this slot and broadcasts
 * "BuyMaterialCost".
 */
using Game.ModleMate;
using Game.Modles.Shop;
using Game.Sockets;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 音符 石头 木材展示
/// </summary>
public class ShowCostMateril : MonoBehaviour
{
    /// <summary>
    /// The attribute applies to nShowId, which is set per slot in the Inspector.
    /// </summary>
    [SerializeField()]

    /// <summary>
    /// 0 1 2 
    /// </summary>
    int nShowId;

    /// <summary>
    /// 名称
    /// </summary>
    Text mName;
    /// <summary>
    /// 数量
    /// </summary>
    Text mNum;
    /// <summary>
    /// 图标
    /// </summary>
    RawImage mShowTex;

    /// <summary>
    /// 当前购买物品
    /// </summary>
    Materia currMateria;

    /// <summary>
    /// 路径
    /// </summary>
    string mCreatPath = "UI/UIPartyMain/Materia/";

    /// <summary>
    /// num and cost are shared by the popup buttons and the server response, so the reply uses
    /// whatever quantity and unit price are current when it arrives.
    /// </summary>
    int num = 1;
    int cost = 100;
    /// <summary>
    /// costNum keeps the needed count from the last display event, so the slot can be redrawn after
    /// a purchase.
    /// </summary>
    int costNum = 1;
    void Awake()
    {

        mName = transform.GetChild(0).GetComponent<Text>();
        mNum = transform.GetChild(1).GetComponent<Text>();
        mShowTex = GetComponentInChildren<RawImage>();

        this.gameObject.SetActive(false);

        Singleton<EventDispatch>.Instance.AddEvent<int,Materia,int>("CreatMateril", ShowCreatMateril);
        mShowTex.GetComponent<Button>().onClick.AddListener(BuyMetarial);
    }


    private void OnDestroy()
    {

        Singleton<EventDispatch>.Instance.RemoveEvent<int,Materia,int>("CreatMateril", ShowCreatMateril);
    }

    /// <summary>
    /// 购买材料
    /// </summary>
    private void BuyMetarial()
    {
        if (currMateria == null)
            return;
        GameObject BuyObj = HttpInitCreat.InitHttpInitCreat("Prefab/Creat/BuyMaterialPrompt", transform.parent.parent,
            UnityEngine.Vector3.zero);
        Transform BuyTrans = BuyObj.transform;
        BuyTrans.GetChild(2).GetChild(0).GetComponent<Image>().sprite=HttpInitCreat.LoadSprite(mCreatPath+currMateria.Icon);
        BuyTrans.GetChild(2).GetChild(2).GetComponent<Text>().text = currMateria.MateriaName;
        this.num = 1;
        this.cost = 100;
        StoreBilDiane StoreBil = StoreExchange.StoreBilLBEl;
        var storeBil = StoreBil.GetStoreBilMaterial(currMateria.Id);
        // The unit price is the store price divided by the pack size using integer division; for
        // example, 250 for 3 gives 83. Without a store entry the price stays at 100.
        if (storeBil != null)
            this.cost = storeBil.GoodsPrice / storeBil.GoodsNum;

        Text NumTex = BuyTrans.GetChild(2).GetChild(1).GetComponent<Text>();
        Text CostTex = BuyTrans.GetChild(1).GetChild(1).GetComponent<Text>();
        NumTex.text = num.ToString();
        CostTex.text = this.cost.ToString();
        Button[] btn = BuyTrans.GetChild(3).GetComponentsInChildren<Button>();
        // Position 0 raises the quantity, 1 lowers it and is disabled at 1, 2 confirms and 3
        // cancels.
        btn[1].interactable = false;
        btn[0].onClick.AddListener(()=>
        {
            num++;
            NumTex.text = num.ToString();
            CostTex.text=(this.cost * num).ToString();
            btn[1].interactable = true;
        });
        btn[1].onClick.AddListener(() =>
        {
            num--;
            if (num <= 1) btn[1].interactable = false;
            NumTex.text = num.ToString();
            CostTex.text = (this.cost * num).ToString();
        });
        btn[2].onClick.AddListener(()=>
        {
            if (storeBil != null)
            {
                ShopMaterial shop=new ShopMaterial(4010002,storeBil.Id,num);
                new Game.Sockets.HttpPublishClient(JsonUtility.ToJson(shop), "buy_product", HttpRevriveSmg,1);
            }
            // Confirm closes the popup even when no store entry was found and nothing was sent.
            GameObject.Destroy(BuyObj);
        });
        btn[3].onClick.AddListener(()=>
        {
             GameObject.Destroy(BuyObj);
        });
        
    }
    private void HttpRevriveSmg(string smg,int error)
    {
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error);
           return;

        }
        // Coins are deducted locally using the same cost and num that were shown in the popup.
        UserPlayer.Instance.Coin -= this.cost * this.num;
        
		Game.Award.AwardMgr.Get(Game.Award.eAwardType.eMetaril).AwardShow(currMateria.Id,
		 transform.parent.parent, null, this.num);
        ShowCreatMateril(this.nShowId, this.currMateria, this.costNum);
        //刷新
        Singleton<EventDispatch>.Instance.TriggerEvent("BuyMaterialCost");
    }

    private void ShowCreatMateril(int showid, Materia name, int num)
    {
        if (showid != this.nShowId)
            return;
        if (name == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        this.currMateria = name;
        this.costNum = num;
        mName.text = name.MateriaName;
        // Shows held over needed, for example 3/5. If the icon texture fails to load, the previous
        // texture stays.
        mNum.text = name.HoldNum + "/" + num;
        Texture mText1 = (Texture)Resources.Load(mCreatPath + name.Icon, typeof(Texture));

        if (mText1 != null)
        {
            mShowTex.texture = mText1;
        }

    }
}
