/*
 * Loads a shop CSV under AbundleShop and sorts its entries into display groups by item kind. The
 * constructor sets Path, runs the base StoreBilStreamIO and then StoreBilClothList, which reads
 * dicBil, so this order matters because the grouping works on whatever dicBil holds at that point.
 * Entries with an icon go into eight paired icon and StoreBil lists. Entries with no icon but a
 * matching Materia go into a material list, paired with a ninth StoreBil list.
 */
using System.Collections.Generic;
using Game.ModleMate;
using UnityEngine;
namespace Game.Modles.Shop
{
    public class StoreBilCompetition:StoreBilStream
    {
        /// <summary>
        /// iconList[g] and intList[g] run in parallel, so the k-th icon belongs to the k-th
        /// StoreBil in the same group.
        /// </summary>
        private List< List<IconModle>> iconList;
        /// <summary>
        /// Holds nine lists, where index 8 runs in parallel with mateList.
        /// </summary>
        private List<List<StoreBil>> intList;
        private List<Materia> mateList;

        public StoreBilCompetition(string path)
        {
            // For example, a path of "weekly" gives AbundleShop/weekly.csv.
            Path = string.Format("AbundleShop/{0}.csv", path);
            StoreBilStreamIO();
            StoreBilClothList();
        }
        void StoreBilClothList()
        {
            iconList = new List<List<IconModle>>();
            intList = new List<List<StoreBil>>();
            mateList = new List<Materia>();
            for (int i = 0; i < 8; i++)
            {
                iconList.Add(new List<IconModle>());
                intList.Add(new List<StoreBil>());
            }
            // The ninth list, index 8, takes the StoreBil rows for materials.
            intList.Add(new List<StoreBil>());
            // With no dicBil every list stays empty but non-null.
            if (dicBil != null)
            {
                List<int> keyList = new List<int>();
                List<StoreBil> storeBils = new List<StoreBil>();
                // keyList and storeBils are filled in step, so index i in one matches index i in
                // the other.
                foreach (KeyValuePair<int, StoreBil> item in dicBil)
                {
                    keyList.Add(item.Value.GoodsId);
                    storeBils.Add(item.Value);
                }
                int m_length = keyList.Count;
                Debug.Log(m_length);
                for (int i = 0; i < m_length; i++)
                {
                    int IconId = keyList[i];
                    // GoodsId is tried as an icon first, and only when no icon matches is it
                    // looked up as a material.
                    IconModle icon = IconRead.Intante.FindIconId(IconId);  
                    if (icon != null)
                    {
                        // Kind 1 goes to group 0, kind 3 to group 1, kind 4 to group 2 and kind 5
                        // to group 3. Kinds 6 and 31 share group 4, kind 7 goes to group 5 and
                        // kind 8 to group 6, while any other kind, including 2, goes to group 7.
                        switch (icon.kindId)
                        {
                            case 1:
                                iconList[0].Add(icon);
                                intList[0].Add(storeBils[i]);
                                break;
                            //配饰
                            case 3:
                                iconList[1].Add(icon);
                                intList[1].Add(storeBils[i]);
                                break;

                            case 4:
                                iconList[2].Add(icon);
                                intList[2].Add(storeBils[i]);
                                break;

                            case 5:
                                iconList[3].Add(icon);
                                intList[3].Add(storeBils[i]);;
                                break;

                            case 6:
                                iconList[4].Add(icon);
                                intList[4].Add(storeBils[i]);
                                break;
                            case 31:
                                iconList[4].Add(icon);
                                intList[4].Add(storeBils[i]);
                                break;
                            case 7:
                                iconList[5].Add(icon);
                                intList[5].Add(storeBils[i]);
                                break;
                            case 8:
                                iconList[6].Add(icon);
                                intList[6].Add(storeBils[i]);
                                break;
                            default:
                                {
                                    iconList[7].Add(icon);
                                    intList[7].Add(storeBils[i]);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        Materia materia = Singleton<MateriaStream>.Instance.GetMateria(IconId);
                        // Entries that are neither an icon nor a material are dropped.
                        if (materia != null)
                        {
                            mateList.Add(materia);
                            intList[8].Add(storeBils[i]);
                        }
                            
                    }
                }
            }
        }

        public List<IconModle> IconList(int index)
        {
            // Only groups 0 to 7 are accepted, and IntList(8) returns null as well, so the
            // material StoreBil rows in intList[8] are not returned by either method.
            if (index >= 0 && index < 8)
                return iconList[index];
            else
                return null;
        }
        public List<StoreBil> IntList(int index)
        {
            if (index >= 0 && index < 8)
                return intList[index];
            else
                return null;
        }
        /// <summary>
        /// The materials are kept in the same order as their StoreBil rows in intList[8].
        /// </summary>
        public List<Materia> MateList()
        {
            return mateList;
        }
    }
}
