/*
 * 服装類庫
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Tool;
using UnityEngine;
using Game.ModleMate;
namespace Game.ModleMate
{



    /// <summary>
    /// 服装附灵积技能
    /// </summary>
    public class ClothesSkill
    {
        /// <summary>
        /// 技能名称
        /// </summary>
        public string cCSskill;

        /// <summary>
        /// 技能参数
        /// </summary>
        public int cCSparameter;

        public ClothesSkill(){ }
    }



    /// <summary>
    /// Holds one nature's score and star rating; the fields are private with getters only, so an
    /// instance does not change after construction. ClothModle.SortList builds one for each nature
    /// of a garment.
    /// </summary>
    public class Nature
    {
        NatureEnum enumNature;
        int score;
        int star;

        public Nature(NatureEnum eNum,int score ,int star)
        {
            this.enumNature = eNum;
            this.score = score;
            // Stars are clamped into 0–5 before being stored, so a computed 7 becomes 5 and -2
            // becomes 0. The parameter is overwritten first and then copied to the field.
            star = star < 0 ? 0 : star > 5 ? 5 : star;
            this.star = star;
        }

        public NatureEnum EnumNature
        {
            get
            {
                return enumNature;
            }
        }

        public int Score
        {
            get
            {
                return score;
            }
        }

        public int Star
        {
            get
            {
                return star;
            }
        }

    }


    /// <summary>
    /// Orders natures by descending Score: a higher score compares as smaller, so List.Sort puts it
    /// first. Equal scores return 0, and because List.Sort is unstable their relative order is not
    /// guaranteed.
    /// </summary>
    public class SortNature : IComparer<Nature>
    {
        public SortNature() { }
        public int Compare(Nature x, Nature y)
        {
            if (x.Score < y.Score) return 1;
            else if (x.Score == y.Score) return 0;
            else return -1;
        }

    }

    public class ClothModle
    {

        #region new get Slot

        /// <summary>
        /// Position, from 0 to 14, of the next entry to evict once mDicNewGet holds 15 items. It
        /// advances after every eviction and wraps from 15 back to 0.
        /// </summary>
        private static int indexRed;
        /// <summary>
        /// Newly acquired garments keyed by ID, filled and trimmed by the Num setter. It stays null
        /// until InitDiCNewGet runs, and while it is null the Num setter does no tracking.
        /// </summary>
        private static Dictionary<int, ClothModle> mDicNewGet;

        /// <summary>
        /// Resets tracking to an empty dictionary with the eviction cursor at 0. It must run before
        /// any Num changes are tracked.
        /// </summary>
        public static void InitDiCNewGet()
        {
            mDicNewGet = new Dictionary<int, ClothModle>(); indexRed = 0;
        }

        /// <summary>
        /// Collects the distinct clothing types of all tracked new garments by mapping each CCDType
        /// through FontTool.GetClothesType. The result is used as a set: every value is 0, and a
        /// null or empty tracker yields an empty dictionary.
        /// </summary>
        public static Dictionary<int, int> GetIsType()
        {
            if (mDicNewGet == null || mDicNewGet.Count == 0) return new Dictionary<int, int>();
            Dictionary<int, int> ml_dic_type = new Dictionary<int, int>();
            foreach (var item in mDicNewGet)
            {
                Debug.Log("item.Value:" + item.Value.cCDid);
                int type = FontTool.GetClothesType(item.Value.cCDType);
                if (!ml_dic_type.ContainsKey(type))
                    ml_dic_type.Add(type, 0);
            }
            return ml_dic_type;
        }

        #endregion end

        #region old data


        protected int cCDid;
        protected string cCDname;
        protected int cCDrarity;
        protected string cCDbrief;
        /// <summary>
        /// Natures sorted by descending score and filled only by SortList. GetNatureSort,
        /// GetNatureStar and ForenTwoIsHaveNature read it, so SortList has to run first.
        /// </summary>
        protected List<Nature> mNatureList;
        /// <summary>
        /// Raw score per nature. The loader always fills ten entries, one for each CSV column from
        /// 5 to 14.
        /// </summary>
        protected Dictionary<NatureEnum, int> cCDnature;
        protected List<string> cCDcolor;
        protected string cCDmasterPartModleId;
        protected string cCDannexPartModleId;
        protected int cCDannexPartModleFloors;
        protected string cCDeffectId;
        protected string cCDtimeEffectId;
        protected bool cCDisMove;
        protected Vector2 cCDposition;
        protected Vector2 cCDsize;
        protected int cCDType;
        protected List<int> cCDcloth;
        protected string cCDannexPartModleId1;
        protected int cCDannexPartModleFloors1;
        protected string cCDIcon;
        protected List<ClothesSkill> cCDskill;
        #endregion
        #region 读服装库参数Setter Getter
        public int CCDid
        {
            get { return cCDid; }
            set { cCDid = value; }
        }

        public string AbundleName
        {
            get; set;
        }

        /// <summary>
        /// Owned count. The Num setter updates the new-get tracker on changes to and from zero
        /// before it stores the value.
        /// </summary>
        protected int nNum = 0;
        public int Num
        {
            get
            {
                return nNum;
            }
            set
            {
                // Going from 0 to a positive count marks the garment as new. If 15 garments are
                // already tracked, the entry at position indexRed in enumeration order is unmarked
                // and removed first, and then this garment is added unless it is ID_1 to ID_4. For
                // example, with indexRed 3 the fourth enumerated entry is removed and indexRed
                // becomes 4.
                if (mDicNewGet != null)
                {
                    if (nNum == 0 && value > nNum)
                    {
                        if (mDicNewGet.Count >= 15)
                        {

                            int index = 0;
                            int iTemple = 0;

                            foreach (var item in mDicNewGet)
                            {
                                if (indexRed == iTemple)
                                {
                                    indexRed++;
                                    if (indexRed == 15)
                                    {
                                        indexRed = 0;
                                    }
                                    item.Value.IsNewGet = -1;
                                    index = item.Key;
                                    break;
                                }
                                iTemple++;
                            }
                            // A key of 0 is treated as nothing found, so an entry with ID 0 is not
                            // removed here.
                            if (index != 0)
                            {
                                mDicNewGet.Remove(index);
                            }
                        }

                        // The four ID_ garments never enter the tracker, yet isNewGet is still set
                        // to 0 for them below.
                        if (cCDid != ID_1 && cCDid != ID_2 && cCDid != ID_3 && cCDid != ID_4)
                        {
                            mDicNewGet.Add(cCDid, this);
                        }
                        isNewGet = 0;
                    }
                    // Dropping to 0 while marked new clears the mark and removes the ID. Any
                    // exception from the removal is logged, and the count is still stored
                    // afterwards.
                    if (value == 0 && isNewGet == 0)
                    {
                        try
                        {

                            isNewGet = -1;
                            mDicNewGet.Remove(cCDid);
                        }
                        catch (Exception e)
                        {
                            Debug.Log("cCDid:" + cCDid + e.Message);
                        }
                    }
                }


                nNum = value;

            }
        }
        /// <summary>
        /// New-get flag: 0 while the garment is tracked as new, -1 otherwise.
        /// </summary>
        protected int isNewGet = -1;
        public int IsNewGet
        {
            get
            {
                return isNewGet;
            }
            // Assigning any value resets the flag to -1; only the Num setter sets it to 0.
            set
            {
                isNewGet = -1;
            }
        }



        /// <summary>
        /// Acquisition text. It starts as the localized string 30172, and the loader appends
        /// columns 34–36 to it.
        /// </summary>
        public string Get_way = Language.Instance.Get("30172");

        /// <summary>
        /// Garment IDs that the Num setter keeps out of new-get tracking.
        /// </summary>
        public static readonly int ID_1 = 1000001;
        public static readonly int ID_2 = 1000015;
        public static readonly int ID_3 = 1000020;
        public static readonly int ID_4 = 1000026;


        public string CCDname
        {
            get { return cCDname; }
            set { cCDname = value; }
        }

        public int CCDrarity
        {
            get { return cCDrarity; }
            set { cCDrarity = value; }
        }

        public string CCDbrief
        {
            get { return cCDbrief; }
            set
            {
                // Null or empty input leaves the previous brief unchanged. '^' is turned back into
                // ',' because the CSV row is split on commas and cannot hold them.
                if (!string.IsNullOrEmpty(value))
                {
                    string ml_str = value.Replace("^", ",");
                    cCDbrief = ml_str;
                }

            }
        }

        public string CCDmasterPartModleId
        {
            get { return cCDmasterPartModleId; }
            set { cCDmasterPartModleId = value; }
        }

        public string CCDannexPartModleId
        {
            get { return cCDannexPartModleId; }
            set { cCDannexPartModleId = value; }
        }

        public int CCDannexPartModleFloors
        {
            get { return cCDannexPartModleFloors; }
            set { cCDannexPartModleFloors = value; }
        }

        public string CCDannexPartModleId1
        {
            get { return cCDannexPartModleId1; }
            set { cCDannexPartModleId1 = value; }
        }

        public int CCDannexPartModleFloors1
        {
            get { return cCDannexPartModleFloors1; }
            set { cCDannexPartModleFloors1 = value; }
        }

        public string CCDeffectId
        {
            get { return cCDeffectId; }
            set { cCDeffectId = value; }
        }

        public string CCDtimeEffectId
        {
            get { return cCDtimeEffectId; }
            set { cCDtimeEffectId = value; }
        }

        public bool CCDisMove
        {
            get { return cCDisMove; }
            set { cCDisMove = value; }
        }

        public Vector2 CCDposition
        {
            get { return cCDposition; }
            set { cCDposition = value; }
        }

        public Vector2 CCDsize
        {
            get { return cCDsize; }
            set { cCDsize = value; }
        }

        public int CCDType
        {
            get { return cCDType; }
            set { cCDType = value; }
        }

        public string CCDIcon
        {
            get { return cCDIcon; }
            set { cCDIcon = value; }
        }

        /// <summary>
        /// Like the other collection setters below, assigning null is ignored and the previous
        /// value is kept.
        /// </summary>
        public Dictionary<NatureEnum, int> CCDnature
        {
            get { return cCDnature; }
            set { if (value != null) cCDnature = value; }
        }

        public List<string> CCDcolor
        {
            get { return cCDcolor; }
            set { if (value != null) cCDcolor = value; }
        }

        public List<int> CCDcloth
        {
            get { return cCDcloth; }
            set { if (value != null) cCDcloth = value; }
        }


        public List<ClothesSkill> CCDskill
        {
            get { return cCDskill; }
            set { if (value != null) cCDskill = value; }
        }

        #endregion
        /// <summary>
        /// Returns the nature at rank index, where 0 is the highest score, or null outside 0–9.
        /// Loaded garments have exactly ten natures, which matches that range, and SortList must
        /// have run.
        /// </summary>
        public Nature GetNatureSort(int index)
        {
            Nature hNature = null;
            if (index < 0 || index >= 10)
            {
                return hNature;
            }

            hNature = mNatureList[index];
            return hNature;
        }

        /// <summary>
        /// Returns the star count of the first entry with the given nature, or 0 when the nature is
        /// absent. It reads the list that SortList builds.
        /// </summary>
        public int GetNatureStar(NatureEnum enumNature)
        {
            int iNum = mNatureList.Count;
            Nature hNature = null;

            for (int i = 0; i < iNum; i++)
            {
                hNature = mNatureList[i];
                if (enumNature == hNature.EnumNature)
                {
                    return hNature.Star;
                }
            }
            return 0;
        }
        /// <summary>
        /// True when the nature is ranked first or second by score.
        /// </summary>
        public bool ForenTwoIsHaveNature(NatureEnum enumNature)
        {
            Nature hNature = GetNatureSort(0);
            if (hNature != null && hNature.EnumNature == enumNature)
            {
                return true;
            }
            hNature = GetNatureSort(1);
            if (hNature != null && hNature.EnumNature == enumNature)
            {
                return true;
            }
            return false;
        }

        #region new Method		
        /// <summary>
        /// 属性
        /// </summary>
        public Dictionary<NatureEnum, int> GetcCDnature()
        {
            if (cCDnature != null)
            {
                return cCDnature;
            }
            return null;
        }

        /// <summary>
        /// 特殊色
        /// </summary>
        public List<string> GetcCDcolor()
        {

            if (cCDcolor != null)
            {
                return cCDcolor;
            }

            return null;
        }

        /// <summary>
		/// 标记情况
		/// </summary>
        public bool MarkCloth(string mark)
        {
            // Checks for an exact, case-sensitive match against the special colours. cCDcolor must
            // be set, as it is for every garment the loader builds.
            for (int i = 0; i < cCDcolor.Count; i++)
            {
                if (cCDcolor[i] == mark)
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// 属性排序
        /// </summary>
        public void SortList()
        {
            // Rebuilds the ranked list from cCDnature, so it must run after the natures are
            // assigned. The loader calls it before storing each garment.
            mNatureList = new List<Nature>();
            List<NatureEnum> listNature = new List<NatureEnum>(cCDnature.Keys);
            int iNum = listNature.Count;

            // The star divisor comes from the part manager for this clothing type; a value of 0
            // means no stars are computed.
            int partIndex = Singleton<PartModleMgr>.Instance.GetParBaseSpeed(cCDType);


            for (int i = 0; i < iNum; i++)
            {
                NatureEnum nature = listNature[i];
                int score = cCDnature[nature];
                int star = 0;
                if (partIndex != 0)
                {
                    // Integer division: with partIndex 3 each star needs 600 points, so a score of
                    // 2500 gives 4 stars and 4000 gives 6, which Nature clamps to 5.
                    star = score / (partIndex * 200);
                }
                Nature hNature = new Nature(nature, score, star);
                mNatureList.Add(hNature);
            }
            mNatureList.Sort(new SortNature());
        }

        /// <summary>
        /// 二大属性
        /// </summary>
        public int[] SortNature()
        {
            // Returns the enum values of the two highest-scoring natures in score order. An empty
            // dictionary yields -1 in both slots.
            int[] arNatureTwo = new int[2];
            if (cCDnature.Count == 0)
            {
                arNatureTwo[0] = -1;
                arNatureTwo[1] = -1;
                return arNatureTwo;
            }
            // orderby is a stable sort, so ties keep the dictionary's enumeration order. With only
            // one entry, the second slot keeps its default of 0.
            var items = from objDic in cCDnature orderby objDic.Value descending select objDic;
            int natureTwo = 0;
            foreach (KeyValuePair<NatureEnum, int> natureCount in items)
            {
                natureTwo++;
                if (natureTwo <= 2)
                {
                    arNatureTwo[natureTwo - 1] = (int)natureCount.Key;
                }
                else
                {
                    break;
                }
            }
            return arNatureTwo;
        }
        #endregion
    }

    //服装管理类
    public class ClothModleMgr : Singleton<ClothModleMgr>
    {

        /// <summary>
        /// All garments read from Cloth.csv, keyed by ID.
        /// </summary>
        private Dictionary<int, ClothModle> dicClothes;
        /// <summary>
        /// Default parts: the body (type 0) and background (type -100) added by the constructor,
        /// followed by whatever AddReset appends. FindResetCCSV searches this list.
        /// </summary>
        public List<ClothModle> cCCSVreset;

        public Dictionary<int, ClothModle> DicClothes
        {
            get
            {
                return dicClothes;
            }
        }


        /// <summary>
        /// noneNull marks an empty colour cell. noneZero is the placeholder effect ID for blank
        /// cells and is also the value skipped in the acquisition columns.
        /// </summary>
        private string noneNull = string.Empty;
        private string noneZero = "0";

        public ClothModleMgr()
        {

            dicClothes = new Dictionary<int, ClothModle>();
            cCCSVreset = new List<ClothModle>();
            // The two defaults are created before the CSV is read and carry IDs 0 and -100.
            InitReset(0, 0, "body_00", new Vector2(688, -428), new Vector2(512, 2048));
            //默认背景
            InitReset(-100, -100, "background", new Vector2(460, -36), new Vector2(2048, 2048));
            LoadClothModleMgr();
        }


        /// <summary>
        /// Appends garments by ID; IDs not found in dicClothes are skipped.
        /// </summary>
        public void AddReset(List<int> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                ClothModle hClothModle = ClothIdToClothModleGet(list[i]);
                if (hClothModle != null)
                {
                    cCCSVreset.Add(hClothModle);
                }
            }
        }

        private void InitReset(int type, int id, string str, Vector2 pos, Vector2 size)
        {

            ClothModle item = new ClothModle();

            item.CCDid = id;
            item.CCDmasterPartModleId = str;
            item.CCDposition = pos;
            item.CCDsize = size;
            item.CCDType = type;
            cCCSVreset.Add(item);
        }

        /// <summary>
        /// Returns the first entry of the given type, so the constructor's defaults take precedence
        /// over later entries of the same type. Returns null when nothing matches.
        /// </summary>
        public ClothModle FindResetCCSV(int value)
        {
            for (int i = 0; i < cCCSVreset.Count; i++)
            {
                if (cCCSVreset[i].CCDType == value)
                {
                    return cCCSVreset[i];
                }
            }
            return null;

        }





        /// <summary>
        /// 服装ID找服装Modle
        /// </summary>
        public ClothModle ClothIdToClothModleGet(int value)
        {
            ClothModle ml_model = null;
            // TryGetValue leaves ml_model null for an unknown ID.
            dicClothes.TryGetValue(value, out ml_model);
            return ml_model;
        }



        /// <summary>
        /// Returns the comma-separated pieces of the text before the first c. For example, atk,5"x
        /// splits into atk and 5.
        /// </summary>
        private string[] SelfSplit(char c, string str1)
        {
            string[] ss = str1.Split(c);

            for (int i = 0; i < ss.Length; i++)
            {
                if (ss[i] != null)
                {
                    string[] s = ss[i].Split(',');

                    return s;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads alternating name and parameter pieces into skills, and a trailing name without a
        /// parameter gets 0. For atk,5,def the result is atk with 5 and def with 0. Null input
        /// returns null, which the CCDskill setter then ignores.
        /// </summary>
        private List<ClothesSkill> SkillCSV(string str)
        {
            if (str == null)
            {
                return null;
            }
            string[] arrName = SelfSplit('"', str);

            List<ClothesSkill> ListTemp = new List<ClothesSkill>();
            if (arrName != null)
            {

                for (int i = 0; i < arrName.Length; i = i + 2)
                {
                    ClothesSkill item = new ClothesSkill();
                    item.cCSskill = arrName[i];

                    int nextI = i + 1;
                    if (nextI < arrName.Length)
                    {
                        // int.Parse throws on a non-numeric parameter.
                        item.cCSparameter = int.Parse(arrName[nextI]);
                    }
                    else if (nextI == arrName.Length)
                    {
                        item.cCSparameter = 0;
                    }

                    ListTemp.Add(item);
                }
            }
            return ListTemp;
        }







        /// <summary>
        /// Reads Cloth.csv, builds one ClothModle per row and stores it by ID.
        /// </summary>
        private void LoadClothModleMgr()
        {
            Debug.Log("服装配置文档...");
            string[] karr_list = StreamTool.LoadStreamingText("Cloth.csv"); //服装类csv档名
            // Rows 0 and 1 are headers, and blank lines are skipped.
            for (int i = 2; i < karr_list.Length; i++)
            {
                string str = karr_list[i];
                if (string.IsNullOrEmpty(str))
                {
                    continue;
                }

                ClothModle item = new ClothModle();

                // Fields are located by fixed position; column 2 is not read.
                string[] arrName = str.Split(',');

                int cCDid = int.Parse(arrName[0]);
                string cCDname = arrName[1];
                int cCDrarity = 0;
                int.TryParse(arrName[3], out cCDrarity);
                string cCDbrief = arrName[4];

                Dictionary<NatureEnum, int> cCDnature = new Dictionary<NatureEnum, int>();
                // Columns 5–14 become natures 0–9 in enum order. A blank or unparsable cell scores
                // 0.
                for (int j = 5; j < 5 + 10; j++)
                {
                    int iCount = 0;
                    if (!string.IsNullOrEmpty(arrName[j]))
                    {
                        int.TryParse(arrName[j], out iCount);
                    }
                    cCDnature.Add((NatureEnum)(j - 5), iCount);
                }

                List<string> cCDcolor = new List<string>();
                // Columns 16–18 hold up to three special colours; blank cells are left out.
                for (int j = 16; j < 16 + 3; j++)
                {
                    if (arrName[j] != null && arrName[j] != noneNull)
                    {
                        cCDcolor.Add(arrName[j]);
                    }
                }
                int cCDType = FontTool.TypeParse(arrName[15]);
                string cCDmasterPartModleId = arrName[19];
                string cCDannexPartModleId = arrName[20];
                int cCDannexPartModleFloors = 0;
                int.TryParse(arrName[21], out cCDannexPartModleFloors);

                string cCDannexPartModleId1 = arrName[22];
                int cCDannexPartModleFloors1 = 0;
                int.TryParse(arrName[23], out cCDannexPartModleFloors1);
                string cCDeffectId = noneZero;
                if (!string.IsNullOrEmpty(arrName[24]))
                {
                    cCDeffectId = arrName[24];
                }
                string cCDtimeEffectId = noneZero;
                if (!string.IsNullOrEmpty(arrName[25]))
                {
                    cCDtimeEffectId = arrName[25];
                }
                // The Y position is stored negated.
                Vector2 cCDposition = new Vector2(float.Parse(arrName[26]), -float.Parse(arrName[27]));
                Vector2 cCDsize = new Vector2(float.Parse(arrName[28]), float.Parse(arrName[29]));
                string cCDicon = arrName[32];

                // When the icon is the last of 33 fields, its final character is dropped.
                if (arrName.Length - 1 == 32 && cCDicon.Length > 1)
                {
                    cCDicon = cCDicon.Remove(cCDicon.Length - 1);
                }
                List<ClothesSkill> cCDskill = new List<ClothesSkill>();

                // The list created above is replaced by SkillCSV's result; column 30 holds the
                // skills.
                cCDskill = SkillCSV(arrName[30]);

                item.CCDid = cCDid;
                item.CCDname = cCDname;
                item.AbundleName = arrName[31] + ".unity3d";
                item.CCDrarity = cCDrarity;
                item.CCDbrief = cCDbrief;
                item.CCDnature = cCDnature;
                item.CCDcolor = cCDcolor;
                item.CCDmasterPartModleId = cCDmasterPartModleId;
                item.CCDannexPartModleId = cCDannexPartModleId;
                item.CCDannexPartModleFloors = cCDannexPartModleFloors;
                item.CCDposition = cCDposition;
                item.CCDsize = cCDsize;
                item.CCDType = cCDType;
                item.CCDannexPartModleId1 = cCDannexPartModleId1;
                item.CCDannexPartModleFloors1 = cCDannexPartModleFloors1;
                item.CCDIcon = cCDicon;
                item.CCDskill = cCDskill;
                item.CCDeffectId = cCDeffectId;
                item.CCDtimeEffectId = cCDtimeEffectId;
                // Columns 34–36 are appended to the acquisition text when they are neither blank
                // nor "0". The first is added directly and later ones after a comma, so base text
                // T with cells A, 0 and B gives TA,B.
                for (int idx = 34; idx < 37; idx++)
                {
                    if (!string.IsNullOrEmpty(arrName[idx]) && !arrName[idx].Equals(noneZero))
                    {
                        string strmat = idx == 34 ? "{0}{1}" : "{0},{1}";
                        item.Get_way = string.Format(strmat, item.Get_way, arrName[idx]);
                    }
                }

                // If nothing was appended, the base text is wrapped with the localized format
                // 21427 instead.
                if (item.Get_way.Equals(Language.Instance.Get("30172")))
                    item.Get_way = string.Format(Language.Instance.Get("21427"), item.Get_way);
                item.SortList();

                // Dictionary.Add throws on a duplicate ID, which stops loading of the later rows.
                dicClothes.Add(item.CCDid, item);
            }
        }
    }
}
