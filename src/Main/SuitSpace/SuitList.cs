/*
 * Drives the suit list screen. Awake binds the filter, sort and search buttons, subscribes to the
 * suit-selected event from SuitLogic, and lets the child NpcManage fill list cells through
 * UpdataSuit. Each enable sends the "get_suit_data" request, and a successful reply is handed to
 * SuitLogic.SuitAwardReset. Filtering, sorting and searching first change SuitLogic's list and
 * then call SetSuitView, which only passes the new count to NpcManage. Selecting a suit opens the
 * info window, then the suit's clothing window and a clothing detail panel; each of these is
 * created on first use and reused after that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Sockets;
using Main.SuitSpace;
using UnityEngine.UI;

namespace Main.SuitSpace
{
    public class SuitList:MonoBehaviour
    {
        /// <summary>
        /// Prefab folder prefix that is joined with window and item names such as "SuitTypeWindow"
        /// before instantiation.
        /// </summary>
        private  string mPath = "Prefab/MainMenu/";
        private Button bTypeLine;
        private Button bTypeSort;
        private Button bEasou;
        private Button bEasouClear;
        
        private InputField iEasouInput;

        private GridLayoutGroup gSuitGrid;
        private Transform tPartModleent;
        /// <summary>
        /// Public static copy of this object's parent, set in Awake. Its parent is where the info
        /// window is created, and it is moved back to the origin whenever the blur is switched on
        /// or off.
        /// </summary>
        public static Transform mTranPartModleent;

        private GameObject gTypeLine;
        private GameObject gTypeSort;
        private GameObject gInfoSuit;
        private GameObject gShowEffect;
        private GameObject gShowSuit;
        private GameObject  gClothInfo;

        /// <summary>
        /// Sized to SuitLogic.SuitCount right after the list is reset in Awake, so it matches the
        /// full unfiltered list; only the SuitView coroutine fills it.
        /// </summary>
        private SuitItem[] arraySuitItem;
        private SuitLogic sObjectLogic;
        private NpcManage mSuitArr;
        /// <summary>
        /// Stays false until the first SetSuitView. This keeps the first OnEnable from resetting
        /// and redrawing a list that has never been shown.
        /// </summary>
        private bool isFirstOpen = false;

        void Awake()
        {
            SetSuitButton();
            sObjectLogic = SuitLogic.Instance;
            // Resetting before SuitCount is read makes the item cache below match the full list
            // rather than a filtered one left over from earlier use.
            sObjectLogic.ResetSuitList();
            arraySuitItem = new SuitItem[sObjectLogic.SuitCount];
            mTranPartModleent = this.transform.parent;
            // Unsubscribed in OnDestroy. SuitLogic passes an index, but InfomationSuit does not
            // use it and reads the selection through the windows it opens.
            sObjectLogic.EventSuitSelect += InfomationSuit;
            mSuitArr = gameObject.GetComponentInChildren<NpcManage>();
            // NpcManage calls back with a data index and the cell transform that should show it.
            mSuitArr.updateChildrenCallback += UpdataSuit;
        }

        void OnEnable()
        {
            // Puts a new NetClothPlayer on child 6 on every enable, so the model is dressed again,
            // and drops the one of the last opening. That child index depends on the prefab's
            // hierarchy order.
            GameObject gClothNpc = this.transform.GetChild(6).gameObject;
            NetClothPlayer oldClothNpc = gClothNpc.GetComponent<NetClothPlayer>();
            if (oldClothNpc != null)
            {
                Destroy(oldClothNpc);
            }
            NetClothPlayer mClothNpc = gClothNpc.AddComponent<NetClothPlayer>();
            mClothNpc.Mode = 1;
            // The request body is the JSON of a SerializeMode filled by Set(); the reply, with its
            // error code, comes back through RewSmgSuit.
            SerializeMode mSmgDeport = new SerializeMode();
            mSmgDeport.Set();
            string msgDeport = JsonUtility.ToJson(mSmgDeport);
            Debug.Log(msgDeport);
            new HttpPublishClient(msgDeport, "get_suit_data", RewSmgSuit, 1);

            // Only after the list has been shown once: the search text is cleared and the full
            // list is redrawn.
            if (isFirstOpen)
            {
                sObjectLogic.ResetSuitList();
                iEasouInput.text = string.Empty;
                SetSuitView();
            }
        }
        void OnDestroy()
        {
            sObjectLogic.EventSuitSelect -= InfomationSuit;
            Game.Tool.OnClickCall.RemoveOnClick(bTypeLine, TypeLineDeal);
            Game.Tool.OnClickCall.RemoveOnClick(bEasouClear, EasouClearDeal);
            Game.Tool.OnClickCall.RemoveOnClick(bEasouClear, EasouClearDeal);
            Game.Tool.OnClickCall.RemoveOnClick(bEasou, EasouDeal);
        }

        /// <summary>
        /// A non-zero error shows a prompt under the parent transform and leaves SuitLogic
        /// untouched. Zero passes the raw reply text to SuitAwardReset.
        /// </summary>
        private void RewSmgSuit(string content, int error)
        {
            Debug.Log("error : " + error);
            if (error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(error, transform.parent, null);
                return;
            }
            sObjectLogic.SuitAwardReset(content);
        }

        /// <summary>
        /// Set Button with SuitSelect:TypeLine 类型,TypeSort 排序
        /// </summary>
        private void SetSuitButton()
        {
            // Buttons are picked by their position in GetComponentsInChildren order, so reordering
            // the prefab's children changes which button acts as type, sort, search or clear.
            Button[] bArray = gameObject.GetComponentsInChildren<Button>();
            if (bArray == null)
            {
                return;
            }
            bTypeLine = bArray[0];
            bTypeSort = bArray[1];
            bEasou = bArray[2];
            bEasouClear = bArray[3];
            iEasouInput = gameObject.GetComponentInChildren<InputField>();
            gSuitGrid = gameObject.GetComponentInChildren<GridLayoutGroup>();
            Debug.Log(gSuitGrid.name);
            Game.Tool.OnClickCall.AddOnClick(bTypeSort, TypeSortDeal);
            Game.Tool.OnClickCall.AddOnClick(bTypeLine, TypeLineDeal);
            Game.Tool.OnClickCall.AddOnClick(bEasouClear, EasouClearDeal);
            Game.Tool.OnClickCall.AddOnClick(bEasou, EasouDeal);
        }
        /// <summary>
        /// Hides the clothing detail panel if it has been created.
        /// </summary>
        private void SetInfoAction()
        {
            if (gClothInfo != null)
            {
                gClothInfo.SetActive(false);
            }
        }
        /// <summary>
        /// Callback from SuitShowPart with a visibility flag and a clothing id. When the flag is
        /// false and the panel exists, it is hidden and nothing else runs. Otherwise the clothing
        /// model is looked up, and the panel shows its name, brief, rarity, first two nature sorts
        /// and way of getting it, plus one colour swatch per CCDcolor entry.
        /// </summary>
        private void ShowClothInfo(bool isAction, int value)
        {
            if (!isAction && gClothInfo != null)
            {
                gClothInfo.SetActive(isAction);
                return;
            }
            Game.ModleMate.ClothModle mode = sObjectLogic.GetClothPartModle(value);
            // An id that SuitLogic cannot resolve leaves the panel as it is.
            if(mode == null)
            {
                return;
            }
            // The panel is created once, under the suit clothing window. This callback is wired
            // only after ShowSuit has built gShowSuit, so that parent exists here.
            if (gClothInfo == null)
            {
                gClothInfo = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Party/PartyClothInfomation", gShowSuit.transform,new Vector3(-10f,180f,0), 0);
            }
            PanleInfoView panel = gClothInfo.GetComponent<PanleInfoView>();
            int sort1 = (int)mode.GetNatureSort(0).EnumNature;
            int sort2 = (int)mode.GetNatureSort(1).EnumNature;
            panel.SetPanleInfo(mode.CCDname, mode.CCDbrief, mode.CCDrarity, sort1, sort2, -1,mode.Get_way);
            List<string> listColor = mode.CCDcolor;
            for (int i = 0; i < listColor.Count; i++)
            {
                panel.SetColorBottom(listColor[i], i);
            }
            
            gClothInfo.SetActive(true);
        }
        /// <summary>
        /// The first call builds the clothing window, adds SuitShowPart if the prefab lacks it,
        /// wires ShowClothInfo as its callback, and returns without a refresh. Later calls go
        /// through SuitShowUpdate.
        /// </summary>
        private void ShowSuit()
        {
            if (gShowSuit == null)
            {
               gShowSuit =  Game.Tool.HttpInitCreat.InitHttpInitCreat(mPath + "SuitClothesWindows", gInfoSuit.transform,new Vector3(0,0,-1),0);
                SuitShowPart mSuitShow = gShowSuit.GetComponent<SuitShowPart>();
                if (mSuitShow == null)
                {
                    mSuitShow = gShowSuit.AddComponent<SuitShowPart>();
                }
                mSuitShow.DelSuitPartModle = ShowClothInfo;
                return;
            }
            SuitShowUpdate();
        }

        /// <summary>
        /// If the window is open (IsAction) or a refresh is forced, its icons are reloaded in
        /// place. Otherwise the closed window is just reactivated, and its OnEnable compares the
        /// selected suit with the last one loaded.
        /// </summary>
        private void SuitShowUpdate(bool isAction = false)
        {
            if (gShowSuit == null)
            {
                return;
            }
            SuitShowPart mSuitShow = gShowSuit.GetComponent<SuitShowPart>();
            if (mSuitShow.IsAction || isAction)
            {
                mSuitShow.SetSuitIcon();
                return;
            }
            gShowSuit.SetActive(true);
        }

        private void InfomationSuit(int index)
        {
            if (gInfoSuit == null)
            {
                // Created under the grandparent of this list, so it sits beside the list rather
                // than inside it.
                gInfoSuit = Game.Tool.HttpInitCreat.InitHttpInitCreat(mPath + "SuitInfoWindow", mTranPartModleent.parent,Vector3.zero, 0);
            }
            SuitInfomation Infomation = gInfoSuit.GetComponent<SuitInfomation>();
            // Callbacks are wired only when the component is first added, so repeated selections
            // never subscribe twice.
            if(Infomation == null)
            {
                Infomation = gInfoSuit.AddComponent<SuitInfomation>();
                Infomation.SuitInfoDel += SuitInfomationeUpdate;
                Infomation.DelSuitShow += ShowSuit;
                Infomation.GetCompeletedTask();
            }
            BackMainManage.Instance.SetBlurTrue(mTranPartModleent, PartyMainDown.Instance.transform);
            mTranPartModleent.localPosition = Vector3.zero;
            BackMainManage.Instance.SetBlurTrue(PartyMainDown.Instance.transform);
            // A hidden window is only activated and the method returns. A visible one is refreshed
            // in place, and the clothing window is forced to reload for the new suit.
            if (!gInfoSuit.activeSelf)
            {
                gInfoSuit.SetActive(true);
                return;
            }
            Infomation.SetInfomationUpdata();
            SuitShowUpdate(true);
        }
        /// <summary>
        /// Invoked by the info window through SuitInfoDel; it undoes the blur set in
        /// InfomationSuit.
        /// </summary>
        private void SuitInfomationeUpdate()
        {
            BackMainManage.Instance.SetNorBlur(mTranPartModleent);
            mTranPartModleent.localPosition = Vector3.zero;
            BackMainManage.Instance.SetNorBlur();
        }

        private void TypeLineDeal()
        {
            if (gTypeLine == null)
            {
                gTypeLine = Game.Tool.HttpInitCreat.InitHttpInitCreat(mPath + "SuitTypeWindow", this.transform, Vector3.zero, 0);
            }
            SuitTypeSelect typeScene = gTypeLine.GetComponent<SuitTypeSelect>();
            // The callback and the type list are given only when the component is first added;
            // reopening reuses the window as it was.
            if (typeScene == null)
            {
                typeScene = gTypeLine.AddComponent<SuitTypeSelect>();
                typeScene.SuitTypeDel = TypeLineUpdate;
                typeScene.SetSuitTypeItem(sObjectLogic.ArraySuitType);
            }
            gTypeLine.SetActive(true);
        }
        /// <summary>
        /// The selected type ids are passed to SuitLogic.LineSuit, then the view is redrawn with
        /// the filtered count.
        /// </summary>
        private void TypeLineUpdate(List<int> line)
        {
            sObjectLogic.LineSuit(line);
            SetSuitView();
        }
        private void TypeSortDeal()
        {
            if (gTypeSort == null)
            {
                gTypeSort = Game.Tool.HttpInitCreat.InitHttpInitCreat(mPath + "SuitSortWindow", this.transform, Vector3.zero, 0);
            }
            SuitSortSelect Sort = gTypeSort.GetComponent<SuitSortSelect>();
            if (Sort == null)
            {
                Sort = gTypeSort.AddComponent<SuitSortSelect>();
                Sort.Sort = SortUpdate;
            }
            gTypeSort.SetActive(true);
        }
        /// <summary>
        /// The arguments come straight from SuitSortSelect: finish order, time order and the
        /// toggle's state.
        /// </summary>
        private void SortUpdate(int value1, int value2, bool isShow)
        {
            sObjectLogic.SortSuit(value1, value2, isShow);
            SetSuitView();
        }
        /// <summary>
        /// Clearing the search also drops any type filter or sort, because ResetSuitList rebuilds
        /// the full list.
        /// </summary>
        private void EasouClearDeal()
        {
            iEasouInput.text = string.Empty;
            sObjectLogic.ResetSuitList();
            SetSuitView();
        }
        /// <summary>
        /// The view is redrawn only when EasouSuitToNameEN returns true; otherwise the list keeps
        /// its last content.
        /// </summary>
        private void EasouDeal()
        {
            string content = iEasouInput.text;
            if (sObjectLogic.EasouSuitToNameEN(content))
            {
                SetSuitView();
            }
        }

        /// <summary>
        /// NpcManage may hand back a recycled cell, so each cell is reactivated and refilled for
        /// the given index. Every cell must carry a SuitItem.
        /// </summary>
        void UpdataSuit(int index, Transform gUpdataCell)
        {
            gUpdataCell.gameObject.SetActive(true);
            SuitItem item = gUpdataCell.GetComponent<SuitItem>();
            item.SetSuitView(index);
        }
        
        /// <summary>
        /// Marks the list as opened and gives SuitLogic's current count to NpcManage, which then
        /// fills the visible cells through UpdataSuit.
        /// </summary>
        public void SetSuitView()
        {
            if (!isFirstOpen)
            {
                isFirstOpen = true;
            }
            int length = sObjectLogic.SuitCount;
            Debug.Log(length);
            mSuitArr.SetAmount(length);
        }
        /// <summary>
        /// Builds or reuses one SuitItem per suit under the grid, waiting HttpLoop.waitFDS before
        /// each one. It then hides the cached items past the current count and resizes the grid for
        /// three items per row.
        /// </summary>
        IEnumerator SuitView()
        {
            int length = sObjectLogic.SuitCount;
            int count = arraySuitItem.Length;
            for (int i = 0; i < length; i++)
            {
                yield return HttpLoop.waitFDS;
                if (arraySuitItem[i] == null)
                {
                    GameObject Obect = Game.Tool.HttpInitCreat.InitHttpInitCreat(mPath + "SuitItem", gSuitGrid.transform, Vector3.zero, 0);
                    arraySuitItem[i] = Obect.AddComponent<SuitItem>();
                }
                arraySuitItem[i].SetSuitView(i);
            }
            if (length < count)
            {
                for (int i = length; i < count; i++)
                {
                    arraySuitItem[i].gameObject.SetActive(false);
                }
            }
            // Rows are length / 3 rounded up. For example, 7 suits give 2.33, which is cut to 2
            // and bumped to 3, so the height is 14 + 394*3 - 42 = 1154.
            float lines = length / (float)3;
            int ling  = (int)lines;
            if(lines > ling)
            {
                ling ++;
            }
            gSuitGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 14+394* ling -42);
            
            StopCoroutine(SuitView());
        }
        /// <summary>
        /// Hides the list. Its next enable fetches the suit data again and, once the list has been
        /// shown, resets it.
        /// </summary>
        public void SetGameAction()
        {
            gameObject.SetActive(false);
        }
    }
}
