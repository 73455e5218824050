/*
 * Loads sprites and builds two-texture materials from Unity AssetBundles, keeping every loaded
 * bundle in sprDic under its relative path so later requests reuse it. Each load first looks for
 * the bundle file under the persistent data folder and falls back to the streaming assets folder
 * when that file is absent. SaveCurrDontAbundle records which cached bundles are currently in use,
 * and RemoveRecAbundle then unloads every other cached bundle, so the first must run before the
 * second for in-use bundles to survive. Material loaders pair an RGB texture with an alpha texture
 * on one shared shader.
 */
using Game.ModleMate;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 因只发布android所以读取AB包以android读取为标准
/// 将资源分包 目的是优化游戏内存释放资源 
/// 资源缓存 称为持久性路径 但此资源包是静态的 
/// </summary>

public class AssetsBundleManage : Singleton<AssetsBundleManage>
{
    /// <summary>
    //由于存在增量更新 将更新的资源放在此路径下读取
    /// </summary>
    public static string PATH_PERSISTENT_DATAPATH
    {
        get { return "file://" + Application.persistentDataPath + "/"; }
    }
    /// <summary>
    /// 资源在初始版本已经内降压在android下的默认加载路径 read-only
    /// </summary>
    public static string PATH_STREAMING_DATAPATH
    {
        get
        {
            return Application.streamingAssetsPath + "/";
        }
    }
    //当前加载的资源的路径
    private string mDataPath;
    //场景默认包
    private Dictionary<string, AssetBundle> sprDic;

    //当前正在使用资产
    private Dictionary<string, AssetBundle> currAssestDic;

    #region 常量
    /// <summary>
    /// PERFUME is a sprite name served from Resources instead of a bundle; RGM and ALPLA are
    /// suffixes appended to asset names; MAIN and ALPLATEX are the shader texture properties they
    /// are assigned to.
    /// </summary>
    public const string PERFUME = "Perfume";
    public const string RGM = "_RBG";
    public const string ALPLA = "_Alpla";
    public const string MAIN = "_MainTex";
    public const string ALPLATEX = "_AlphaTex";
    #endregion
    /// <summary>
    /// 移除未使用资源
    /// </summary>
    public void RemoveRecAbundle()
    {
        // Keys are collected and removed after the loop, because removing from sprDic while
        // enumerating it would throw InvalidOperationException.
        Queue<string> deleteIDs = new Queue<string>();
        if (sprDic != null)
        {
            AssetBundle ab;

            foreach (KeyValuePair<string, AssetBundle> keyv in sprDic)
            {
                // A bundle is unloaded only when it is non-null and absent from currAssestDic; if
                // currAssestDic was never created, every non-null bundle is unloaded. Unload(true)
                // also destroys assets already loaded from it, so sprites and textures taken from
                // that bundle stop rendering.
                if (keyv.Value != null && (currAssestDic == null || !currAssestDic.TryGetValue(keyv.Key, out ab)))
                {
                    keyv.Value.Unload(true);
                }
                else
                {
                    // Null entries and in-use entries stay in sprDic.
                    Debug.Log("当前AssetBundle不能被卸载 ： " + keyv.Key);
                    continue;
                }
                deleteIDs.Enqueue(keyv.Key);
            }
            int number = deleteIDs.Count;
            for (int i = 0; i < number; ++i)
            {
                sprDic.Remove(deleteIDs.Dequeue());
            }
            Debug.Log("当前未被使用的AssetBundle卸载完成...");
            // Runs after the dictionary is trimmed so assets no longer referenced anywhere are
            // released as well.
            Resources.UnloadUnusedAssets();
        }
    }
    /// <summary>
    /// 保存当前实例化的不卸载资源
    /// </summary>
    /// <param name="listCurr"></param>
    public void SaveCurrDontAbundle(List<ClothModle> listCurr )
    {
        // The in-use set is rebuilt from scratch on every call, so bundles recorded by a previous
        // call are no longer protected.
        if (currAssestDic == null)
            currAssestDic = new Dictionary<string, AssetBundle>();
        currAssestDic.Clear();
        int count = listCurr ==null?0: listCurr.Count;
        string path = string.Empty;
        AssetBundle ab;
        // Runs two extra iterations for the icon bundles: with count 3, i = 3 gives
        // icon001.unity3d and i = 4 gives icon002.unity3d under AbundleCloth/ClothPart/.
        for (int i = 0; i < count+2; i++)
        {
            if (i>= count)
            {
                path = string.Format("{0}icon00{1}.unity3d", "AbundleCloth/ClothPart/",i- count+1);
            }
            else
            {
                Debug.Log(listCurr[i].CCDType);
                // Type 35 parts are looked up as NPC bundles by CCDmasterPartModleId; other parts
                // use AbundleName unchanged, matching the keys LoadAbundleCloth caches.
                if (listCurr[i].CCDType!=35)
                    path = "AbundleCloth/ClothPart/" + listCurr[i].AbundleName;
                else
                {
                    path = string.Format("{0}{1}{2}", "AbundleNPC/", listCurr[i].CCDmasterPartModleId , ".unity3d");
                    Debug.Log(path);
                }
            }
            if (string.IsNullOrEmpty(path)) continue;
            // Only bundles already cached in sprDic are recorded; a path that was never loaded is
            // skipped, and a repeated path is added once.
            if (!currAssestDic.TryGetValue(path, out ab) && sprDic.TryGetValue(path, out ab))
            {
                currAssestDic.Add(path, ab);
            }
        }
        
    }

