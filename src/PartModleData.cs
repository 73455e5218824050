using System.Collections.Generic;
using Game.ModleMate;

/// <summary>
/// 换装数据: the clothes on the body in the dressing room (cWDlist, one per clothing type; a worn
/// suit 110 or saved outfit 302 stays listed as itself beside its clothes), the clothes kept for
/// the party (DicCurrClothes, filled by PartManage.ClothDanceSave) and the screen that opened the
/// dressing room (plane).
/// </summary>
public class PartModleData
{
    /// <summary>
    /// str is "Add" or "Remove"; self is false when the cloth comes off because another cloth of
    /// its type goes on.
    /// </summary>
    public delegate void PartModleDataUpdataDelegate(IconModle obj, string str, bool self);
    public delegate void PartModleDelegate(int id);

    public event PartModleDataUpdataDelegate PartModleDataUpdataEvent;
    /// <summary>
    /// 穿上衣服时的部位 (kind) 特效
    /// </summary>
    public event PartModleDelegate PartModleEvent;

    public static PartModleData instance { get; private set; }

    private List<IconModle> wearList = new List<IconModle>();
    private Dictionary<int, ClothModle> dicCurrClothes = new Dictionary<int, ClothModle>();

    public static void Init()
    {
        instance = new PartModleData();
    }

    public PanelEnum plane { get; set; }

    /// <summary>
    /// 派对主题 (CurrDance.Title), "-1" outside a party
    /// </summary>
    public string title { get; set; }

    /// <summary>
    /// 主题符合率: percent of the worn clothes whose colour tags hold title
    /// </summary>
    public int title_f { get; set; }

    public List<IconModle> cWDlist
    {
        get { return wearList; }
    }

    public Dictionary<int, ClothModle> DicCurrClothes
    {
        get { return dicCurrClothes; }
    }

    /// <summary>
    /// 该类型穿着的衣服, null when none
    /// </summary>
    public IconModle TypeValue(int kind)
    {
        for (int i = 0; i < wearList.Count; i++)
        {
            if (wearList[i].kindId == kind)
            {
                return wearList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 穿上: replaces the cloth of the same type. A suit or saved outfit (no Cloth) puts on each of
    /// its clothes the player has, since only single clothes can be mounted.
    /// </summary>
    public void AddWear(IconModle icon)
    {
        if (wearList.Contains(icon))
        {
            return;
        }
        IconModle old = TypeValue(icon.kindId);
        if (old != null)
        {
            TakeOff(old, false);
        }
        icon.clothWear = true;
        wearList.Add(icon);
        if (icon.Cloth == null)
        {
            if (icon.suitID == null)
            {
                return;
            }
            List<int> ids = new List<int>(icon.suitID);
            for (int i = 0; i < ids.Count; i++)
            {
                IconModle part = IconModleMgr.Intante.FindIconId(ids[i]);
                if (part != null && (part.Num > 0 || plane == PanelEnum.MatchEnum))
                {
                    AddWear(part);
                }
            }
            return;
        }
        TitleUpdata();
        if (PartModleEvent != null)
        {
            PartModleEvent(icon.kindId);
        }
        if (PartModleDataUpdataEvent != null)
        {
            PartModleDataUpdataEvent(icon, "Add", true);
        }
    }

    /// <summary>
    /// 脱下该类型; for a suit or saved outfit also its clothes still worn
    /// </summary>
    public void RemoveWear(int kind)
    {
        IconModle wear = TypeValue(kind);
        if (wear == null)
        {
            return;
        }
        TakeOff(wear, true);
        if (wear.Cloth == null && wear.suitID != null)
        {
            List<IconModle> list = new List<IconModle>(wearList);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Cloth != null && wear.suitID.Contains(list[i].id))
                {
                    TakeOff(list[i], true);
                }
            }
        }
    }

    /// <summary>
    /// 脱下冲突的衣服 (a dress takes off the trousers...)
    /// </summary>
    public void MathKind(IconModle icon)
    {
        if (wearList.Contains(icon))
        {
            TakeOff(icon, true);
        }
    }

    /// <summary>
    /// 全部脱下; the caller redraws the body
    /// </summary>
    public void ClearWear()
    {
        for (int i = 0; i < wearList.Count; i++)
        {
            wearList[i].clothWear = false;
        }
        wearList.Clear();
    }

    public void ClearCurrClothes()
    {
        ClearWear();
        dicCurrClothes.Clear();
    }

    private void TakeOff(IconModle icon, bool self)
    {
        wearList.Remove(icon);
        icon.clothWear = false;
        if (icon.Cloth == null)
        {
            return;
        }
        TitleUpdata();
        if (PartModleDataUpdataEvent != null)
        {
            PartModleDataUpdataEvent(icon, "Remove", self);
        }
    }

    private void TitleUpdata()
    {
        int count = 0;
        int match = 0;
        for (int i = 0; i < wearList.Count; i++)
        {
            IconModle icon = wearList[i];
            if (icon.Cloth == null)
            {
                continue;
            }
            count++;
            if (icon.listTitle != null && icon.listTitle.Contains(title))
            {
                match++;
            }
        }
        title_f = count == 0 ? 0 : match * 100 / count;
    }
}
