/*
 * Defines a record for a gen item with id, type, rarity, name, content and count, plus two
 * comparers for sorting lists of these records. GenComparer orders by GenRare alone, so records of
 * equal rarity compare as equal.
 */
using System.Collections.Generic;
using System.Collections;
using Game.Tool;

namespace Game.ModleMate{
    public class PartyMainGen
    {
        private string Genid;
        private string Gentype;
        private int Genrare;
        private string Genname;
        private string Genincontent;
        private int Geninnum;

        public PartyMainGen()
        {

        }

        public int GeninNum
        {
            get { return Geninnum; }
            set { Geninnum = value; }
        }
        public string GenId 
        {
            get { return Genid; }
            set {Genid = value;}
        }
        public string GenType 
        {
            get { return Gentype; }
            set { Gentype = value; }
        }
        public int GenRare 
        {
            get { return Genrare; }
            set { Genrare = value; }
        }
        public string GenName 
        {
            get { return Genname; }
            set { Genname = value; }
        }
     
        public string GeninContent 
        {
            get { return Genincontent; }
            set
            {
                // Null or empty values are ignored, which keeps the previous content. Otherwise
                // each caret is turned into a comma; e.g. "a^b" becomes "a,b".
                if (!string.IsNullOrEmpty(value))
                {
                    string temp = value.Replace("^", ",");
                    Genincontent = temp;
                }
            }
        }
    }

    public class GenComparer : IComparer<PartyMainGen>
    {
        /// <summary>
        /// Sorts by GenRare, highest first. For example, x with rarity 2 against y with rarity 5
        /// gives 1, which places y first. Neither argument may be null.
        /// </summary>
        public int Compare(PartyMainGen x, PartyMainGen y)
        {
            if (x.GenRare < y.GenRare)
            {
                return 1;
            }
            else if (x.GenRare == y.GenRare)
            {
                return 0;
            }
            else
            { 
                return -1;
            }
        }
    }
	/// <summary>
	/// 以GenType为第一关键字升序，GenRare为第二关键字降序排序
	/// </summary>
	public class GenComparerTo : IComparer<PartyMainGen>
	{
		public int Compare(PartyMainGen x, PartyMainGen y)
		{
			// GenType on x must be non-null, since CompareTo is called on it.
			int result=x.GenType.CompareTo(y.GenType);
			if (result!=0)
			{
				return result;
			}
			// Subtracting in the order y minus x gives descending rarity. For example, x at 2 and
			// y at 5 gives 3, so y sorts first.
			result = y.GenRare - x.GenRare;
			return result;
		}
	}
		
    }
