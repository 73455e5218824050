/*
 * Builds the reward entries for one bundle id. CreatGift looks the bundle up in
 * BigBagVersion.mDicBigBag, creates a GiftContainer prefab under this transform for each reward,
 * and passes the parsed id and count to the GiftInf setter chosen by the reward type. Each created
 * object is kept in giftList, which CreatGift only appends to, so RemoveGift must run before the
 * next CreatGift or the old entries stay on screen. The exit button found in Awake clears the
 * entries and hides its own grandparent.
 */
using Game;
using Game.ModleMate;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftController : MonoBehaviour
{

    RectTransform trf;
    Button exit;
    GameObject giftObj;
    GiftInf giftInf;
    List<GameObject> giftList;
    int id;
    Game.Award.eAwardType type;
    int number;
    BigBagVersion gift;
    private static GiftController instance;
    public static GiftController Instance { get { return instance; } }
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        giftList = new List<GameObject>();
        trf = transform.GetComponent<RectTransform>();
        // Expects Exit_Button to sit under this object's great-grandparent; a missing parent or
        // child throws here.
        exit = transform.parent.parent.parent.Find("Exit_Button").GetComponent<Button>();
        exit.onClick.AddListener(() =>
        {
            RemoveGift();
            exit.transform.parent.parent.gameObject.SetActive(false);

        });
    }

    public void CreatGift(int bagID)
    {
       // Throws KeyNotFoundException if bagID is not a key of the dictionary.
       gift= BigBagVersion.mDicBigBag[bagID];
        foreach (RewardTask reward in gift.mLisBigBag)
        {
            giftObj = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Shop/GiftContainer", transform, Vector3.zero);
            giftInf = giftObj.GetComponent<GiftInf>();
            giftList.Add(giftObj);
            // A failed parse sets id or number to 0, not to the previous reward's value.
            int.TryParse(reward.rewardId,out id);
            int.TryParse(reward.RewardNum, out number);
            switch (reward.Rewardtype)
            {
                case "cloth":
                    giftInf.SetCloth(id);
                    break;
                case "material":
                    giftInf.SetMaterial(id, number);
                    break;
                case "blueprint":
                    giftInf.SetBluePrint(id);
                    break;
                case "ticket":
                    giftInf.SetTicket(id, number);
                    break;
                case "intelligence":
                    giftInf.SetGen(id, number);
                    break;
                case "month_card":
                    giftInf.SetMoonCard(id);
                    break;
                default:
                    giftInf.SetiCon(id, reward.Rewardtype, number);
                    break;
            }
        }
        // Integer division: with 10 entries count is (10-4)/3 = 2, so the bottom offset becomes
        // 129 - 2*278 = -427, which stretches the content downward. With six or fewer entries both
        // offsets are reset to 0.
        int count = (giftList.Count - 4) / 3;
        Debug.Log("count" + count);
        if (giftList.Count > 6)
        {
            trf.offsetMax = new Vector2(trf.offsetMax.x, 0);
            trf.offsetMin = new Vector2(trf.offsetMin.x, 129 - count * 278);
        }
        else
        {
            trf.offsetMax = new Vector2(trf.offsetMax.x, 0);
            trf.offsetMin = new Vector2(trf.offsetMin.x, 0);
        }
    }

    public void RemoveGift()
    {
        // Destroy is deferred to the end of the frame, so the list is cleared at once; otherwise a
        // later CreatGift would include the old objects in its layout count.
        for (int i = giftList.Count - 1; i >= 0; i--)
        {
            Destroy(giftList[i]);
        }
        giftList.Clear();
    }

}