    /// <summary>
   /// 创建AB包
   /// </summary>
    private void CreatAbundle()
    {
        // sprDic is created only on the first call, while mDataPath is still unset; after that
        // mDataPath is never empty, so the cache is kept.
        if (string.IsNullOrEmpty(mDataPath))
        {
            sprDic = new Dictionary<string, AssetBundle>();         
        }
        // Resets the base path to the persistent folder on every call, so a fallback to streaming
        // assets lasts for one load only.
        mDataPath = AssetsBundleManage.PATH_PERSISTENT_DATAPATH.Replace("file://", string.Empty);

    }
    /// <summary>
    /// Returns the sprite _Name from the bundle at path, loading and caching the bundle on a miss,
    /// and when an Image is given assigns the sprite and activates its GameObject.
    /// </summary>
    private Sprite LoadRecAbundle(Image _Img, string path, string _Name)
    {
        Sprite sp = null;
        AssetBundle ab;
        if (_Name == PERFUME)
        {
            sp = Resources.Load<Sprite>("AbundleCloth/Perfume");
        }
        else
        {
            CreatAbundle();
            if (sprDic.TryGetValue(path, out ab))
            {
                sp = ab.LoadAsset<Sprite>(_Name);
            }else
            {
                try
                {
                    // Missing from the persistent folder means the bundle shipped with the build,
                    // so the streaming assets folder is tried instead.
                    if (!File.Exists(mDataPath + path))
                    {
                        mDataPath = AssetsBundleManage.PATH_STREAMING_DATAPATH;
                    }
                    Debug.Log(mDataPath + path);
                    ab = AssetBundle.LoadFromFile(mDataPath + path);
                    if (ab != null)
                    {                
                        // Only successful loads are cached, so a failed path is attempted again on
                        // the next request.
                        sprDic.Add(path, ab);
                    }

                }
                catch (Exception e)
                {
                    // On an exception ab keeps its value from the failed TryGetValue, so no sprite
                    // is loaded and null is returned.
                    Debug.Log( e.Message);
                }
                if (ab != null)
                    sp = ab.LoadAsset<Sprite>(_Name);
            }
        }

        // The image is left untouched when no sprite was found.
        if (_Img != null && sp != null)
        {
            _Img.sprite = sp;
            if (!_Img.gameObject.activeSelf)
            {
                _Img.gameObject.SetActive(true);
            }
        }
        
        return sp;
    }
    /// <summary>
    /// 保存AB包 为保存 不卸载资源使用 用于人物资源保存
    /// </summary>
    /// <param name="path"></param>
    /// <param name="isPerission"></param>
    /// <returns></returns>
    private AssetBundle LoadRecAbundleSave(string path, bool isPerission = false)
    {
        CreatAbundle();
        Debug.Log(path);
        AssetBundle ab;
        if (!sprDic.TryGetValue(path, out ab))
        {
            Debug.Log(path);
            Debug.Log(mDataPath + path);
            if (!File.Exists(mDataPath + path))
            {
                mDataPath = AssetsBundleManage.PATH_STREAMING_DATAPATH;
            }
            Debug.Log(mDataPath + path);
            ab = AssetBundle.LoadFromFile(mDataPath + path);
            if (ab != null)
            {
                sprDic.Add(path, ab);
            }
        }
        return ab;
    }
    /// <summary>
    /// 加载头像
    /// </summary>
    /// <param name="_pic"></param>
    /// <returns></returns>
    public Sprite LoadAbundleNpcPic(string _pic)
    {

        int pic;
        int.TryParse(_pic, out pic);
        // An unparsable or zero id maps to bundle 4000000.
        if (pic == 0)
        {
            pic = 4000000;
        }
        else
        {
            // Ids are grouped in blocks of 20 and the bundle is named after the next block
            // boundary: 4000025 gives (25/20 + 1) * 20 + 4000000 = 4000040, and 4000000 gives
            // 4000020.
            pic = ((pic - 4000000) / 20 + 1) * 20 + 4000000;
        }
        Sprite sp = LoadRecAbundle(null, "AbundlePic/" + pic + ".unity3d", _pic);
        if (sp == null)
        {
            // When the id's sprite is missing, the sprite "special npc_2" from bundle 4000000 is
            // used instead.
            sp = LoadRecAbundle(null, "AbundlePic/" + 4000000 + ".unity3d", "special npc_2");
        }
        return sp;
    }
    /// <summary>
    /// 加载商城图片
    /// </summary>
    /// <param name="_image"></param>
    /// <returns></returns>
    public Sprite LoadAbundleShopImage(string _image)
    {
        Sprite sp = LoadRecAbundle(null, "AbundleShop/posters.unity3d", _image);
        return sp;
    }

