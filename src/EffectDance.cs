/*
 * Attaches clothing effects for every cloth the player currently wears to the EffectCloth on the
 * same object, then moves this object to a fixed spot for the scene type. Each Instance method
 * walks PartModleData's current clothes and looks up the icon record to pass IsEnchant, so
 * enchanted clothes also get their second effect. Each method uses its own scale and position.
 * Start runs only the friend variant, when EftType is FriendEft.
 */
using Game.Logic;
using Game.ModleMate;
using Game.Tool;
using System.Collections.Generic;
using UnityEngine;

public class EffectDance : MonoBehaviour
{
    public enum EffectScene
    {
        RivalEft,
        DanceEft,
        DebutEft,
        FriendEft
    }

    private EffectCloth EDeffect;
    private PartModleData EDPartModle;
    public EffectScene EftType;
    private IconModleMgr mIconModleMgr;

    // Use this for initialization
    void Start()
    {
        EDPartModle = PartModleData.instance;
        mIconModleMgr = IconModleMgr.Intante;
        EDeffect = GetComponent<EffectCloth>();
        // Needs an EffectCloth on the same object whose Awake has already run, since
        // AddClothEffect uses its cache.
        if (EftType == EffectScene.FriendEft)
        {
            FriendEffectInstance();
        }
    }

    private void DanceEffectInstance()
    {
        List<ClothModle> mClothList = new List<ClothModle>(EDPartModle.DicCurrClothes.Values);//所有衣服
        int ctids = mClothList.Count;//数量
        for (int i = 0; i < ctids; i++)//遍历
        {
            ClothModle modle = mClothList[i];//获取Mote
            int modleId = modle.CCDid;
            // A null record from FindIconId throws on IsEnchant.
            IconModle iconModle = mIconModleMgr.FindIconId(modleId);
            EDeffect.AddClothEffect(modleId, 1f, iconModle.IsEnchant);//加载特效
        }
        transform.position = new Vector3(-0.6f, -0.68f, 0);
    }

    private void RivalEffectInstance()
    {
        // When the first child of UI_Root's second child has exactly two children, nothing is
        // loaded and the object is not moved.
        if(GameObject.Find("UI_Root").transform.GetChild(1).GetChild(0).childCount == 2)
        {
            return;
        }
        List<ClothModle> mClothList = new List<ClothModle>(EDPartModle.DicCurrClothes.Values);//所有衣服
        int ctids = mClothList.Count;//数量
        for (int i = 0; i < ctids; i++)//遍历
        {
            ClothModle modle = mClothList[i];//获取Mote
            int modleId = modle.CCDid;
            IconModle iconModle = mIconModleMgr.FindIconId(modleId);
            EDeffect.AddClothEffect(modleId, 0.8f, iconModle.IsEnchant);//加载特效
        }
        transform.position = new Vector3(-1.2f, -0.38f, 0);
    }

    private void DebutEffectInstance()
    {
        if (GameObject.Find("UI_Root").transform.GetChild(1).GetChild(0).childCount == 2)
        {
            return;
        }
        List<ClothModle> mClothList = new List<ClothModle>(EDPartModle.DicCurrClothes.Values);//所有衣服
        int ctids = mClothList.Count;//数量
        for (int i = 0; i < ctids; i++)//遍历
        {
            ClothModle modle = mClothList[i];//获取Mote
            int modleId = modle.CCDid;
            IconModle iconModle = mIconModleMgr.FindIconId(modleId);
            EDeffect.AddClothEffect(modleId, 1f, iconModle.IsEnchant);//加载特效
        }

        // The x position depends on the debut logic's mode: 0.16 for Dance, 0.85 otherwise.
        if(DebutDanceLogic.Instance.NameType == "Dance")
        {
            transform.position = new Vector3(0.16f, 1.0f, 0);
        }
        else
        {
            transform.position = new Vector3(0.85f, 1.0f, 0);
        }

       
    }


    private void FriendEffectInstance()
    {
        List<ClothModle> mClothList = new List<ClothModle>(EDPartModle.DicCurrClothes.Values);//所有衣服
        int ctids = mClothList.Count;//数量
        for (int i = 0; i < ctids; i++)//遍历
        {
            ClothModle modle = mClothList[i];//获取Mote
            int modleId = modle.CCDid;
            IconModle iconModle = mIconModleMgr.FindIconId(modleId);
            EDeffect.AddClothEffect(modleId, 0.8f, iconModle.IsEnchant);//加载特效
        }
        // Same scale and x, y as the rival variant, but with z at 190.
        transform.position = new Vector3(-1.2f, -0.38f, 190);
    }
}
