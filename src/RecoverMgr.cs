/*
 * Reads TakeApart.csv once, when the singleton is built, into a gold-cost table and a
 * material-list table keyed by cloth kind. Kinds 1-23 except 10, plus 27, keep their own key;
 * every other kind falls into key 100. The lookup methods first map 31 to 6 and then apply the
 * same rule. isClothHave decides separately whether an item's recolor and part groups are
 * complete.
 */
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RecoverMgr : Singleton<RecoverMgr>
{
    private List<int> mRecover;
    private Dictionary<int, int> mDicRecoverCost;
    private Dictionary<int, List<int>> mDicMaterial;
    public RecoverMgr()
    {
        mRecover = new List<int>();
        mDicRecoverCost = new Dictionary<int, int>();
        mDicMaterial = new Dictionary<int, List<int>>();
        ReadEnchantCost();
    }
    public List<int> DicRecover { get { return mRecover; } }
    private void ReadEnchantCost()
    {
        // The loop starts at index 2, so the first two lines are never read as data.
        string[] csv = StreamTool.LoadStreamingText("TakeApart.csv");
        if (csv == null || csv.Length < 2)
            return;
        int temp = 0;
        string tempSting = string.Empty;
        for (int i = 2, max = csv.Length; i < max; i++)
        {
           
            if (string.IsNullOrEmpty(csv[i]))
                continue;
            string[] conf = csv[i].Split(',');
            int key = FontTool.TypeParse(conf[0]);
            // && binds tighter than ||, so this reads (1..23 and not 10) or 27. Example: 10
            // becomes 100, 24 becomes 100, 27 stays 27.
            if (key > 0 && key < 24 && key != 10 || key == 27)
            {
            }
            else
            {
                key = 100;
            }
            // Column 3 is the gold cost; int.TryParse gives 0 when it fails.
            tempSting = conf[3];

            int.TryParse(tempSting, out temp);
            // The first row for a key wins; later rows that fold into the same key, such as 100,
            // are ignored.
            if (!mDicRecoverCost.ContainsKey(key))
            {
                mDicRecoverCost.Add(key, temp);
            }
            List<int> currList = null;
            if (!mDicMaterial.TryGetValue(key, out currList))
            {
                currList = new List<int>();
                // Columns 1 and 2 are semicolon lists, joined into one material id list.
                string[] lists = conf[1].Split(';');
                if (null != lists && lists.Length > 0)
                {
                    for (int j = 0; j < lists.Length; j++)
                    {
                        currList.Add(FontTool.tryParse(lists[j]));
                    }
                }
                lists = conf[2].Split(';');
                if(null != lists && lists.Length > 0)
                {
                    for (int j = 0; j < lists.Length; j++)
                    {
                        currList.Add(FontTool.tryParse(lists[j]));
                    }
                }
                mDicMaterial.Add(key, currList);
            }
            
        }
    }

    /// <summary>
    /// Returns the stored list itself, or a new empty list when the kind has no entry.
    /// </summary>
    public List<int> ShowMaterialGet(int clothType)
    {
        List<int> currList = null;
        if (clothType == 31)
        {
            clothType = 6;
        }
        if (clothType > 0 && clothType <24 && clothType != 10 || clothType == 27)
        {
        }
        else
        {
            clothType = 100;
        }
        if(!mDicMaterial.TryGetValue(clothType, out currList))
        {
            currList = new List<int>();
            
        }
        return currList;
    }



    /// <summary>
    /// Example: kind 31 maps to 6 and returns row 6's cost; a kind missing from the table returns
    /// 999999.
    /// </summary>
    public int CostEnchantGet(int clothType)
    {
        int cost = 0;
        if (clothType == 31)
        {
            clothType = 6;
        }
        if (clothType>0 && clothType < 24 && clothType !=10 || clothType ==27)
        {
        }
        else
        {
            clothType = 100;
        }
        
        if (!mDicRecoverCost.TryGetValue(clothType, out cost))
        {

            cost = 999999;
        }
        return cost;
    }
    /// <summary>
    /// Returns false when the id belongs to a recolor group or a part group in which some member's
    /// icon has Num 0. Otherwise it returns true, including when the id is in no group; members
    /// with no icon are ignored.
    /// </summary>
    public bool isClothHave(int id)
    {
        IconRead mIconRead = IconRead.Intante;
        ClothColorMgr<ColorMgr> colorMgr = Singleton<ClothColorMgr<ColorMgr>>.Instance;
        ClothColor VClothColor = colorMgr.ClothColorIdGet(id);
        Debug.Log("当前可换色的color：" + VClothColor);
        if (VClothColor != null)
        {
            CreatGlod VCreatGlod = colorMgr.CreatGlodIdGet(VClothColor.Team);
            Debug.Log("当前可换色的mCreatGlod：" + VCreatGlod);
            if (VCreatGlod != null )
            {
                Debug.Log("当前可换色的mCreatGlod.LisClothId.Count：" + VCreatGlod.LisClothId.Count);
                for (int i = 0; i < VCreatGlod.LisClothId.Count; i++)
                {
                    IconModle mIconModle = mIconRead.FindIconId(VCreatGlod.LisClothId[i]);
                    if(mIconModle != null)
                    {
                        Debug.Log("当前可换色的icon：" + mIconModle.id + " :" +mIconModle.Num);
                    }

                    if (mIconModle != null && mIconModle.Num == 0)
                    {
                        Debug.Log("当前可换色的服装没有的ID：" + mIconModle.id + "=== 当前拥有的原款换色的服装ID：" + id);
                        return false;
                    }
                }
            }
        }

        ClothColorMgr<PartMgr> partMgr = Singleton<ClothColorMgr<PartMgr>>.Instance;
        ClothColor VClothPart = partMgr.ClothColorIdGet(id);
        Debug.Log("当前可换色的part：" + VClothPart);
        if (VClothPart != null)
        {
            CreatGlod VCreatGlod = partMgr.CreatGlodIdGet(VClothPart.Team);
            Debug.Log("当前可换色的mCreatGlod：" + VCreatGlod);
            if (VCreatGlod != null)
            {
                for (int i = 0; i < VCreatGlod.LisClothId.Count; i++)
                {
                    IconModle mIconModle = mIconRead.FindIconId(VCreatGlod.LisClothId[i]);
                    Debug.Log("当前可换色的icon：" + VCreatGlod.LisClothId[i]);
                    if (mIconModle != null && mIconModle.Num == 0)
                    {
                        Debug.Log("当前可改造的服装没有的ID：" + mIconModle.id + "=== 当前拥有的原款改造的服装ID：" + id);
                        return false;
                    }
                }
            }
        }
        return true;

    }
}
