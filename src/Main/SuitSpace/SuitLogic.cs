using System.Collections.Generic;
using Game.ModleMate;
using SimpleJSON;

namespace Main.SuitSpace
{
    /// <summary>
    /// 套装图鉴逻辑: the suits the list shows (after type filter, sort or search), the selected one
    /// and the collection award state of each suit from get_suit_data.
    /// </summary>
    public class SuitLogic : Singleton<SuitLogic>
    {
        public delegate void DelSuitSelect(int index);
        /// <summary>
        /// Raised on every change of SelectNum: the list opens or refreshes the suit details.
        /// </summary>
        public event DelSuitSelect EventSuitSelect;

        /// <summary>
        /// 套装类型, the set_type values of Set.csv; SuitTypeSelect's toggles are indexes into it.
        /// </summary>
        private string[] arraySuitType = new string[] { "vogue", "fantasy", "loretta", "classical", "uniform" };
        private List<Suit> listSuit = new List<Suit>();
        /// <summary>
        /// suit id → 1 award taken, 0 suit collected and award not taken; absent = not collected
        /// </summary>
        private Dictionary<int, int> dicAward = new Dictionary<int, int>();
        private int selectNum;
        /// <summary>
        /// The choices last made in the type and sort windows; null types = every type, sortFinish -1 = no sort yet.
        /// </summary>
        private List<string> listLineType;
        private int sortFinish = -1;
        private int sortTime;
        private bool sortShow;

        public string[] ArraySuitType
        {
            get { return arraySuitType; }
        }

        public int SuitCount
        {
            get { return listSuit.Count; }
        }

        public int SelectNum
        {
            get { return selectNum; }
            set
            {
                selectNum = value;
                if (EventSuitSelect != null)
                {
                    EventSuitSelect(selectNum);
                }
            }
        }

        /// <summary>
        /// 全部套装 in table order, with the number of pieces the player holds counted again.
        /// </summary>
        public void ResetSuitList()
        {
            // A list that wakes (none listens yet) starts with no choices, as its new windows show none.
            if (EventSuitSelect == null)
            {
                listLineType = null;
                sortFinish = -1;
                sortShow = false;
            }
            listSuit.Clear();
            SuitModleMgr mgr = SuitModleMgr.Instance;
            List<int> keys = mgr.SuitKeys;
            for (int i = 0; i < keys.Count; i++)
            {
                Suit suit = mgr.GetSuit(keys[i]);
                suit.nFinishNum = 0;
                for (int j = 0; j < suit.suitPartModle.Count; j++)
                {
                    ClothModle cloth = GetClothPartModle(suit.suitPartModle[j]);
                    if (cloth != null && cloth.Num > 0)
                    {
                        suit.nFinishNum++;
                    }
                }
                suit.SetFinish();
                listSuit.Add(suit);
            }
        }

        /// <summary>
        /// 类型筛选: the suits whose type is one of the given indexes of ArraySuitType.
        /// </summary>
        public void LineSuit(List<int> line)
        {
            listLineType = new List<string>();
            for (int i = 0; i < line.Count; i++)
            {
                listLineType.Add(arraySuitType[line[i]]);
            }
            ChoiceSuit();
        }

        /// <summary>
        /// 排序: finish 0 most complete first, 1 least; time 0 earliest (lowest id) first, 1 latest;
        /// isShow keeps only the suits of which the player holds a piece.
        /// </summary>
        public void SortSuit(int finish, int time, bool isShow)
        {
            sortFinish = finish;
            sortTime = time;
            sortShow = isShow;
            ChoiceSuit();
        }

        /// <summary>
        /// 全部套装, narrowed to the types and the held-only last chosen, in the order last chosen
        /// (table order before any sort).
        /// </summary>
        private void ChoiceSuit()
        {
            ResetSuitList();
            if (listLineType != null)
            {
                listSuit.RemoveAll(suit => !listLineType.Contains(suit.mType));
            }
            if (sortShow)
            {
                listSuit.RemoveAll(suit => suit.nFinishNum <= 0);
            }
            if (sortFinish < 0)
            {
                return;
            }
            listSuit.Sort((a, b) =>
            {
                int order = sortFinish == 0 ? b.nFinish.CompareTo(a.nFinish) : a.nFinish.CompareTo(b.nFinish);
                if (order == 0)
                {
                    order = sortTime == 0 ? a.id.CompareTo(b.id) : b.id.CompareTo(a.id);
                }
                return order;
            });
        }

        /// <summary>
        /// 搜索: the suits whose name holds content. False, with the list unchanged, when content is
        /// empty or no name holds it.
        /// </summary>
        public bool EasouSuitToNameEN(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            List<Suit> find = new List<Suit>();
            SuitModleMgr mgr = SuitModleMgr.Instance;
            List<int> keys = mgr.SuitKeys;
            for (int i = 0; i < keys.Count; i++)
            {
                Suit suit = mgr.GetSuit(keys[i]);
                if (suit.name != null && suit.name.Contains(content))
                {
                    find.Add(suit);
                }
            }
            if (find.Count == 0)
            {
                return false;
            }
            listSuit = find;
            return true;
        }

        /// <summary>
        /// The suit at index of the shown list, null outside it.
        /// </summary>
        public Suit GetSuitIndex(int index)
        {
            if (index < 0 || index >= listSuit.Count)
            {
                return null;
            }
            return listSuit[index];
        }

        /// <summary>
        /// 选中套装的服装, null entries for pieces missing from the cloth table; null with no suit.
        /// </summary>
        public ClothModle[] GetSuitClothes()
        {
            Suit suit = GetSuitIndex(selectNum);
            if (suit == null)
            {
                return null;
            }
            ClothModle[] clothes = new ClothModle[suit.suitPartModle.Count];
            for (int i = 0; i < clothes.Length; i++)
            {
                clothes[i] = GetClothPartModle(suit.suitPartModle[i]);
            }
            return clothes;
        }

        public ClothModle GetClothPartModle(int id)
        {
            return Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(id);
        }

        /// <summary>
        /// get_suit_data reply: data.suit{suitId:{is_collect_complete, is_get_suit_award}}.
        /// </summary>
        public void SuitAwardReset(string content)
        {
            dicAward.Clear();
            JSONClass suits = JSONNode.Parse(content)[HttpKeys.Key_data][HttpKeys.Key_suitlist] as JSONClass;
            if (suits == null)
            {
                return;
            }
            string[] keys = suits.Keys();
            for (int i = 0; i < keys.Length; i++)
            {
                JSONNode node = suits[keys[i]];
                if (node[HttpKeys.Key_Suit_Award].AsInt == 1)
                {
                    dicAward[Game.Tool.FontTool.tryParse(keys[i])] = 1;
                }
                else if (node[HttpKeys.Key_Collect_Complete].AsInt == 1)
                {
                    dicAward[Game.Tool.FontTool.tryParse(keys[i])] = 0;
                }
            }
        }

        /// <summary>
        /// 1 award taken, 0 collected and not taken, -1 not collected.
        /// </summary>
        public int GetAwardIs(int id)
        {
            int award;
            if (dicAward.TryGetValue(id, out award))
            {
                return award;
            }
            return -1;
        }

        public void SetAwardIs(int id)
        {
            dicAward[id] = 1;
        }
    }
}
