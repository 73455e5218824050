/*
 * Fills one GiftContainer entry for a single reward. Each public setter looks up the reward's
 * data, activates the matching child (Cloth, Blueprint, GiftItem, Gen or MonthCard), and sets that
 * child's icon and label. SetBluePrint reuses SetCloth with a different child. SetMaterial,
 * SetTicket and SetMoonCard share SetInf for the icon-and-text layout. The path and text fields
 * are scratch values that each setter rewrites.
 */
using Game;
using Game.Tool;
using Game.ModleMate;
using UnityEngine;
using UnityEngine.UI;

public class GiftInf : MonoBehaviour {

    private const string UITask = "UI/UIPartyMain/UITask/";
    private const string Materia = "UI/UIPartyMain/Materia/";
    private const string Lottery = "UI/UIPartyMain/Lottery/";
    private const string GenList = "UI/UIPartyMain/GenList/";

    string path;
    string text;
    string number;
    
    /// <summary>
    /// child names the transform to activate, and that transform's first child must carry an
    /// IconView.
    /// </summary>
    public void SetCloth(int _id,string child="Cloth")
    {
        Debug.Log("SetCloth: " + _id);
        transform.Find(child).gameObject.SetActive(true);
        IconView conIcon = transform.Find(child).GetChild(0).GetComponent<IconView>();

        ClothModle modle = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(_id);
        Material maBase = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(modle.AbundleName, modle.CCDIcon, modle.CCDType);

        int index = 0;
        // A rarity above 4 selects frame_2, giving the sprite path UI/FreeCloth/frame_2.
        if (modle.CCDrarity > 4)
        {
            index = 2;
        }
        else if (modle.CCDrarity > 4)
        {
            index = 1;
        }

        Sprite sprite = HttpInitCreat.LoadSprite("UI/FreeCloth/frame_" + index);
        conIcon.SetText(0, modle.CCDrarity, _id, modle.CCDname, maBase,sprite);
    }

    public void SetBluePrint(int _id)
    {
        Debug.Log("SetBluePrint: " + _id);
        // Maps the blueprint id to a cloth id, so the blueprint is shown with that cloth's icon,
        // rarity and name under the Blueprint child.
        int id = Singleton<ClothDesignMgr>.Instance.BuleIDDesignGet(_id);
        SetCloth(id, "Blueprint");
    }


    public void SetMaterial(int _id,int num)
    {
        Debug.Log("SetMaterial: "+_id);
        Materia materia = Singleton<MateriaStream>.Instance.GetMateria(_id);
        Sprite sprite = null;
        path = Materia + materia.Icon;
        sprite = HttpInitCreat.LoadSprite(path);
        // The count is already part of this text, so SetInf is called with its default num of -1
        // and adds no second suffix; a material named Silk with num 3 shows Silkx3.
        text = materia.MateriaName + "x" + num;

        SetInf("GiftItem", path, text);
    }

    public void SetTicket(int _id,int num)
    {
        Debug.Log("SetTicket: " + _id );
        Ticket ticket = Tickets.GetTicketToID(_id);
        path = GiftInf.Lottery + ticket.TextureId;
        text = ticket.Name;

        // Passes num, so SetInf appends it after an x.
        SetInf("GiftItem", path, text, num);
    }


    public void SetGen(int _id,int num)
    {
        Debug.Log("SetGen: " + _id );
        Transform trf = transform.Find("Gen");
        trf.gameObject.SetActive(true);
        string id = _id.ToString();
        // id is passed by ref. The returned line is split on commas and must have at least three
        // fields, because t[1] and t[2] are read.
        string text_gen = GenStream.Instance.LineContent(ref id);
        string[] t=text_gen.Split(',');
        int i;
        // t[2] is parsed to an int for FontTool.MateRare, while t[1] goes to FontTool.MateType as
        // a string; a failed parse gives 0.
        int.TryParse(t[2], out i);
        path = GenList + t[2] + '_' + t[1];
        trf.Find("text").GetComponent<Text>().text = FontTool.MateRare(i) + Singleton<Language>.Instance.Get("21168");
        trf.Find("num").GetComponent<Text>().text = FontTool.MateType(t[1]) + Singleton<Language>.Instance.Get("21169")+"x"+num;
    }


    public void SetiCon(int _id,string type,int num)
    {
        Debug.Log("SetiCon: " + _id);
        Transform trf = transform.Find("GiftItem");
        trf.gameObject.SetActive(true);
        // Each known currency type picks a fixed icon under UITask and a localized name looked up
        // by key.
        switch (type)
        {
            case "diamond":
                path = UITask + "1_huobi_3";
                text = Singleton<Language>.Instance.Get("20010");
                
                break;
            case "coin":
                path = UITask + "1_huobi_2";
                text= Singleton<Language>.Instance.Get("20009");
                
                break;
            case "power":
                path = UITask + "1_huobi_1";
                text= Singleton<Language>.Instance.Get("20012");
                break;
            case "money_enchant":
                path = UITask + "1_huobi_5";
                text= Singleton<Language>.Instance.Get("20011");
                break;
            case "money_battle":
                path = UITask + "1_huobi_4";
                text = Singleton<Language>.Instance.Get("20251");
                break;
            case "heart":
                path = UITask + "1_huobi_6";
                text=Singleton<Language>.Instance.Get("21001");
                break;
            default:
                break;
        }
        trf.Find("icon").GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(path);
        // Unlike SetInf, this setter always appends the count; with num 50 the label ends in x50.
        trf.Find("text").GetComponent<Text>().text = text+ "x" + num;
    }

    public void SetMoonCard(int _id)
    {
        MoonCard moonCard = MoonCards.GetMoonCard(_id);
        text = moonCard.text;
        path = Lottery + moonCard.icon;
        Debug.Log("月卡路径：" + path);
        SetInf("MonthCard", path, text);
    }

    /// <summary>
    /// A num of -1 means no count suffix. Any other value is appended after an x, so the text
    /// Ticket with num 2 becomes Ticketx2. The child must contain icon and text children.
    /// </summary>
    private void SetInf(string child,string img_path,string text,int num=-1)
    {
        Debug.Log("SetInf: "+ img_path);
        Transform trf = transform.Find(child);
        trf.gameObject.SetActive(true);
        Sprite sprite = null;
        sprite = HttpInitCreat.LoadSprite(path);
        trf.Find("icon").GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(img_path);
        if (num == -1)
        {
            trf.Find("text").GetComponent<Text>().text = text;
        }
        else
        {
            trf.Find("text").GetComponent<Text>().text = text+'x'+num;
        }
    }
}
