/*
 * Fills an item icon slot: image material, name, frame sprite, worn marker, a row of up to six
 * rarity stars and optional enchant, new and count markers. The stars are created on the first
 * Instant call by cloning rarityGo under rarityTran. After that they are only toggled, and
 * OnDisable hides them all. indexClind, 6 by default, picks the child used for the new and enchant
 * markers and, through SetNum, the count badge.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;

public class IconView : MonoBehaviour
{
    public string Name
    {
        // Write-only; it renames the GameObject this component sits on.
        set
        {
            gameObject.name = value;
            base.name = value;
        }
    }
    public Image iconImage;
    public Image wearImage;
    public Image iconFrame;
    public Text nameText;
    public Button iconbtn;
    public Transform rarityTran;
    public GameObject rarityGo;
    public int id = -1;
    public int indexClind = 6;
    protected Transform trans;
    protected GameObject[] starList;

    private void OnDisable()
    {
        // Before Instant has run, starList is null and the exception is swallowed, so disabling an
        // icon that never showed stars does nothing.
        try
        {
            for (int i = 0; i < 6; i++)
            {

                starList[i].SetActive(false);
            }
        }
        catch {
        }
    }
    public float GetPosX()
    {
        return trans.position.y;
    }

    private GameObject mEnchantedImg;
   public void ShowEnchanted(bool isActive)
    {
        if (mEnchantedImg == null)
        {
            // The marker child is looked up and given its sprite only on the first call; later
            // calls just toggle the cached object.
            var img = transform.GetChild(indexClind).GetComponent<Image>();
            img.sprite = HttpInitCreat.LoadSprite("UI/UICreat/6_yifumo_1");
            mEnchantedImg = img.gameObject;
        }
        mEnchantedImg.SetActive(isActive);
    }

    public void SetText(int i,string str)
    {
        id = i;
        nameText.text = str;
    }

    public virtual void SetText(int index,int num, int i, string str, Material spr, Sprite spr1,bool isWear = false)
    {
        id = i;
		iconImage.material = spr;
        nameText.text = str;
        iconImage.gameObject.SetActive(true);
        if (spr1 != null)
        {
            iconFrame.sprite = spr1;
        }
        // Resets the frame to 256 by 256 at the anchor, replacing the native size and 20-unit
        // offset set by the name-and-sprite overload.
        iconFrame.GetComponent<RectTransform>().sizeDelta = new Vector2(256,256);
        iconFrame.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        SetText(isWear);
        Instant(num);
    }

    /// <summary>
    /// Used for a single reward item: the icon image is hidden, the frame shows the sprite at
    /// native size, no stars or worn marker appear and the button is hidden.
    /// </summary>
    public void SetText(string name, Sprite spr)
    {
        nameText.text = name + " x1";
        iconImage.gameObject.SetActive(false);
        iconFrame.sprite = spr;
        iconFrame.SetNativeSize();
        iconFrame.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 20, 0);
        SetText(false);
        Instant(0);
        if (iconbtn != null)
            iconbtn.gameObject.SetActive(false);
    }


    public void SetText(bool isWear)
    {
        if (wearImage == null)
        {
            return;
        }
        if (isWear)
        {
            wearImage.gameObject.SetActive(true);
        }
        else
        {
            wearImage.gameObject.SetActive(false);
        }

    }

    public void SetClothNew(bool isWear)
    {
        try
        {
            // Any exception, such as a missing child at indexClind, is swallowed.
            transform.GetChild(indexClind).gameObject.SetActive(isWear);

        }
        catch { 
        }
    }

    public void SetNum(int num)
    {
        // The count badge is child 7 when indexClind is 6, and child 8 for any other value.
        int index = indexClind == 6 ? 7 : 8;
        var go = transform.GetChild(index).gameObject;
        go.SetActive(true);
        go.GetComponentInChildren<Text>().text = "x" + num;

    }
    protected virtual void Instant(int num)
    {
        if (starList == null)
        {
            trans = transform;
            starList = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                GameObject go = Instantiate<GameObject>(rarityGo);
                Transform _trans = go.transform;
                _trans.SetParent(rarityTran);
                _trans.localScale = Vector3.one;
                _trans.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                starList[i] = go;
            }
        }
        // Stars with index below num are shown: num 3 turns on stars 0 to 2, num 0 or less hides
        // all, and anything above 6 shows all six.
        for (int i = 0; i < 6; i++)
        {
            starList[i].SetActive((i < num));
        }
    }

}
