/*
 * Fills one reward slot. It loads a sprite by name from the UI/UIPartyMain/UITask/ resources
 * folder, sizes it by name prefix and writes the count text. The first Image and Text found in
 * this object or its children are looked up on first use and cached.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;
public class TaskRewardUI : MonoBehaviour {
    private Image rewardcoin;
    private Text rawardTex;
    private string path = "UI/UIPartyMain/UITask/";
    private Image RewardCoin
    {
        get
        {
            if (null == rewardcoin)
            {
                rewardcoin = GetComponentInChildren<Image>();
            }
            return rewardcoin;
        }
    }
    private Text RawardTex
    {
        get
        {
            if (null == rawardTex)
            {
                rawardTex = GetComponentInChildren<Text>();
            }
            return rawardTex;
        }
    }
    
    public void RawardItem(string coin, string content, string num, bool isCloth = false)
    {
        RewardCoin.sprite = Resources.Load(path + coin, typeof(Sprite)) as Sprite;
        // Names beginning with 1_huobi_ are sized 160×160; others, such as the 4_jinbi_1 coin
        // icon, are sized 62×59.
        if (coin.IndexOf("1_huobi_") == 0)
        {
            RewardCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(160f, 160f);
        }
        else
        {
            RewardCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(62f, 59f);
        }
        RawardTex.text = " "+ content + " + " + num;
        if (isCloth)
        {
            // For cloth, the plain text is replaced by the item name in a color tag followed by "
            // x " and the count.
            RawardTex.text = "<color=#FFDC92FF> " + content + "</color> x " + num;
        }
    }
}
