/*
 * Loads ClothEffect.csv once into a map from cloth id to Effect and answers lookups for effect ids
 * and their positions. Init must be called before EftectIdTwo, which reads the map without a null
 * check; EFEftPartyPos instead returns an empty id when the map is missing. The read flag is
 * static, so only the first Init call fills the map.
 */
using Game.Tool;
using System.Collections.Generic;
using UnityEngine;

namespace Game.ModleMate
{
    public class EffectFile : Singleton<EffectFile>
    {
        /// <summary>
        /// 服装，特效
        /// </summary>
        private Dictionary<int, Effect> dicEffect;
        private static bool isRead = false;

        public EffectFile() { }

        /// <summary>
        /// 针对Eft_Cloth_000002，Eft_Body，Eft_Head
        /// </summary>
        /// <param name="clothID"></param>
        /// <param name="eftId1"></param>
        /// <param name="eftId2"></param>
        public bool EftectIdTwo(int clothID, out string eftId1, out string eftId2)
        {
            Effect tempEffect = null;
            bool getEffect = false;
            // Both outputs start as empty strings, which callers compare against string.Empty; the
            // result is true when at least one id is present.
            eftId1 = eftId2 = string.Empty;
            if (dicEffect.TryGetValue(clothID, out tempEffect))
            {
                if (!string.IsNullOrEmpty(tempEffect.EftEffectID))
                {
                    eftId1 = tempEffect.EftEffectID;
                    getEffect = true;
                }
                if (!string.IsNullOrEmpty(tempEffect.EftEffectID2))
                {
                    eftId2 = tempEffect.EftEffectID2;
                    getEffect = true;
                }
            }
            return getEffect;
        }

        public string EFEftPartyPos(int clothID, out float[] effectPos, int PartModleId = 0)
        {
            // Without a match the caller gets a zeroed three-value array, e.g. PartModleId 1 on a
            // cloth with no second id returns an empty id and {0,0,0}. A match hands out the
            // stored array itself, so changing it changes the table.
            effectPos = new float[3];
            Effect tempEffect = null;
            string effectId = string.Empty;
            if (dicEffect != null && dicEffect.TryGetValue(clothID, out tempEffect))
            {
                // Any PartModleId other than 0 or 1 returns an empty id.
                if (PartModleId == 0 && !string.IsNullOrEmpty(tempEffect.EftEffectID))
                {
                    effectId = tempEffect.EftEffectID;
                    effectPos = tempEffect.EftPartyPOS;
                }
                else if (PartModleId == 1 && !string.IsNullOrEmpty(tempEffect.EftEffectID2))
                {
                    effectId = tempEffect.EftEffectID2;
                    effectPos = tempEffect.EftDancePOS;
                }
            }
            return effectId;
        }

        public void Init()
        {
            if (!isRead)
            {
                // The flag is set before reading, so a failed or missing file is not read again.
                isRead = true;
                dicEffect = new Dictionary<int, Effect>();
                EffectRead();
            }
        }


        /// <summary>
        /// 读取ClothEffect.csv的特效配置信息
        /// </summary>
        private void EffectRead()
        {
            Debug.Log("特效配置文档");
            string[] effectSqt = StreamTool.LoadStreamingText("ClothEffect.csv");
            if (effectSqt == null)
            {
                return;
            }
            int ctid = effectSqt.Length;
            // Starts at 2 to skip two header rows. Columns are 0 cloth id, 2 first effect id, 3
            // second effect id, 4-6 first position and 7-9 second position; rows with a second id
            // need ten columns.
            for (int i = 2; i < ctid; i++)
            {
                if (string.IsNullOrEmpty(effectSqt[i]))
                    continue;

                string[] str = effectSqt[i].Split(',');
                if (str == null)
                    continue;

                // int.Parse throws on a non-numeric id, and the Add below throws on a duplicate
                // id; either stops the rest of the load.
                int id = int.Parse(str[0]);
                string effectId = str[2];//用于跟随Body特效
                float[][] effectPos = new float[2][];
                effectPos[0] = new float[3];
                effectPos[1] = new float[3];
                float temp = 0;
                // Position values stay 0 when the id is empty or a value does not parse.
                if (!string.IsNullOrEmpty(effectId))
                {
                    for (int j = 4; j < 7; j++)
                    {
                        float.TryParse(str[j], out temp);
                        effectPos[0][j - 4] = temp;
                    }
                }

                string effectId2 = str[3];//用于跟随Head的特效
                if (!string.IsNullOrEmpty(effectId2))
                {
                    for (int j = 7; j < 10; j++)
                    {
                        // The last column has its final character cut before parsing.
                        float.TryParse(j == 9 ? str[j].Remove(str[j].Length - 1, 1) : str[j], out temp);
                        effectPos[1][j - 7] = temp;

                    }
                }
                Effect effect = new Effect(id, effectId, effectId2, effectPos);
                dicEffect.Add(id, effect);

            }
        }
    }
}
