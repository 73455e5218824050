/*
 * Spawns, caches, moves and removes clothing particle effects under a parent transform, loading
 * their prefabs from asset bundles on disk. EffectFile supplies each cloth id's effect ids and
 * positions. AddClothEffect passes them to ECaddEffectCloth, which reuses an effect already in the
 * per-instance ECeffect cache or creates one through the static CreatEftInit. CreatEftInit loads
 * the shared bundles once, picks a bundle by the cloth number and keeps loaded bundles in the
 * static mEffectInfo until ClearEffect unloads them. Awake must run before any other instance
 * method, since it creates the cache and fetches EffectFile.
 */
using Game.ModleMate;
using Game.Tool;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public class EffectCloth : MonoBehaviour
{
    /// <summary>
    /// Maps first-column names from Effect_Abundl.csv to second-column bundle names, shared by all
    /// instances and filled once by LoadmEffectAbundle.
    /// </summary>
    static Dictionary<string, string> mEffectAbundle;

    private string ECeffectPath = "Effect/Eft_Par/Cloth/";
    /// <summary>
    /// Live effect objects keyed by effect id, so one id yields at most one object per component;
    /// RemoveEffect and EffectMovePosX work only on what is stored here.
    /// </summary>
    private Dictionary<string, GameObject> ECeffect;

    private EffectFile mEffectFile;
    public Transform ECtrans;

    public static void LoadmEffectAbundle()
    {
        // Runs once per process: a non-null map means the file was already read, even if that read
        // produced no rows.
        if (mEffectAbundle == null)
        {
            mEffectAbundle = new Dictionary<string, string>();
        }
        else
        {
            return;
        }
        string[] effectSqt = StreamTool.LoadStreamingText("Effect_Abundl.csv");//读取Mate和AB包名
        int ctid = effectSqt == null ? 0 : effectSqt.Length;//获取长度
        // Starts at 1 to skip the header row; a missing file gives a length of 0 and no loop.
        for (int i = 1; i < ctid; i++)//遍历
        {
            if (string.IsNullOrEmpty(effectSqt[i]))
                continue;

            string[] str = effectSqt[i].Split(',');
            string ABPath;
            // The first row for a name wins and later duplicates are ignored. Each row needs at
            // least two columns, and the final character of the second column is cut off before
            // storing.
            if (!mEffectAbundle.TryGetValue(str[0], out ABPath))
            {
                mEffectAbundle.Add(str[0], str[1].Remove(str[1].Length - 1, 1));
            }
        }//将名称存到字典
    }

    void Awake()
    {
        if (ECtrans == null)//如果没有设置父级
        {
            ECtrans = transform;//设置父级
        }

        mEffectFile = EffectFile.Instance;
        ECeffect = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// 结束后动作
    /// </summary>
    public void ECtransAction()
    {
        ECtrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// 移除特效
    /// </summary>
    /// <param name="clothId"></param>
    public void RemoveEffectCloth(int clothId)
    {
        string effectId1;
        string effectId2;
        // Both ids come back as empty strings when the cloth has none, and RemoveEffect skips
        // empty ids, so a cloth with only one effect removes just that one.
        if (mEffectFile.EftectIdTwo(clothId, out effectId1, out effectId2))
        {
            RemoveEffect(effectId1);
            RemoveEffect(effectId2);
        }
    }

    private void RemoveEffect(string id)
    {
        if (string.Empty != id && ECeffect.ContainsKey(id))
        {
            GameObject id0 = ECeffect[id];
            ECeffect.Remove(id);
            // The entry leaves the cache before Destroy, so a later AddClothEffect for the same id
            // builds a new object.
            Destroy(id0);
        }
    }

    /// <summary>
    /// 将特特效内容外移
    /// </summary>
    public void EffectMovePosX(int modle=0)
    {
        // Keys are copied to a list first so the loop reads the dictionary by key without
        // enumerating it.
        List<string> strckeys = new List<string>(ECeffect.Keys);
        int keyctid = strckeys.Count;
        Vector3 efpos;
        Transform efts;
        // The shift along world x depends on modle: 0 gives +0.89, 2 gives +0.41, 3 gives -0.41,
        // and 1 or any other value gives -0.91. Each call adds to the current position, so two
        // calls with modle 0 move effects 1.78 to the right.
        float postion = -0.91f;
        if (modle == 0)
        {
            postion = 0.89f;
        }else if (modle == 2)
        {
            postion = 0.41f;
        }else if (modle == 3)
        {
            postion = -0.41f;
        }


        for (int i = 0; i < keyctid; i++)
        {
            efts = ECeffect[strckeys[i]].transform;

            efpos = ECeffect[strckeys[i]].transform.position;
            efpos = new Vector3(efpos.x+ postion, efpos.y, efpos.z);
            efts.position = efpos;
        }
    }

    /// <summary>
    /// 通知加载特效
    /// </summary>
    /// <param name="clothId"></param>
    public void AddClothEffect(int clothId, float size = 1f, bool isActive = false)
    {
        string effectId = string.Empty;
        float[] effectPos = null;
        // Slot 0 gives the first effect id with its party position; an unknown cloth or an empty
        // id returns an empty string, which is skipped.
        effectId = mEffectFile.EFEftPartyPos(clothId, out effectPos);
        if (string.Empty != effectId)
        {
            ECaddEffectCloth(effectId, effectPos, size);
        }
        Debug.Log(clothId + "   " + effectId);
        // isActive also adds the second effect from slot 1 with its dance position, so one cloth
        // can show two effects at once.
        if (isActive)
        {
            effectId = mEffectFile.EFEftPartyPos(clothId, out effectPos, 1);
            if (string.Empty != effectId)
            {
                ECaddEffectCloth(effectId, effectPos, size);
            }
        }
    }

    /// <summary>
    /// 加载挂载特效
    /// </summary>
    /// <param name="pEffectId"></param>
    /// <param name="pEffectPos"></param>
    /// <param name="pSize"></param>
    private void ECaddEffectCloth(string pEffectId, float[] pEffectPos, float pSize = 1.0f)
    {
        Debug.Log("ECaddEffectCloth:   " + pEffectId);
        // A position needs x and y; its stored z is ignored and replaced by 285 or -285 depending
        // on whether this object is turned exactly 180 degrees around y.
        if (pEffectPos == null || pEffectPos.Length < 3)
        {
            return;
        }
        Vector3 efpos = new Vector3(pEffectPos[0], pEffectPos[1], transform.eulerAngles.y == 180 ? 285 : -285);
        // An id of "0" is treated as no effect.
        if (pEffectId == "0")
        {
            return;
        }

        GameObject getPart = null;//如果已经生成的以前的特效挂件
        // A cached object is reused and only rescaled, repositioned and reactivated, so calling
        // twice for the same id does not duplicate it.
        if (ECeffect.TryGetValue(pEffectId, out getPart))
        {
            Debug.Log("Get Effect");
            getPart.layer = 9;
            getPart.transform.localScale = new Vector3(pSize, pSize, pSize);
            getPart.transform.position = efpos;
            getPart.SetActive(true);
        }//如果缓存中能检查到，则将其显示
        else
        {//挂件特效预组件
            GameObject fECgo = CreatEftInit(pEffectId+".prefab");
            Debug.Log("fECgo");
            if (fECgo != null)//如果获取到模型
            {
                Debug.Log("has fECgo");

                fECgo.layer = 9;
                Transform goTrans = fECgo.transform;
                // Parent is set before scale and world position, so localScale is relative to
                // ECtrans and the world position lands exactly at efpos.
                goTrans.SetParent(ECtrans);
                goTrans.localScale = new Vector3(pSize, pSize, pSize);
                goTrans.position = efpos;

                ECeffect.Add(pEffectId, fECgo);
            }
        }//如果缓存中没有，则加载
    }

    /// <summary>
    /// Loaded bundles by file name, shared by all instances; LoadBundle reads this map but never
    /// writes it, so its callers add what it returns.
    /// </summary>
    private static Dictionary<string, AssetBundle> mEffectInfo = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Set once the three shared bundles have been requested, whether or not they loaded.
    /// </summary>
    private static bool isShare = false;
    static string path = null;
    private static AssetBundle LoadBundle(string value)
    {
        AssetBundle value1 = null;
        string key = value;
        if (!mEffectInfo.TryGetValue(key, out value1))
        {
            Debug.Log(path + value);
            // A copy under the persistent-data path takes precedence; otherwise the bundle is read
            // from the streaming-assets folder. path must already be set, which CreatEftInit does
            // before calling.
            if (System.IO.File.Exists(path + value))
            {
                value1 = AssetBundle.LoadFromFile(path + value);
            }
            else
            {
                string path_sequence_number = AssetsBundleManage.PATH_STREAMING_DATAPATH + "AbundEffect/" + key;
                Debug.Log(path_sequence_number);
                value1 = AssetBundle.LoadFromFile(path_sequence_number);
            }
        }
        return value1;
    }
    static void LoadShareEft()
    {
        if (!isShare)
        {
            // The three shared bundles are loaded before any effect bundle, and ClearEffect does
            // not unload them.
            AssetBundle val = LoadBundle("mateshare.unity3d");
            if (val != null)
            {
                mEffectInfo.Add("mateshare.unity3d", val);
            }
            AssetBundle val1 = LoadBundle("texshare.unity3d");
            if (val1 != null)
            {
                mEffectInfo.Add("texshare.unity3d", val1);
            }
            AssetBundle val2 = LoadBundle("shadershare.unity3d");
            if (val2 != null)
            {
                mEffectInfo.Add("shadershare.unity3d", val2);
            }
            isShare = true;
        }
    }

    public static GameObject CreatEftInit(string prefabName)
    {
        GameObject ret = null;
        if (path == null)
        {
            path = AssetsBundleManage.PATH_PERSISTENT_DATAPATH.Replace("file://", string.Empty) + "AbundEffect/";
        }
        LoadShareEft();
        bool isclothEft = prefabName.StartsWith("Eft_Cloth_");
        AssetBundle tempBundle = null;
        string name = null;
        if (isclothEft)
        {
            int id = 0;
            // Example: Eft_Cloth_000502.prefab splits into Eft, Cloth and 000502.prefab; the third
            // part parses to 502, so the bundle is clotheft2.unity3d (502 / 250 = 2 in integer
            // division). An unparsable or zero number falls back to clotheft0.unity3d.
            string[] str = prefabName.Split(new char[2] { '_', ',' });
            int.TryParse((string)str[2].Replace(".prefab", string.Empty), out id);
            Debug.Log(str[2] + "   " + id);
            if (id == 0)
            {
                isclothEft = false;
            }
            else
            {
                name = "clotheft" + id / 250 + ".unity3d";
                tempBundle = LoadBundle(name);
            }
        }
        if (!isclothEft)
        {
            name = "clotheft0.unity3d";
            tempBundle = LoadBundle(name);
        }
        Debug.Log("特效：：:" + tempBundle);
        if (tempBundle != null)
        {
            AssetBundle value = null;
            // Stored only on first load; later LoadBundle calls for this name return the stored
            // bundle instead of reading the file again.
            if (!mEffectInfo.TryGetValue(name, out value))
            {
                mEffectInfo.Add(name, tempBundle);
            }
            Debug.Log("特效：：:" + prefabName);
            GameObject pretab = tempBundle.LoadAsset<GameObject>(prefabName);
            // If the bundle lacks the prefab, LoadAsset returns null and Instantiate throws.
            ret = Instantiate(pretab);
        }
        return ret;
    }
    public static void ClearEffect()
    {
                // Effect bundles are unloaded together with their loaded assets. Shared bundles
                // are skipped but still dropped from the map, and isShare stays true, so
                // LoadShareEft does not add them back.
                foreach (KeyValuePair<string, AssetBundle> v in mEffectInfo)
        {
            if (!v.Key.Contains("share.unity3d"))
            {
                v.Value.Unload(true);
            }
        }
        mEffectInfo.Clear();
    }

    void OnDestroy()
    {
        // Only the cache is cleared here; the effect objects themselves follow the lifetime of
        // their parent.
        if (ECeffect == null)
            return;
        ECeffect.Clear();
    }
}
