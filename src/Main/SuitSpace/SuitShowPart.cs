/*
 * Shows the clothing pieces of the selected suit as a grid of icons and reports icon taps to its
 * owner through DelSuitPartModle. SetSuitIcon hides every icon and starts LoadResources. That
 * coroutine walks SuitLogic's suit clothes with frame waits, creates an icon only when the pool
 * runs out, fills it, then resizes the grid and leaves only the filled icons visible. Icon objects
 * in listSuitIcon are kept between loads, and indexCount marks how many the current load has
 * filled.
 */
using Game.ModleMate;
using Main.SuitSpace;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Main.SuitSpace
{
    public class SuitShowPart : MonoBehaviour
    {

        private const string suitClothPath = "Prefab/MainMenu/SuitIconItem";
        private bool isAction = false;
        /// <summary>
        /// True from OnEnable until the window is closed or disabled. SuitList reads it to choose
        /// between reloading in place and reactivating.
        /// </summary>
        public bool IsAction { get { return isAction; } }
        private Button bClose;
        private GridLayoutGroup gGroupPartModle;
        private List<GameObject> listSuitIcon;
        private SuitClothIcon currClothIcon;

        /// <summary>
        /// Suit index the icons were last built for. Its starting value of -1 makes the first
        /// enable always load.
        /// </summary>
        private int nSelectIndex = -1;

        /// <summary>
        /// Receives (true, clothId) to show details and (false, clothId) to hide them. SetSuitIcon
        /// also sends (false, 0).
        /// </summary>
        public Game.Tool.UnityDelegate.UnityAction DelSuitPartModle;
        /// <summary>
        /// Set to 1 by a tap that deselects the current icon, so the next tap selects again even if
        /// it is on the same icon.
        /// </summary>
        private int nCount = 0;
        /// <summary>
        /// Next pool slot to fill during a load; once loading ends it equals the number of filled
        /// icons.
        /// </summary>
        private int indexCount;
        private bool isLoading = false;
        void Awake()
        {
            bClose = gameObject.GetComponentInChildren<Button>();
            gGroupPartModle = gameObject.GetComponentInChildren<GridLayoutGroup>();
            listSuitIcon = new List<GameObject>();
            Game.Tool.OnClickCall.AddOnClick(bClose, OnClickExitClose);
        }

        void OnEnable()
        {
            isAction = true;
            int nClickNum = SuitLogic.Instance.SelectNum;
            // Icons are rebuilt only when the selected suit changes. Reopening the same suit keeps
            // the current icons once they have finished loading.
            if (nSelectIndex == nClickNum && !isLoading)
                return;
            nSelectIndex = nClickNum;
            SetSuitIcon();
        }
        /// <summary>
        /// Clears the highlight and tap state but keeps nSelectIndex, so reopening on the same suit
        /// skips the reload once loading has finished.
        /// </summary>
        void OnDisable()
        {
            isAction = false;
            gameObject.SetActive(false);
            if (currClothIcon != null)
            {
                currClothIcon.SetTouch(false);
            }
            currClothIcon = null;
            nCount = 0;
        }
        void OnDestroy()
        {
            DelSuitPartModle = null;
            Game.Tool.OnClickCall.RemoveOnClick(bClose, OnClickExitClose);
        }
        private void OnClickExitClose()
        {
            isAction = false;
            gameObject.SetActive(isAction);
        }
        /// <summary>
        /// Trace: a tap on A selects it and sends (true, A). A tap on B moves the highlight and
        /// sends (true, B). Another tap on B unhighlights it, sends (false, B) and sets nCount to
        /// 1. A further tap on B selects it again.
        /// </summary>
        private void OnClickSuitClothInfomation(SuitClothIcon suitCloth)
        {
            if (currClothIcon == null)
            {
                currClothIcon = suitCloth;
                currClothIcon.SetTouch(true);
                if (DelSuitPartModle != null)
                {
                    DelSuitPartModle.Invoke(true, currClothIcon.ClothId);
                }
                return;
            }
            if (nCount == 1 || currClothIcon.ClothId != suitCloth.ClothId)
            {
                nCount = 0;
                Debug.Log("OnClickSuitClothInfomation");
                currClothIcon.SetTouch(false);
                currClothIcon = suitCloth;
                currClothIcon.SetTouch(true);
                if (DelSuitPartModle != null)
                {
                    DelSuitPartModle.Invoke(true, suitCloth.ClothId);
                }
                return;
            }
            nCount = 1;
            suitCloth.SetTouch(false);
            currClothIcon = suitCloth;
            if (DelSuitPartModle != null)
            {
                DelSuitPartModle.Invoke(false, suitCloth.ClothId);
            }
        }


        /// <summary>
        /// Fills the slot at indexCount and moves to the next one. LoadResources creates that slot
        /// first when the pool is short.
        /// </summary>
        private void SetClothesItem(int clothid, Material sprIcon, int starNum, int num, string name)
        {
            GameObject gData = listSuitIcon[indexCount];
            gData.SetActive(true);
            SuitClothIcon sClothIcon = gData.GetComponent<SuitClothIcon>();
            sClothIcon.SetClothesIcon(clothid, sprIcon, starNum, num, name);
            indexCount++;
            return;
        }
        private void CreatClothItem()
        {
            GameObject gData = Game.Tool.HttpInitCreat.InitHttpInitCreat(suitClothPath, gGroupPartModle.transform, UnityEngine.Vector3.one, 0);
            SuitClothIcon suitCloth = gData.AddComponent<SuitClothIcon>();
            Debug.Log(suitCloth.TouchSuit);
            // Each listener captures its own SuitClothIcon, so the tap handler knows which icon
            // was hit.
            suitCloth.TouchSuit.onClick.AddListener(() => { OnClickSuitClothInfomation(suitCloth); });
            listSuitIcon.Add(gData);
        }
        /// <summary>
        /// The hide message is sent even when the window is closed. Hiding the icons and reloading
        /// only happen while isAction is true.
        /// </summary>
        public void SetSuitIcon()
        {
            currClothIcon = null;
            if (DelSuitPartModle != null)
            {
                DelSuitPartModle(false, 0);
            }
            if (!isAction)
                return;
            int length = listSuitIcon.Count;
            for (int i = 0; i < length; i++)
            {
                listSuitIcon[i].SetActive(false);
            }
            indexCount = 0;
            isLoading = true;
            StartCoroutine(LoadResources());
        }
        
        /// <summary>
        /// 设置物件加载
        /// </summary>
        /// <returns></returns>
        IEnumerator LoadResources()
        {
            ClothModle[] clothes = SuitLogic.Instance.GetSuitClothes();
            int count = listSuitIcon.Count;
            ClothModle data = null;
            if (clothes != null)
            {
                int length = clothes.Length;                
                for (int i = 0; i < length; i++)
                {
                    data = clothes[i];
                    if (data != null)
                    {
                        yield return Game.Sockets.HttpLoop.waitFDS;
                        // count is the pool size before this load, so every piece past it gets a
                        // new icon, which SetClothesItem then fills at index indexCount.
                        if (indexCount >= count)
                        {
                            CreatClothItem();
                        }
                        Material sprIcon = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(data.AbundleName, data.CCDIcon,data.CCDType);
                        yield return Game.Sockets.HttpLoop.waitFDS;
                        SetClothesItem(data.CCDid, sprIcon, data.CCDrarity, data.Num, data.CCDname);
                    }
                }
                // Rows are indexCount / 3 rounded up. For example, 4 icons give 1.33, bumped to
                // 2.33 and cut to 2, so the height is 17 + 2*300 = 617; 3 icons give exactly 1.0
                // and stay at 1 row.
                float hight = indexCount / (float)3;
                if (hight > (int)hight)
                {
                    hight++;
                }
                int _hight = (int)hight;
                gGroupPartModle.GetComponent<RectTransform>().sizeDelta = new Vector2(1015, 17+_hight * 300);
                // Only the old pool is walked here; icons created during this load were already
                // activated by SetClothesItem.
                for (int i = 0; i < count; i++)
                {
                    listSuitIcon[i].SetActive(i < indexCount);
                }
            }
            // Also cleared when clothes is null, in which case the icons stay hidden and the grid
            // keeps its old size.
            isLoading = false;
          
        }
       

    }
}
