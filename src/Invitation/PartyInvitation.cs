/*
 * Keeps an ordered list of dance entries for a party, looked up by ID from the DanceMgr singleton
 * and added without duplicates. PIaddDance puts an entry at the end or at the front. DanceUserGet
 * and PIPartyCount read the list by position, and AddTaskName sets a display name on a listed
 * entry. PIPartyNature turns a nature keyword into localized text.
 */
namespace Invitation
{
    using System.Collections.Generic;
    using Game.ModleMate;
    public class PartyInvitation
    {
        /// <summary>
        /// List用于处理已经添加的舞蹈，避免再次搜索数据
        /// </summary>
        private List<IDanceType> listPrtyDance;
        DanceMgr mDanceMgr;
        Dance mCurrSelect;
        
        /// <summary>
        /// 初始化舞会数据
        /// </summary>
        public PartyInvitation()
        {
            listPrtyDance = new List<IDanceType>();
        }
        /// <summary>
        /// Casts the entry to Dance, so every entry read here must be a Dance. A position outside
        /// 0..PIPartyCount−1 makes the List indexer throw.
        /// </summary>
        public Dance DanceUserGet(int value)
        {
            return (Dance)listPrtyDance[value];
        }
        /// <summary>
        /// 参加舞会的人数
        /// </summary>
        public int PIPartyCount { get { return listPrtyDance.Count; } }
        /// <summary>
        /// 清空数据List
        /// </summary>
        public void DanceUserListClear()
        {
            listPrtyDance.Clear();
        }
        /// <summary>
        /// 添加所选舞蹈
        /// </summary>
        /// <param name="danceId"></param>
        public void PIaddDance(string danceId,int index = 1)
        {
            // An ID already in the list is ignored before any lookup, so adding the same ID twice
            // keeps its first position.
            if (IsPartyDance(danceId))
            {
                return;
            }
            mDanceMgr = Singleton<DanceMgr>.Instance;
            IDanceType currSelect = mDanceMgr.DanceTypeGet(danceId);
            // IDs that DanceMgr cannot resolve are skipped. An index of 1 appends and 0 puts the
            // entry first; any other value adds nothing.
            if(currSelect != null)
            {
               if(index == 1)
                {
                    listPrtyDance.Add(currSelect);
                }
               else if(index == 0)
                {
                    listPrtyDance.Insert(0, currSelect);
                }
            }
        }
        private bool IsPartyDance(string danceId)
        {
            int length = listPrtyDance.Count;
            for (int i = 0; i < length; i++)
            {
                // Compares IDs with ==, which for strings matches exact text, so "a1" and "A1"
                // count as different dances.
                if (listPrtyDance[i].ID == danceId)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 为AI添加不同人名
        /// </summary>
        /// <param name="danceId"></param>
        public void AddTaskName(string danceId, string name)
        {
            int length = listPrtyDance.Count;
            for (int i = 0; i < length; i++)
            {
                // Only the first entry with this ID is renamed, and the entry must be a Dance. An
                // ID not in the list changes nothing.
                if (listPrtyDance[i].ID == danceId)
                {
                    ((Dance)listPrtyDance[i]).TaskName = name;
                    break;
                }
            }
        }
        /// <summary>
        /// 鉴别参加人员舞会
        /// </summary>
        /// <param name="pNature"></param>
        /// <returns></returns>
        public string PIPartyNature(string pNature)
        {
            // The match is case-sensitive: "sexy" maps to key "20109", while "Sexy" or any unknown
            // keyword returns an empty string.
            switch (pNature)
            {
                case "sexy":
                    return Singleton<Language>.Instance.Get("20109");
                case "pure":
                    return Singleton<Language>.Instance.Get("20110");
                case "lively":
                    return Singleton<Language>.Instance.Get("20111");
                case "grace":
                    return Singleton<Language>.Instance.Get("20112");
                case "gorgeous":
                    return Singleton<Language>.Instance.Get("20113");
                case "simple":
                    return Singleton<Language>.Instance.Get("20114");
                case "mature":
                    return Singleton<Language>.Instance.Get("20115");
                case "lovely":
                    return Singleton<Language>.Instance.Get("20116");
                case "warm":
                    return Singleton<Language>.Instance.Get("20117");
                case "cool":
                    return Singleton<Language>.Instance.Get("20118");
                default:
                    return string.Empty;
            }

        }
    }
}
