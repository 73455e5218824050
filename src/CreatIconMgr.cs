/*
 * Drives the part-selection menu of the creation screen. ClothMenuName stores a dictionary of icon
 * lists keyed by part type and sets the title sprite. Each later "ChangeClothType" event, raised
 * by ShowClothType, looks up that type and hands the list to CreatClothPart. OpenSelMenu and
 * CloseSelMenu switch between the entry button and the menu, saving and restoring which of the
 * first twelve part slots were active.
 */
using Game.ModleMate;
using Game.Tool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreatIconMgr : MonoBehaviour
{

    /// <summary>
    /// The attribute applies to mTitalImg, so that image is assigned in the Inspector; the other
    /// fields are found in Awake.
    /// </summary>
    [SerializeField()]

    /// <summary>
    /// 魔物菜单类型
    /// </summary>
    Image mTitalImg;

    /// <summary>
    /// 选择魔物建
    /// </summary>
    GameObject mOpenGame;
    /// <summary>
    /// 魔物菜单
    /// </summary>
    GameObject mIconMenu;
    /// <summary>
    /// 选择魔物部件
    /// </summary>
    CreatClothPart mClothPart;
    /// <summary>
    /// 部件数据缓存
    /// </summary>
    Dictionary<int, List<IconModle>> mDicClothIcon;

    /// <summary>
    /// Holds the active state of the twelve part slots as captured by CloseSelMenu. It is all false
    /// until the first close, so an OpenSelMenu before that, outside effect and recover modes,
    /// hides every slot.
    /// </summary>
    private bool[] arrBool = new bool[12];
    void Awake()
    {
        mOpenGame = transform.GetChild(0).gameObject;
        mIconMenu = transform.GetChild(1).gameObject;

        mClothPart = GetComponentInChildren<CreatClothPart>();


        Singleton<EventDispatch>.Instance.AddEvent<int>("ChangeClothType", ChangeClothType);

    }

    private void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<int>("ChangeClothType", ChangeClothType);
    }
    /// <summary>
    /// 魔物部件类型改变
    /// </summary>
    /// <param name="nType"></param>
    private void ChangeClothType(int nType)
    {
        List<IconModle> list = null;
        if (mDicClothIcon != null)
        {
            mDicClothIcon.TryGetValue(nType, out list);
        }
        // A type missing from the dictionary, or a dictionary not yet set, passes null on to
        // CreatClothPart.
        mClothPart.CreatClothIcon(list);
    }


    /// <summary>
    /// 魔物菜单名
    /// </summary>
    /// <param name="name"></param>
    public void ClothMenuName(string name, Dictionary<int, List<IconModle>> mDicCloth, int index = 0)
    {
        mDicClothIcon = mDicCloth;
        mTitalImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/" + name);
        mTitalImg.SetNativeSize();
        if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatRecover)
            mTitalImg.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-74, 470);

        // Only index 1 fills the icons right away, and only when type 1 has a list; otherwise the
        // icons wait for the next type change.
        if (index == 1)
        {
            List<IconModle> list = null;
            if (mDicClothIcon != null)
            {
                mDicClothIcon.TryGetValue(1, out list);
            }
            if (list != null)
                mClothPart.CreatClothIcon(list);
        }
    }

    public void ClothClear()
    {
        mClothPart.ResetClear();
    }
    /// <summary>
    /// 打开菜单
    /// </summary>
    public void OpenSelMenu()
    {
        mOpenGame.SetActive(false);
        mIconMenu.SetActive(true);
        var creatType = Singleton<CreatLogic>.Instance.CreatType;
        if (creatType == eCreatType.CreatEft || creatType == eCreatType.CreatRecover)
        {
            mClothPart.ResetShow();
        }
        else
        {
            var trans = mClothPart.transform.GetChild(0);
            for (int i = 0; i < 12; i++)
            {
                trans.GetChild(i).gameObject.SetActive(arrBool[i]);
            }
        }
    }

    /// <summary>
    /// 退出菜单
    /// </summary>
    public void CloseSelMenu()
    {
        mOpenGame.SetActive(true);
        var trans = mClothPart.transform.GetChild(0); //一级 部件model
        for (int i = 0; i < 12; i++)
        {
            arrBool[i] = trans.GetChild(i).gameObject.activeSelf;
        }
        mIconMenu.SetActive(false);
    }
}
