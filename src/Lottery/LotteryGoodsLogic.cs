/*
 * Drives a lottery prize-picking panel. SetLotteryGoodsList parses the server's JSON into cloth
 * lists grouped by type code and one material list. Two recycled scroll lists (NpcManage) call
 * back per visible row to fill it, and OnClickSucces sends the chosen id to the server. The static
 * filter array, set from outside and applied through SourouSelectIconManger, moves matching
 * entries to the front, and only tagMum rows are shown while a filter is active. currentId holds
 * the chosen prize (0 means none), and isEnable blocks clicks while a request is pending.
 * SetLotteryType must run before data is set, because SetExitSelect uses selClothName and
 * _ShowClothBody, which it fetches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;
using View.Party;
using SimpleJSON;
using Game.Award;

namespace Lottery
{
    public class LotteryGoodsLogic : MonoBehaviour
    {
        /// <summary>
        /// Eight filter slots that SourouSelectIconManger reads. Slots 0-3 are matched exactly
        /// against a cloth's listTitle entries, slot 4 is a substring of the cloth or material
        /// name, and slots 5-7 are nature names. Being static, the slots are shared by every
        /// instance of this panel and outlive it.
        /// </summary>
        public static string[] mTagNatureNameSelect = new string[8];
        /// <summary>
        /// Orders higher rarity first, and equal rarity by ascending id. For example, x with rarity
        /// 3 against y with rarity 5 returns 1, so x sorts after y; two rarity-4 items with ids 12
        /// and 30 keep 12 first.
        /// </summary>
        public class IClothSortRarity : IComparer<LotteryIcon>
        {
            public int Compare(LotteryIcon x, LotteryIcon y)
            {
                if (x.LottIcon.rarity < y.LottIcon.rarity)
                {
                    return 1;
                }
                else if(x.LottIcon.rarity == y.LottIcon.rarity)
                {                                         
                    return x.LottIcon.id.CompareTo(y.LottIcon.id);
                }
                else
                {
                    return -1;
                }
            }
        }
            
        private Button exitShow;
        private Button succesShow;
        private Button TypeSelShow;
        private Button[] typeGoods;
        private List<Button> windowsAllList;
        private VerticalLayoutGroup typeLottery;
        private ScrollRect clothLottery;
        private ScrollRect materiaLottery;
        private RectTransform materiaSelTrans;
        /// <summary>
        /// Anchored offset for the material selection marker once it is parented under the chosen
        /// row.
        /// </summary>
        private Vector3 selPos = new Vector3(85, 92, 0);

        private RectTransform typeSelTrans;
        /// <summary>
        /// Anchored offset for the marker that sits under the selected type tab button.
        /// </summary>
        private Vector3 selTypePos = new Vector3(0, -55, 0);
        private GameObject selInfoCloth;

        private Text selClothName;
        private ShowClothBody _ShowClothBody;

        private GameObject gameSearouUIPanle;
        private IconRead iconRead;
        /// <summary>
        /// True when at least one of the eight filter slots is non-empty. It is reset on every
        /// OnEnable, but the slot contents are not.
        /// </summary>
        private static bool isTagNatureNameSelect = false;

        private NpcManage listClothesShow;
        private NpcManage listMateriaShow;
        private IconView IconCurrent;
        private LotteryMateItem MateCurrent;
        /// <summary>
        /// Stays -1 until SetLotteryType resolves it from the path. It is then passed to
        /// SetSelectNum on every parsed item.
        /// </summary>
        private int lottIndex = -1;
        private int currentId;
        /// <summary>
        /// Mirrors whether selInfoCloth is shown. It only changes once that panel has been created.
        /// </summary>
        private bool isAction;
        /// <summary>
        /// True from sending the select request until its reply arrives. While set, every tab, icon
        /// and material click returns early.
        /// </summary>
        private bool isEnable;
        private string kindLottery;
        /// <summary>
        /// Keys are the bucket codes 1, 3, 4, 5, 6, 7, 8 and 104. The material tab code 201 never
        /// enters this dictionary.
        /// </summary>
        private Dictionary<int, List<LotteryIcon>> currentClothType;
        private List<LotteryIcon> currentList;
        private List<LotteryMateria> currentMate;
        /// <summary>
        /// Number of filter matches at the front of the current list. Row callbacks stop at this
        /// count while a filter is active.
        /// </summary>
        private int tagMum;
        /// <summary>
        /// Type code of the active tab, with 201 meaning the material tab.
        /// </summary>
        private int indexCurrArr;
        /// <summary>
        /// Set by the rarity button and cleared when new data arrives. While set, filtered groups
        /// are also rarity-sorted.
        /// </summary>
        private bool isRarity;

        /// <summary>
        /// Sorts the given list in place with IClothSortRarity. tempList is the same reference, not
        /// a copy, so the caller's list is reordered and returned.
        /// </summary>
        public List<LotteryIcon> RaritySort(List<LotteryIcon> listSort)
        {
            List<LotteryIcon> tempList = listSort;
            tempList.Sort(new IClothSortRarity());
            return tempList;
        }
        /// <summary>
        /// Rebuilds the active tab's list in place so that filter matches come first, and sets
        /// tagMum to their count. Each item is tested against the slots in order, and the first hit
        /// wins, so slots combine as OR. For example, with [A,B,C] and only B matching, the
        /// backward loop visits C, B, A, giving listTag [B] and listNoTag [C,A]. Without rarity
        /// sorting the result is [B,C,A], and tagMum is 1.
        /// </summary>
        private void TagNatureNameSelectList()
        {
            if(!isTagNatureNameSelect)
            {
                return;
            }
            List<LotteryIcon> tempList;
            if (!currentClothType.TryGetValue(indexCurrArr, out tempList))
            {
                return;
            }
            string tagstr = string.Empty;
            bool isTagNatureNamecloth = false;
            int clothRoleEntitys = tempList.Count;
            List<LotteryIcon> listTag = new List<LotteryIcon>();
            List<LotteryIcon> listNoTag = new List<LotteryIcon>();
            // Walks backward so that removing index i never shifts an index still to be visited.
            for (int i = clothRoleEntitys - 1; i >= 0; i--)
            {
                isTagNatureNamecloth = false;
                // Each helper returns its input unchanged once it is true, so later slots are
                // skipped after a match.
                isTagNatureNamecloth = TagSelect(isTagNatureNamecloth, 0, i);
                isTagNatureNamecloth = TagSelect(isTagNatureNamecloth, 1, i);
                isTagNatureNamecloth = TagSelect(isTagNatureNamecloth, 2, i);
                isTagNatureNamecloth = TagSelect(isTagNatureNamecloth, 3, i);
                isTagNatureNamecloth = NatureSelect(isTagNatureNamecloth, 5, i);
                isTagNatureNamecloth = NatureSelect(isTagNatureNamecloth, 6, i);
                isTagNatureNamecloth = NatureSelect(isTagNatureNamecloth, 7, i);

                // Slot 4 is a plain substring test on the cloth name. It is checked only when no
                // tag or nature slot matched.
                tagstr = mTagNatureNameSelect[4];
                if (!string.IsNullOrEmpty(tagstr) && !isTagNatureNamecloth)
                {
                    isTagNatureNamecloth = tempList[i].LottIcon.clothName.Contains(tagstr);
                }
                if (isTagNatureNamecloth)
                {
                    listTag.Add(tempList[i]);
                }
                else
                {
                    listNoTag.Add(tempList[i]);
                }

                // Removal happens only after the checks, because TagSelect and NatureSelect read
                // the item at index i through currentClothType, which is this same list.
                tempList.Remove(tempList[i]);
            }
            // The two groups are sorted separately, so matches stay ahead of non-matches whatever
            // their rarity.
            if (isRarity)
            {
                listTag = RaritySort(listTag);
                listNoTag = RaritySort(listNoTag);
            }
            clothRoleEntitys = listTag.Count;
            tagMum = clothRoleEntitys;
            for (int i = 0; i < clothRoleEntitys; i++)
            {
                tempList.Add(listTag[i]);
            }
            clothRoleEntitys = listNoTag.Count;
            for (int i = 0; i < clothRoleEntitys; i++)
            {
                tempList.Add(listNoTag[i]);
            }
        }

        /// <summary>
        /// Returns true when slot tagValue holds a string equal to one of the listTitle entries of
        /// item i in the active list. An empty slot or an earlier true result passes straight
        /// through.
        /// </summary>
        private bool TagSelect(bool isTagNatureNamecloth, int tagValue, int i)
        {
            string tagstr = mTagNatureNameSelect[tagValue];
            if (!string.IsNullOrEmpty(tagstr) && !isTagNatureNamecloth)
            {
                List<string> tastr = currentClothType[indexCurrArr][i].LottIcon.listTitle;
                for(int j = 0; j < tastr.Count; j++)
                {
                    if (tastr[j] == tagstr)
                    {
                        isTagNatureNamecloth = true;
                        break;
                    }
                }
                
            }
            return isTagNatureNamecloth;
        }

        /// <summary>
        /// Converts the slot text to a nature enum with FontTool and asks the cloth whether it has
        /// that nature. An empty slot or an earlier true result passes through unchanged.
        /// </summary>
        private bool NatureSelect(bool isTagNatureNamecloth, int tagValue, int i)
        {
            string tagstr = mTagNatureNameSelect[tagValue];
            if (!string.IsNullOrEmpty(tagstr) && !isTagNatureNamecloth)
            {
                isTagNatureNamecloth = currentClothType[indexCurrArr][i].LottIcon.Cloth.ForenTwoIsHaveNature(Game.Tool.FontTool.NatureStringToEnum(tagstr));
            }
            return isTagNatureNamecloth;
        }

        /// <summary>
        /// Moves materials whose name contains slot 4 to the front of currentMate and sets tagMum
        /// to how many moved. The backward scan collects matches in reverse, and each Insert(0)
        /// reverses them again, so their original order is kept. For example, [M0,M1,M2] with M0
        /// and M2 matching gives tempList [M2,M0], then [M2,M1], then [M0,M2,M1].
        /// </summary>
        private void MaterailSort()
        {
            if (!isTagNatureNameSelect || mTagNatureNameSelect[4] == null)
            {
                return;
            }
            string tagstr = mTagNatureNameSelect[4];
            List<LotteryMateria> tempList = new List<LotteryMateria>();
            if (!string.IsNullOrEmpty(tagstr))
            {
                int lotteryMaterias = currentMate.Count;
                for (int i = lotteryMaterias - 1; i >= 0; i--)
                {
                    bool isTagNatureNamecloth = currentMate[i].LotMateria.MateriaName.Contains(tagstr);
                    if (isTagNatureNamecloth)
                    {
                        LotteryMateria item = currentMate[i];
                        currentMate.Remove(item);
                        tempList.Add(item);
                    }
                }
            }
            tagMum = tempList.Count;
            for (int i = 0; i < tagMum; i++)
            {
                currentMate.Insert(0, tempList[i]);
            }
        }

        /// <summary>
        /// Every lookup here is positional. ScrollRects 1 and 2 are the cloth and material lists,
        /// UGUIButton 0 and 1 are exit and confirm, and children 9, 10 and 11 are the tag toggle,
        /// rarity sort and filter buttons. Reordering the prefab hierarchy changes what each field
        /// binds to.
        /// </summary>
        private void Awake()
        {

            iconRead = IconRead.Intante;
            currentClothType = new Dictionary<int, List<LotteryIcon>>();
            currentMate = new List<LotteryMateria>();
            windowsAllList = new List<Button>();
            typeLottery = gameObject.GetComponentInChildren<VerticalLayoutGroup>();
            ScrollRect[] ScrollRects = gameObject.GetComponentsInChildren<ScrollRect>();
            clothLottery = ScrollRects[1];
            materiaLottery = ScrollRects[2];
            UGUIButton[] uGUIButtons = gameObject.GetComponentsInChildren<UGUIButton>();
            exitShow = uGUIButtons[0].GetComponent<Button>();
            succesShow = uGUIButtons[1].GetComponent<Button>();
            typeGoods = typeLottery.GetComponentsInChildren<Button>();
            Button tag = transform.GetChild(9).GetComponent<Button>();
            Button rarity = transform.GetChild(10).GetComponent<Button>();
            Button grit = transform.GetChild(11).GetComponent<Button>();
            // The tag button only shows or hides the rarity button.
            tag.onClick.AddListener(() =>
            {
                rarity.gameObject.SetActive(!rarity.gameObject.activeSelf);
            });
            rarity.onClick.AddListener(SortRarity);
            grit.onClick.AddListener(SorTag);

            SetOnClickEvent();
            // Registered here and removed in OnDestroy, so layer changes reach this panel only
            // while it exists.
            Singleton<EventDispatch>.Instance.AddEvent<Canvas[]>("AmpleBody", AmpleBodyShow);
        }
        private void OnEnable()
        {
            // Each time the panel is shown, filtering starts off until SourouSelectIconManger runs
            // again. The PlayerInfoEft event is sent false here and true again from OnClickExit.
            isTagNatureNameSelect = false;
            Singleton<EventDispatch>.Instance.TriggerEvent("PlayerInfoEft", false);
        }
        private void OnDestroy()
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<Canvas[]>("AmpleBody", AmpleBodyShow);
            // windowsAllList gathers every button this class attached listeners to, including rows
            // created by the scroll callbacks, so all of them are cleared.
            int lot = windowsAllList.Count;
            for(int i = 0; i < lot; i++)
            {
                windowsAllList[i].onClick.RemoveAllListeners();
            }
        }
        /// <summary>
        /// Sorts every cloth bucket in place and redraws the current cloth tab. The material tab
        /// (201) is not redrawn, and materials are never rarity-sorted.
        /// </summary>
        private void SortRarity()
        {
            isRarity = true;
            foreach (KeyValuePair<int, List<LotteryIcon>> kv in currentClothType)
            {
                RaritySort(kv.Value);
            }
            if (indexCurrArr != 201)
            {
                ChangeClothesType(indexCurrArr);
            }
        }
        /// <summary>
        /// Creates the filter panel under this transform on first use and only reactivates it
        /// afterwards. Its sorting order 607 places it above this panel's 606.
        /// </summary>
        private void SorTag()
        {
            if (gameSearouUIPanle == null)
            {
                gameSearouUIPanle = HttpInitCreat.InitHttpInitCreat("Prefab/Party/SearouUIPanle", transform, new Vector3(0, 0, 0));
                gameSearouUIPanle.GetComponent<SearouUIPanle>().UIMenu = 1;
                Canvas pgs = gameSearouUIPanle.GetComponent<Canvas>();
                pgs.sortingOrder = 607;
            }
            else
            {
                gameSearouUIPanle.SetActive(true);
            }
        }
        /// <summary>
        /// Called after the filter slots change. It recomputes the flag from all eight slots and
        /// redraws whichever tab is active, which applies the filter.
        /// </summary>
        public void SourouSelectIconManger()
        {
            isTagNatureNameSelect = false;
            for (int i = 0; i < 8; i++)
            {
                if (!string.IsNullOrEmpty(mTagNatureNameSelect[i]))
                {
                    isTagNatureNameSelect = true;
                }
            }
            if (indexCurrArr != 201)
            {
                ChangeClothesType(indexCurrArr);
            }
            else
            {
                ChangeMateriaType(indexCurrArr);
            }
        }
        /// <summary>
        /// 设置当前抽奖类型
        /// </summary>
        /// <param name="typeLottery">抽奖奖类型</param>
        public void SetLotteryType(string typeLottery, string path)
        {
            // lottIndex comes from the gift data for this path and is applied to each item parsed
            // afterwards.
            kindLottery = typeLottery;
            lottIndex = UserPlayer.Instance.LotteryGift.Getindex(path);
            // Child 7 is the cloth preview area, holding the name text and the ShowClothBody
            // component used by SetExitSelect and NormalIcon.
            selClothName = transform.GetChild(7).GetComponentInChildren<Text>();
            _ShowClothBody = transform.GetChild(7).GetComponent<ShowClothBody>();
            _ShowClothBody.CloseEffect(false);
            // Every kind except music_diamond gets fixed canvas orders 600 to 606. music_diamond
            // keeps its orders and only moves the effect position.
            if(kindLottery != "music_diamond")
            {
                transform.GetComponent<Canvas>().sortingOrder = 600 + 6;
                transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 600;
                transform.GetChild(7).GetChild(0).GetComponent<Canvas>().sortingOrder = 600 + 1;
            }
            else
            {
                _ShowClothBody.eftPos = new Vector3(-0.543f, 0.243f, 90);
            }
            UpdataAmplCount();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="content"></param>
        public void SetLotteryGoodsList(string content)
        {
            // Lists are cleared before validation, so an empty, "-1" or non-type-1 reply leaves
            // both tabs empty.
            currentMate.Clear();
            currentClothType.Clear();
            isRarity = false;
            if (string.IsNullOrEmpty(content)|| content == "-1")
            {
                return;
            }
            JSONNode N = JSONNode.Parse(content);
            int serverType = N["type"].AsInt;
            if (serverType != 1)
            {
                return;
            }
            JSONClass clothList = (JSONClass)N["data"]["cloth"];
            JSONNode tempN = clothList;
            // Keys are cloth ids. Keys that are not numeric are skipped by TryParse, and id 0 is
            // skipped explicitly.
            string[] keyArr = clothList.Keys();
            if (keyArr != null)
            {
                int keyLengh = keyArr.Length;
                Debug.Log(keyLengh);
                for (int i = 0; i < keyLengh; i++)
                {
                    string stris = keyArr[i];
                    int clothId = 0;
                    if (int.TryParse(stris, out clothId))
                    {
                        if (clothId == 0)
                        {
                            continue;
                        }
                        LotteryIcon modle = new LotteryIcon(clothId);
                        List<LotteryIcon> lcmt = null;
                        modle.LottIcon = null;
                        modle.SetSelectNum(lottIndex);
                        int tCloth = modle.TypeIcon;
                        // Buckets the item by its type. Known codes keep their own list, 31 is
                        // merged into 6, and any other code falls into 104. For example, TypeIcon
                        // 31 goes to list 6, and TypeIcon 2 goes to list 104.
                        switch (tCloth)
                        {
                            case 1: break;
                            case 3: break;
                            case 5: break;
                            case 6: break;
                            case 31: tCloth = 6; break;
                            case 7: break;
                            case 8: break;
                            case 4: break;
                            default: tCloth = 104; break;
                        }
                       
                        if (!currentClothType.TryGetValue(tCloth, out lcmt))
                        {
                            lcmt = new List<LotteryIcon>();
                            currentClothType.Add(tCloth, lcmt);
                        }
                        lcmt.Add(modle);
                    }
                }
            }
            // Material section. Each key is a material id, and the held count comes from that
            // entry's "num" field.
            clothList = (JSONClass)N["data"]["material"];
            tempN = clothList;
            keyArr = clothList.Keys();
            if (keyArr != null)
            {
                Game.ModleMate.Materia materia = null;
                int keyLengh = keyArr.Length;
                for (int i = 0; i < keyLengh; i++)
                {
                    string stris = keyArr[i];
                    int noteId = 0;
                    if (int.TryParse(stris, out noteId))
                    {
                        LotteryMateria modle = new LotteryMateria(noteId);
                        modle.LotMateria = materia;
                        modle.LotMateria.HoldNum = tempN[stris]["num"].AsInt;
                        modle.SetSelectNum(lottIndex);
                        currentMate.Add(modle);
                    }
                }
            }
            // Resets the tab selection to the first button, which is cloth type 1. The previously
            // selected button is made clickable again, and the marker moves under the first one.
            if (TypeSelShow != null)
            {
                TypeSelShow.interactable = true;
            }
            TypeSelShow = typeGoods[0];
            typeSelTrans.SetParent(TypeSelShow.transform);
            typeSelTrans.anchoredPosition3D = selTypePos;
            TypeSelShow.interactable = false;
            indexCurrArr = 1;
            ChangeClothesType(1);
        }
        /// <summary>
        /// 按钮点击事件
        /// </summary>
        private void SetOnClickEvent()
        {

            // Maps tab button position to type code. The last code, 201, is the material tab.
            int[] ints = { 1, 3, 4, 5, 6, 7, 8, 104, 201 };

            int lot = typeGoods.Length;
            TypeSelShow = typeGoods[0];
            // GetComponentsInChildren lists the button's own RectTransform first, so index 1 is
            // its first descendant, which is used as the moving tab marker.
            typeSelTrans = TypeSelShow.GetComponentsInChildren<RectTransform>()[1];
            // Binds every button except the last to a cloth code by position. Button 8 is bound
            // separately below to the material tab, so typeGoods is expected to hold nine buttons
            // in the same order as ints.
            for (int i = 0; i < lot - 1; i++)
            {
                // Copied into loop locals so each closure keeps its own code and button rather
                // than the last iteration's.
                int index = ints[i];
                Button btn = typeGoods[i];
                windowsAllList.Add(btn);
                btn.onClick.AddListener(() => {
                    if (isEnable)
                    {
                        return;
                    }
                    indexCurrArr = index;
                    // The previous tab becomes clickable again and the new one is disabled, so the
                    // active tab cannot be re-clicked.
                    TypeSelShow.interactable = true;
                    TypeSelShow = btn;
                    typeSelTrans.SetParent(TypeSelShow.transform);
                    typeSelTrans.anchoredPosition3D = selTypePos;
                    TypeSelShow.interactable = false;

                    ChangeClothesType(index);
                 });
            }
            int lotr = ints[8];
            windowsAllList.Add(typeGoods[8]);
            typeGoods[8].onClick.AddListener(() =>
            {
                if (isEnable)
                {
                    return;
                }
                indexCurrArr = lotr;
                TypeSelShow.interactable = true;
                TypeSelShow = typeGoods[8];
                typeSelTrans.SetParent(TypeSelShow.transform);
                typeSelTrans.anchoredPosition3D = selTypePos;
                TypeSelShow.interactable = false;
                ChangeMateriaType(lotr);
            });
            exitShow.onClick.AddListener(OnClickExit);
            succesShow.onClick.AddListener(OnClickSucces);
            windowsAllList.Add(exitShow);
            windowsAllList.Add(succesShow);
        }
        /// <summary>
        /// 选择衣服类型
        /// </summary>
        /// <param name="type">类型</param>
        private void ChangeClothesType(int type)
        {
            SetExitSelect();
            if (listClothesShow == null)
            {
                listClothesShow = clothLottery.GetComponentInChildren<NpcManage>();
                // Row callback is hooked once, on the first cloth tab shown.
                listClothesShow.updateChildrenCallback += UpdateLotteryClothesShow;
            }
            clothLottery.gameObject.SetActive(true);
            // Child 7 is the cloth preview and child 8 is the material image.
            transform.GetChild(7).gameObject.SetActive(true);
            materiaLottery.gameObject.SetActive(false);
            transform.GetChild(8).gameObject.SetActive(false);
            Debug.Log(type);
            if (currentClothType.ContainsKey(type))
            {
                currentList = currentClothType[type];
            }
            else
            {
                currentList = new List<LotteryIcon>();
                currentClothType.Add(type, currentList);
                Debug.Log(currentList.Count);
            }
            int surlDataMath = currentList.Count;
            TagNatureNameSelectList();
            if(isTagNatureNameSelect)
            {
                surlDataMath = tagMum;
            }
            listClothesShow.SetAmount(surlDataMath);
        }

        /// <summary>
        /// 选择素材类型
        /// </summary>
        /// <param name="type">类型</param>
        private void ChangeMateriaType(int type)
        {
            SetExitSelect();
            currentId = 0;
            if (materiaSelTrans != null)
            {
                materiaSelTrans.gameObject.SetActive(false);
            }
            clothLottery.gameObject.SetActive(false);
            transform.GetChild(7).gameObject.SetActive(false);
            materiaLottery.gameObject.SetActive(true);
            if (listMateriaShow == null)
            {
                listMateriaShow = materiaLottery.GetComponentInChildren<NpcManage>();
                listMateriaShow.updateChildrenCallback += UpdateLotteryMateriaShow;
            }
            MaterailSort();
            int listmatir = currentMate.Count;
            Debug.Log(listmatir);
            if (isTagNatureNameSelect)
            {
                listmatir = tagMum;
            }
            listMateriaShow.SetAmount(listmatir);
        }

        /// <summary>
        /// Fills one recycled material row. Indexes past the filtered count or past the list are
        /// left as they are. A row gets its LotteryMateItem, a Button and a click listener the
        /// first time it is seen.
        /// </summary>
        private void UpdateLotteryMateriaShow(int index, Transform trans)
        {
            if (isTagNatureNameSelect && index >= tagMum)
            {
                return;
            }
            if (index >= currentMate.Count)
            {
                return;
            }
            LotteryMateItem materiaItem = trans.GetComponent<LotteryMateItem>();
            GameObject gameObj = trans.gameObject;
            gameObj.SetActive(true);
            if (materiaItem == null)
            {
                materiaItem = gameObj.AddComponent<LotteryMateItem>();
                Button btn = gameObj.AddComponent<Button>();
                windowsAllList.Add(btn);
                btn.onClick.AddListener(() =>
                {
                    NormalMateriaItem(materiaItem);
                });
            }

            LotteryMateria mateData = currentMate[index];
            Game.ModleMate.Materia materia = mateData.LotMateria;
            int modId = materia.Id;
            // Rows are reused for different data. A row whose material is currentId shows the
            // marker, and a reused row that was selected for another material is cleared.
            if (modId == currentId)
            {
                Debug.Log(modId);
                materiaSelTrans.gameObject.SetActive(true);
                materiaItem.SetSelect(true);
            }
            else if (materiaSelTrans != null && materiaItem.IsSel)
            {
                materiaSelTrans.gameObject.SetActive(false);
                materiaItem.SetSelect(false);
            }
            materiaItem.SetMateriaItem(index, materia.Icon, materia.MateriaName, materia.HoldNum, mateData.SelectNum);
        }
        /// <summary>
        /// 滚动链表回调回调
        /// </summary>
        /// <param name="trans"></param>
        private void UpdateLotteryClothesShow(int index, Transform trans)
        {
            if (isTagNatureNameSelect && index >= tagMum)
            {
                return;
            }
            if (index >= currentList.Count)
            {
                return;
            }
            LotteryIcon mode = currentList[index];
            trans.gameObject.SetActive(true);
            LotteryIconItem dataIcon = trans.GetComponent<LotteryIconItem>();
            if(dataIcon.id == -1)
            {
                Button btnbtn = dataIcon.iconbtn;
                btnbtn.onClick.AddListener(() => {
                    NormalIcon(dataIcon);
                });
                dataIcon.id = index;
                windowsAllList.Add(btnbtn);
            }
            dataIcon.SetLotteryItem(index, mode);
            // Keeps the info panel in step with the data. It is shown while the selected icon
            // still holds currentId and hidden once it does not.
            if(IconCurrent != null && IconCurrent.id == currentId)
            {
                if(!isAction)
                {
                    ClothInfoAction(true);
                }
            }
            else if(isAction)
            {
                ClothInfoAction(false);
            }
        }

        /// <summary>
        /// 退出选择
        /// </summary>
        private void SetExitSelect()
        {
            ClothInfoAction();
            currentId = 0;
            if (IconCurrent != null)
            {
                IconModle loticon = IconRead.Intante.FindIconId(IconCurrent.id);
                if (loticon != null)
                {
                    loticon.clothWear = false;
                }

                IconCurrent = null;
            }
            Transform trans = transform.GetChild(7);
            trans.GetChild(1).gameObject.SetActive(false);
            trans.GetChild(2).gameObject.SetActive(false);
            trans.GetChild(3).gameObject.SetActive(false);
            selClothName.text = string.Empty;
            _ShowClothBody.CloseEffect(false);
        }
        /// <summary>
        /// 点击衣服图标事件
        /// </summary>
        /// <param name="LottIcon"></param>
        private void NormalIcon(LotteryIconItem LottIcon)
        {
            //按钮失效
            if (isEnable)
            {
                return;
            }
            IconModle mode = null;
            if (currentId != 0 && currentId != LottIcon.id)
            {
                if (IconCurrent != null && IconCurrent.id == currentId)
                {
                    IconCurrent.SetText(false);
                    ClothInfoAction();
                }
                mode = IconRead.Intante.FindIconId(currentId);
                if (mode != null)
                {
                    mode.clothWear = false;
                }
            }
            currentId = LottIcon.id;
            mode = IconRead.Intante.FindIconId(currentId);
            if (mode == null)
            {
                return;
            }
            mode.clothWear = !mode.clothWear;
            // The preview is updated through the CreatCloth event with the cloth, its name and the
            // new wear state.
            Singleton<EventDispatch>.Instance.TriggerEvent<Game.ModleMate.ClothModle, string, bool>("CreatCloth", mode.Cloth, mode.clothName, mode.clothWear);
            LottIcon.SetText(mode.clothWear);
            if (mode.clothWear)
            {
                IconCurrent = LottIcon;
                if(kindLottery == "music_diamond")
                {
                    _ShowClothBody.CloseEffect(true);
                }
                ClothInfoShow(mode);
            }
            else
            {
                currentId = 0;
                ClothInfoAction();
                IconCurrent = null;

            }
        }

        /// <summary>
        /// Calling with no argument hides the info panel. Nothing happens until the panel has been
        /// created.
        /// </summary>
        private void ClothInfoAction(bool isactive = false)
        {
            if (selInfoCloth != null)
            {
                isAction = isactive;
                selInfoCloth.SetActive(isactive);
            }
        }

        /// <summary>
        /// Creates the info panel once at a fixed position, then fills it. The three natures are
        /// passed as enum integers in the cloth's sorted nature order.
        /// </summary>
        private void ClothInfoShow(IconModle data)
        {
            if (selInfoCloth == null)
            {
                selInfoCloth = HttpInitCreat.InitHttpInitCreat("Prefab/Party/PartyClothInfomation", transform, new Vector3(-150, 775, 0));
            }
            ClothInfoAction(true);
            Game.ModleMate.ClothModle modle = data.Cloth;
            int nat0 = (int)modle.GetNatureSort(0).EnumNature;
            int nat1 = (int)modle.GetNatureSort(1).EnumNature;
            int nat2 = (int)modle.GetNatureSort(2).EnumNature;
            PanleInfoView pan = selInfoCloth.GetComponent<PanleInfoView>();
            pan.SetPanleInfo(data.clothName, modle.CCDbrief, data.rarity, nat0, nat1, nat2);
            pan.SetTag(modle.CCDcolor);
        }
        /// <summary>
        /// 点击素材图标事件
        /// </summary>
        /// <param name="materiaItem"></param>
        private void NormalMateriaItem(LotteryMateItem materiaItem)
        {
            if (isEnable)
            {
                return;
            }
            if (MateCurrent != null)
            {
                MateCurrent.SetSelect(false);
            }
            // The row's Id is the data index that SetMateriaItem received, so currentId becomes
            // that material's id.
            int itemIndex = materiaItem.Id;
            currentId = currentMate[itemIndex].Id;
            Debug.Log(currentId);
            materiaItem.SetSelect(true);
            transform.GetChild(8).GetComponent<RawImage>().texture = materiaItem.texIcon;
            transform.GetChild(8).gameObject.SetActive(true);
            SetParentMateria(materiaItem.transform);
            MateCurrent = materiaItem;
        }
        /// <summary>
        /// 设置克隆父级
        /// </summary>
        /// <param name="trans"></param>
        private void SetParentMateria(Transform trans)
        {
            if (materiaSelTrans == null)
            {
                GameObject go = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/Gen_Select", trans, Vector3.zero);
                materiaSelTrans = go.GetComponent<RectTransform>();
            }
            materiaSelTrans.SetParent(trans);
            materiaSelTrans.anchoredPosition3D = selPos;
            materiaSelTrans.gameObject.SetActive(true);
        }

        /// <summary>
        /// 退出界面
        /// </summary>
        private void OnClickExit()
        {

            SetExitSelect();
            Singleton<EventDispatch>.Instance.TriggerEvent("PlayerInfoEft", true);
            Transform trs = transform.parent;
            MenuActiveUIForm menu = trs.GetComponent<MenuActiveUIForm>();
            if (menu != null)
            {
                menu.AcriveEffect(true);
            }

            currentId = 0;
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 调整显示层级
        /// </summary>
        /// <param name="canvas"></param>
        private void AmpleBodyShow(Canvas[] canvas)
        {
            if(kindLottery == "music_diamond")
            {
                return;
            }
            if (canvas == null)
            {
                return;
            }
            int math = canvas.Length;
            List<Canvas> list = new List<Canvas>();
            for (int i = 0; i < 4; i++)
            {
                Canvas can = canvas[i];
                if (can.gameObject.activeSelf)
                {
                    list.Add(can);
                }
            }
            math = list.Count;
            list[0].sortingOrder = 50;
            for (int i = 0; i < math; i++)
            {
                Canvas can = list[i];
                for (int j = i + 1; j < math; j++)
                {
                    if (can.sortingOrder > list[j].sortingOrder)
                    {
                        can = list[j];
                        list[j] = list[i];
                        list[i] = can;
                    }
                }
            }
            for (int i = 0; i < math; i++)
            {
                list[i].sortingOrder = 600 + 2 + i;
            }

        }
        /// <summary>
        /// 点击抽奖
        /// </summary>
        private void OnClickSucces()
        {
            Debug.Log(currentId);
            UserPlayer user = UserPlayer.Instance;
            if (kindLottery == "heart")
            {
                if (user.MaxLoveAmple > user.LoveAmple)
                {
                    gameObject.AddComponent<PromptInfoShow>().ShowPrompt(Singleton<Language>.Instance.Get("21015") + user.MaxLoveAmple + Singleton<Language>.Instance.Get("21016"));
                    return;
                }
            }
            else if (kindLottery == "diamond")
            {
                if (user.MaxMasonryAmple > user.MasonryAmple)
                {
                    gameObject.AddComponent<PromptInfoShow>().ShowPrompt(Singleton<Language>.Instance.Get("21015") + user.MaxMasonryAmple + Singleton<Language>.Instance.Get("21016"));
                    return;
                }
            }
            else if (kindLottery == "music_diamond")
            {
                if (user.MaxMusicAmple > user.MusicAmple)
                {
                    gameObject.AddComponent<PromptInfoShow>().ShowPrompt(Singleton<Language>.Instance.Get("21015") + user.MaxMusicAmple + Singleton<Language>.Instance.Get("21016"));
                    return;
                }
            }
            else
            {
                gameObject.AddComponent<PromptInfoShow>().ShowPrompt(Singleton<Language>.Instance.Get("21017"));
                return;
            }
            if (currentId != 0 && !isEnable)
            {
                // Set before sending and cleared first thing in LotteryGoodsList, which the client
                // calls through delNetGoodsList. This prevents duplicate requests.
                isEnable = true;
                HttpCheckClient client = HttpCheckClient.Intance;
                client.delNetGoodsList = LotteryGoodsList;
                SelectGoodsLottery msg = new SelectGoodsLottery(kindLottery, currentId);
                string content = JsonUtility.ToJson(msg);
                Debug.Log(content);
                client.SendMessage(content, 51, "select_lottery_gift", null);
            }
        }
        /// <summary>
        /// 抽奖结果
        /// </summary>
        /// <param name="content"></param>
        private void LotteryGoodsList(string content)
        {
            isEnable = false;
            if (content == "-1")
            {
                return;
            }
            JSONNode N = JSONNode.Parse(content);
            int numResult = N["result"].AsInt;
            if (numResult != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(numResult, transform, null);
                return;
            }
            ClothInfoAction();
            int type = 0;
            if (IconCurrent == null)
            {
                type = 2;
            }
            
            UserPlayer user = UserPlayer.Instance;
            if (type != 2)
            {
                // The won cloth is recorded in the icon counts before the award is shown.
                IconModleMgr.Intante.SetClothIconNum(currentId, 1, 2);
                IAwardType award = AwardMgr.Get(AwardMgr.GetType("cloth"));
                award.AwardShow(currentId, transform.parent, null, 1);
            }
            else
            {
                IAwardType award = AwardMgr.Get(AwardMgr.GetType("material"));
                // A material award uses that material's SelectNum as its quantity.
                int clothNum = MateNum();
                award.AwardShow(currentId, transform.parent, null, clothNum);
            }
            // Deducts one draw's cost locally for the matching currency, then refreshes the label.
            if (kindLottery == "heart")
            {
                user.LoveAmple -= user.MaxLoveAmple;
            }
            else if (kindLottery == "diamond")
            {
                user.MasonryAmple -= user.MaxMasonryAmple;
            }
            else if (kindLottery == "music_diamond")
            {
                user.MusicAmple -= user.MaxMusicAmple;
            }
            UpdataAmplCount();
        }

        /// <summary>
        /// Returns the SelectNum of the material whose id is currentId, or 1 when there is no list
        /// or no match.
        /// </summary>
        private int MateNum()
        {
            int clothNum = 1;
            if(currentMate == null)
            {
                return clothNum;
            }
            for (int i = 0; i < currentMate.Count; i++)
            {
                if (currentMate[i].Id == currentId)
                {
                    return currentMate[i].SelectNum;
                }
            }
            return clothNum;
        }

        /// <summary>
        /// Integer division gives how many draws the held currency affords, for example 250 held at
        /// a cost of 100 shows 2. A zero cost, or a kind outside the three known ones, shows 0. Any
        /// exception from the LotteryManage refresh is swallowed, so the label is still updated.
        /// </summary>
        private void UpdataAmplCount()
        {
            UserPlayer user = UserPlayer.Instance;
            Text txt = succesShow.transform.GetChild(1).GetComponent<Text>();
            int dimom = 0;
            if (kindLottery == "heart")
            {
                dimom = user.MaxLoveAmple != 0 ? user.LoveAmple / user.MaxLoveAmple : 0;
            }
            else if (kindLottery == "diamond")
            {
                dimom = user.MaxMasonryAmple != 0 ? user.MasonryAmple / user.MaxMasonryAmple : 0;
            }
            else if (kindLottery == "music_diamond")
            {
                dimom = user.MaxMusicAmple != 0 ? user.MusicAmple / user.MaxMusicAmple : 0;
            }

            try
            {
                NetLottery.Instate.GetComponent<LotteryManage>().DiamondAmp();
            }
            catch
            {
            }
            
            txt.text = Singleton<Language>.Instance.Get("21018") + dimom;
        }
    }
}