    public Sprite LoadAbundleCG(string _image)
    {
        Sprite sp = LoadRecAbundle(null, "AbundleCG/cgbundle.unity3d", _image);
        return sp;
    }
    public Sprite LoadAbundleNpcStand(string _pic,string _top= null)
    {
        // The bundle always comes from _pic; _top only changes the sprite name, giving _pic +
        // _top.
        string path = string.Format("{0}{1}{2}", "AbundleNPC/", _pic, ".unity3d");
        Debug.Log(path);
        if (string.IsNullOrEmpty(_top))
            return LoadRecAbundle(null, path, _pic);
        else
            return LoadRecAbundle(null, path, _pic + _top);
    }
    /// <summary>
    /// 加载左上角图标图片
    /// </summary>
    /// <param name="bundle"></param>
    /// <param name="name"></param>
    /// <param name="suitid"></param>
    /// <returns></returns>
    public Material LoadAbundleIcon(string bundle, string name, int suitid)
    {
        string _path ;
        Shader shader = GetsShaderTest();
        // Suit 110 loads from the suit folder with .unity3d appended; otherwise the bundle name is
        // used as given, with no extension added.
        if (suitid == 110)
        {
            _path = "AbundleSuit/" + bundle + ".unity3d";
        }
        else
        {
            _path = "AbundleIcon/" + bundle;
        }
        Debug.Log(_path + name);
        AssetBundle ab = LoadRecAbundleSave(_path, false);        
        Material mate = new Material(shader);
        // For name "a" the textures are "a_RBG" and "a_Alpla".
        mate.SetTexture(MAIN, ab.LoadAsset<Texture>(name + RGM));
        mate.SetTexture(ALPLATEX, ab.LoadAsset<Texture>(name + ALPLA));
        return mate;
    }

