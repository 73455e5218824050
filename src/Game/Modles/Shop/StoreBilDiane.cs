/*
 * Builds a per-category store catalogue from the CSV at AbundleShop/{path}.csv. The constructor
 * sets Path, runs the inherited stream load, and then sorts every loaded entry into buckets.
 * Entries whose GoodsId matches an icon go into one of eight clothing buckets. Entries that match
 * a material go into a ninth bucket. Callers fetch buckets by index through IconList, IntList and
 * MateList.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.ModleMate;


namespace Game.Modles.Shop
{
    public class StoreBilDiane : StoreBilStream
    {
        //冒险者1、裙子2、袜子3、鞋子4、饰品5、眼镜6、杂项7、背景8、美工材料9
        private List<List<IconModle>> iconList;
        /// <summary>
        /// Nine buckets of store entries. Bucket k for k in 0..7 lines up item for item with
        /// iconList[k], and bucket 8 lines up with mateList.
        /// </summary>
        private List<List<StoreBil>> intList;
        private List<Materia> mateList;

        /// <summary>
        /// Path must be set before StoreBilStreamIO, and classification must come after it, because
        /// StoreBilClothList reads the inherited dicBil.
        /// </summary>
        public StoreBilDiane(string path) {
            Path = string.Format("AbundleShop/{0}.csv", path);
            StoreBilStreamIO();
            StoreBilClothList();
        }

        private void StoreBilClothList()
        {
            iconList = new List<List<IconModle>>();
            intList = new List<List<StoreBil>>();
            mateList = new List<Materia>();

            // Eight clothing buckets for both lists. The extra intList bucket added next holds
            // materials, so intList has nine buckets and iconList has eight.
            for (int i = 0; i < 8; i++)
            {
                iconList.Add(new List<IconModle>());
                intList.Add(new List<StoreBil>());
            }

            intList.Add(new List<StoreBil>());

            //分类
            if (dicBil != null)
            {
                List<int> storeId = new List<int>();
                List<StoreBil> list = new List<StoreBil>();

                // GoodsId values and entries are collected in the same order, so storeId[i] and
                // list[i] always describe the same entry.
                foreach (var key in dicBil)
                {
                    storeId.Add(key.Value.GoodsId);
                    list.Add(key.Value);
                }

                int count = storeId.Count;
                Debug.Log(count);

                for (int i = 0; i < count; i++)
                {
                    int aldoId = storeId[i];
                    // Icons take priority. A GoodsId is looked up as a material only when no icon
                    // has that id.
                    IconModle iconModle = IconRead.Intante.FindIconId(aldoId);

                    if (iconModle != null)
                    {
                        switch (iconModle.kindId)
                        {
                            // kindId is mapped to a bucket: 1→0, 3→1, 4→2, 5→3, 6 and 31→4, 7→5,
                            // 8→6, and any other kind→7. For example, an icon with kindId 31
                            // shares bucket 4 with kindId 6.
                            case 1:
                                iconList[0].Add(iconModle);
                                intList[0].Add(list[i]);
                                break;

                            case 3:
                                iconList[1].Add(iconModle);
                                intList[1].Add(list[i]);
                                break;

                            case 4:
                                iconList[2].Add(iconModle);
                                intList[2].Add(list[i]);
                                break;

                            case 5:
                                iconList[3].Add(iconModle);
                                intList[3].Add(list[i]);
                                break;

                            case 6:
                                iconList[4].Add(iconModle);
                                intList[4].Add(list[i]);
                                break;
                            case 31:
                                iconList[4].Add(iconModle);
                                intList[4].Add(list[i]);
                                break;

                            case 7:
                                iconList[5].Add(iconModle);
                                intList[5].Add(list[i]);
                                break;

                            case 8:
                                iconList[6].Add(iconModle);
                                intList[6].Add(list[i]);
                                break;

                            default:
                                iconList[7].Add(iconModle);
                                intList[7].Add(list[i]);
                                break;
                        }
                    }
                    else {
                        // An entry that matches neither an icon nor a material is left out of
                        // every bucket.
                        Materia materiaMode = Singleton<MateriaStream>.Instance.GetMateria(aldoId);

                        if (materiaMode != null)
                        {
                            mateList.Add(materiaMode);
                            intList[8].Add(list[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Valid indexes are 0 to 7. Any other index returns null instead of throwing.
        /// </summary>
        public List<IconModle> IconList(int index) {
            if (index >= 0 && index < 8) {
                return iconList[index];
            }

            return null;
        }

        /// <summary>
        /// Accepts 0 to 8, one more than IconList, because index 8 is the material bucket.
        /// </summary>
        public List<StoreBil> IntList(int index) {
            if (index >= 0 && index <= 8) {
                return intList[index];
            }

            return null;
        }
        public List<Materia> MateList() {
            return mateList;
        }
    }
}
