/*
 * Holds VIP tier data as a lazily created singleton. The first access to Instance reads VIP.csv
 * into a list of rows indexed by VIP level, and VIPshow.csv into an array of display rows. The
 * fields power, coin and the mall fields serve as column indices into a comma-split VIP.csv row.
 * Setting VipLevel may notify the SDK of a level up, and it refreshes PlayerInfo's power and coin
 * purchase totals from the new level's row.
 */
using System.Collections.Generic;
using Game.Tool;
using System;
using Game.UserData;
using Game.Sdk;

namespace Game.UserData
{
    public class UserVip
    {
        #region 字段
        private string last_refresh_time = string.Empty;
        private int power = 8;
        private int coin = 7;
        private int slum = 6;
        private int bar = 5;
        private int maid = 4;
        private int tower = 3;
        private int checkin = 17;
        private int store_refresh = 18;
        private int competition_reroll = 19;
        private int competition_show = 20;
        private int costum_suit = 21;
        private int gift_set = 22;
        private int desk = 9;
        private int mallitem1 = 12;
        private int mallitem2 = 14;
        private int mallitem3 = 16;

        /// <summary>
        /// Columns that hold a goods id. GetVipMallCount matches against these and reads the count
        /// from the paired mallitem column: 11 with 12, 13 with 14, and 15 with 16 by default.
        /// </summary>
        private int mallitemid1 = 11;
        private int mallitemid2 = 13;
        private int mallitemid3 = 15;

        /// <summary>
        /// -1 marks a level never assigned; the VipLevel setter relies on it to skip the SDK call
        /// on the first assignment.
        /// </summary>
        private int viplevel = -1;
        private int rmbexp = 1;

        private static UserVip userVip;

        /// <summary>
        /// Non-empty rows of VIP.csv from the third row on, so index 0 is the first data row and
        /// the index equals the VIP level.
        /// </summary>
        private List<string> vipArray;
        /// <summary>
        /// Rows of VIPshow.csv from the third row on, kept in their positions; a blank row leaves a
        /// null slot.
        /// </summary>
        private string[] showArray;
        #endregion

        #region 属性
        public int Mallitemid1
		{
			get
			{
				return mallitemid1;
			}
			set
			{
				mallitemid1 = value;
			}
		}
		public int Mallitemid2
		{
			get
			{
				return mallitemid2;
			}
			set
			{
				mallitemid2 = value;
			}
		}
		public int Mallitemid3
		{
			get
			{
				return mallitemid3;
			}
			set
			{
				mallitemid3 = value;
			}
		}

        public string Last_Refresh_Time
        {
            get
            {
                return last_refresh_time;
            }
            set
            {
                last_refresh_time = value;
            }
        }

        public int Power
        {
            get
            {
                return power;
            }
            set
            {
                power = value;
            }
        }

        public int Coin
        {
            get
            {
                return coin;
            }
            set
            {
                coin = value;
            }
        }

        public int Slum
        {
            get
            {
                return slum;
            }
            set
            {
                slum = value;
            }
        }

        public int Bar
        {
            get
            {
                return bar;
            }
            set
            {
                bar = value;
            }
        }

        public int Maid
        {
            get
            {
                return maid;
            }
            set
            {
                maid = value;
            }
        }

        public int Tower
        {
            get
            {
                return tower;
            }
            set
            {
                tower = value;
            }
        }

        public int Checkin
        {
            get
            {
                return checkin;
            }
            set
            {
                checkin = value;
            }
        }

        public int Store_Refresh
        {
            get
            {
                return store_refresh;
            }
            set
            {
                store_refresh = value;
            }
        }

        public int Competition_Reroll
        {
            get
            {
                return competition_reroll;
            }
            set
            {
                competition_reroll = value;
            }
        }

        public int Compeition_Show
        {
            get
            {
                return competition_show;
            }
            set
            {
                competition_show = value;
            }
        }

        public int Costum_Suit
        {
            get
            {
                return costum_suit;
            }
            set
            {
                costum_suit = value;
            }
        }

        public int Desk
        {
            get
            {
                return desk;
            }
            set
            {
                desk = value;
            }
        }

        public int Mallitem1
        {
            get
            {
                return mallitem1;
            }
            set
            {
                mallitem1 = value;
            }
        }

        public int Mallitem2
        {
            get
            {
                return mallitem2;
            }
            set
            {
                mallitem2 = value;
            }
        }

        public int Mallitem3
        {
            get
            {
                return mallitem3;
            }
            set
            {
                mallitem3 = value;
            }
        }