    /// <summary>
    /// 加载人物材质
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public Material LoadAbundleCloth(string bundleName, string name)
    {
        Shader shader = GetsShaderTest();
        // The bundle is loaded and cached before the Perfume check, so a Perfume request still
        // caches the bundle and then returns null.
        AssetBundle ab = LoadRecAbundleSave("AbundleCloth/ClothPart/" + bundleName, true);
        if (PERFUME == name)
        {
            return null;
        }

        Texture t = ab.LoadAsset<Texture>(name + RGM);
        Texture t2 = ab.LoadAsset<Texture>(name + ALPLA);
        // No material is built unless both the RGB and the alpha texture exist.
        if (t == null || t2 == null)
        {
            return null;
        }

        Material _tem_color = new Material(shader);
        _tem_color.SetTexture(MAIN, t);
        _tem_color.SetTexture(ALPLATEX, t2);
        return _tem_color;
    }
    /// <summary>
    /// 加载NPC模型材质
    /// </summary>
    /// <param name="_pic"></param>
    /// <param name="_top"></param>
    /// <returns></returns>
    public Material LoadAbundleNpcMateStand(string _pic, string _top = null)
    {
        Shader shader = GetsShaderTest();
        string path = "AbundleNPC/" + _pic + ".unity3d";
        AssetBundle ab = LoadRecAbundleSave(path, false);
        Material _tem_color = new Material(shader);
        if (!string.IsNullOrEmpty(_top))
        {
            _tem_color.SetTexture(MAIN, ab.LoadAsset<Texture>(_pic + _top + RGM));
            Texture t2 = ab.LoadAsset<Texture>(_pic + _top + ALPLA);
            // With _pic "n1" and _top "_2" the RGB texture is "n1_2_RBG"; the alpha is
            // "n1_2_Alpla", or "n1_0_Alpla" when that one is absent.
            if (t2 == null)
                t2 = ab.LoadAsset<Texture>(_pic + "_0" + ALPLA);
            _tem_color.SetTexture(ALPLATEX, t2);
        }
        else
        {
            _tem_color.SetTexture(MAIN, ab.LoadAsset<Texture>(_pic + RGM));
            _tem_color.SetTexture(ALPLATEX, ab.LoadAsset<Texture>(_pic + ALPLA));
        }

        return _tem_color;
    }
    /// <summary>
    /// 加载背景材质
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public Material LoadAbundleMateBack(string bundleName, string name)
    {

        Shader shader = GetsShaderTest();
        Material _tem_color = new Material(shader);
        string path; string alpla = string.Empty;
        // Names containing "100" are split on '_': the bundle is the first part, and an alpha
        // texture is used only when there are exactly two parts and the second is not "1".
        // "1001_2" loads AbundleBack/1001.unity3d with alpha "1001_2_Alpla"; "1001_1" gets none.
        // Texture names always use the full name.
        if (name.Contains("100"))
        {
            string[] sPath = name.Split('_');
            path = sPath[0];
            if (sPath.Length == 2 && sPath[1] != "1") alpla = sPath[1];
        }
        else
        {
            path = name;
        }
        AssetBundle ab = LoadRecAbundleSave("AbundleBack/" + path + ".unity3d", false);
        _tem_color.SetTexture(MAIN, ab.LoadAsset<Texture>(name + RGM));
        if (string.IsNullOrEmpty(alpla))
            _tem_color.SetTexture(ALPLATEX, null);
        else
            _tem_color.SetTexture(ALPLATEX, ab.LoadAsset<Texture>(name + ALPLA));

        return _tem_color;
    }
    /// <summary>
    /// 加载背景图片
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public Sprite LoadAbundleBack(string bundleName, string name)
    {
        string path;
        // Same bundle naming rule as LoadAbundleMateBack, but the bundle is read from
        // AbundleCloth/AbundleBack/.
        if (name.Contains("100"))
        {
            path = name.Split('_')[0];
        }
        else
        {
            path = name;
        }
        path = path + ".unity3d";

        return LoadRecAbundle(null, "AbundleCloth/AbundleBack/" + path, name);
    }
   /// <summary>
   /// 获取当前材质 允许Alpla材质
   /// </summary>
   /// <returns></returns>
    private Shader GetsShaderTest()
    {
        // The shader is looked up once and reused by every material; Shader.Find returns null when
        // the shader is not included in the build.
        if (shader == null)
        {
            shader = Shader.Find("Test/AlphaTex");
        }

        return shader;
    }
    private Shader shader;
}