        public int VipLevel
        {
            get
            {
                return viplevel;
            }
            set
            {
                // The SDK hears of a level up only when a level was already set and the new level
                // is nonzero and higher. For example, 2 to 3 calls it, while -1 to 3 or 3 to 2 do
                // not.
                if (viplevel != -1 && value != 0 && viplevel < value)
                {
                    SdkManage.SdkBridgeSame.VipLevelUpSDK(value);
                }
                viplevel = value;
                // The totals are recomputed on every assignment, even when the level is unchanged,
                // and become 0 if the level has no row.
                PlayerInfo.powerBuyTotal = GetTotalCount(power, viplevel);
                PlayerInfo.coinBuyTotal = GetTotalCount(coin, viplevel);
            }
        }

        public int RMBexp
        {
            get
            {
                return rmbexp;
            }
            set
            {
                rmbexp = value;
            }
        }

        public static UserVip Instance
        {
            get
            {
                // Created on first use; the constructor reads both CSV files at that moment.
                if (userVip == null)
                {
                    userVip = new UserVip();
                }
                return userVip;
            }
        }
        #endregion

        #region 构造函数
        private UserVip()
        {
            VipInit();
            VipShowInit();
        }
        #endregion

        #region 方法
        //初始VIP档位配置表
        private void VipInit()
        {
            string[] s = StreamTool.LoadStreamingText("VIP.csv");
            vipArray = new List<string>();
            // i holds the row count, which is 0 when the file could not be read, and j starts at 2
            // to skip the two header rows. Blank rows are dropped, so a blank row in the middle
            // shifts every later level down by one.
            for (int i = (s == null ? 0 : s.Length), j = 2; j < i; j++)
            {
                if (!string.IsNullOrEmpty(s[j]))
                {
                    vipArray.Add(s[j]);
                }
            }
        }
        /// <summary>
        /// 获得本档位商城购买特权次数
        /// </summary>
        /// <returns>The vip mall count.</returns>
        /// <param name="_mallId">Mall identifier.购买的商品ID</param>
        public int GetVipMallCount(int _mallId)
        {
            // Compares the goods id, as a string, with the three goods id columns of the current
            // level's row and returns the paired count. For example, if column 13 holds "2005" and
            // _mallId is 2005, column 14 is parsed. Any exception, such as level -1 or a short
            // row, gives 0.
            string id = _mallId.ToString();
            try
            {
                string[] s = (vipArray[viplevel]).Split(',');
                if (id.Equals(s[mallitemid1]))
                {
                    return FontTool.tryParse(s[mallitem1]);
                }
                else if (id.Equals(s[mallitemid2]))
                {
                    return FontTool.tryParse(s[mallitem2]);
                }
                else if (id.Equals(s[mallitemid3]))
                {
                    return FontTool.tryParse(s[mallitem3]);
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }
        //读取本档位道具可购买总数
        public int GetTotalCount(int str, int VIPLEVEL, int countadd = 0)
        {
            try
            {
                // countadd offsets the row, so a caller can read the entry for a level above
                // VIPLEVEL; an out-of-range row or column is caught and gives 0.
                string[] s = vipArray[VIPLEVEL + countadd].Split(',');
                // When the requested column is the row's last, its final character is removed
                // before parsing. For example, with nine fields and str 8, the power column is
                // last and loses one character.
                if (s.Length - 1 == str)
                {
                    string t = (string)s.GetValue(str);
                    return FontTool.tryParse(t.Remove(t.Length - 1, 1));
                }
                return FontTool.tryParse(s[str]);
            }
            catch
            {
                return 0;
            }
        }
        private void VipShowInit()
        {
            string[] s = StreamTool.LoadStreamingText("VIPshow.csv");
            // Three rows or fewer give an empty array; otherwise every row after the first two
            // gets a slot.
            int Length = ((s == null || s.Length <= 3) ? 0 : s.Length - 2);
            showArray = new string[Length];
            for (int i = 2; i < Length + 2; i++)
            {
                if (string.IsNullOrEmpty(s[i]))
                {
                    continue;
                }
                showArray[(i - 2)] = s[i];
            }
        }
        public string GetShowString(int VIPLEVEL)
        {
            // Returns the second field of the level's display row. There is no catch here, so a
            // level outside the array, or a null slot from a blank row, throws to the caller.
            string[] s = showArray[VIPLEVEL].Split(',');

            return s[1];
        }
        #endregion
    }
}
