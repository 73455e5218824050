/*
 * Holds the scene-name constants and drives the transition screen. Awake destroys or hides the
 * persistent player object, unloads unused assets and forces garbage collection. Start shows a
 * random tip, then starts a coroutine that loads the next scene asynchronously with activation
 * held back. Progress is drawn across ImgFlowerLoad images, 20 points per image, each faded in by
 * alpha. Past 0.9 the remainder is animated to 100 before activation is allowed.
 */
using Game.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScenceName
{
    public const string SNmain = ("GameMain");
    public const string SNinvat = ("GameInvi");
    public const string SNParty = ("GameCloth");
    public const string SNdecut = ("GameDebut");
    public const string SNdance = ("GameDance");
    public const string SNstart = ("GameStart");
    public const string SNrival = ("GameRivalOrDance");
    public const string SNoverdo = ("GameOver");
    public const string SNcreat = ("CreatSence");
    public const string SNcreac = ("CreatCloth");
    public const string SNenchant = ("GameEnchant");
    public const string SNlogin = ("GameLogin");
    public const string SNaddr = ("GameAddr");
    public const string SNNewName = ("GameNewName");
    public const string SNActive = ("GameActive");
    public const string SNMatch = ("GameMatch");
    public const string SNVoted = ("GameVoted");
}


public class OverdoLoad {
    public string ODLnextScenceName;
    public string ODLlastScenceName;
}

public class OverdoWhole : MonoBehaviour
{
    public Image[] ImgFlowerLoad;
    private GameStartLogic ODWinstance;
    private WaitForEndOfFrame ODWwaitFram = new WaitForEndOfFrame();
    private GameObjectDont GDobject;
    private List<string> ObjLostName = new List<string>();
    private int currFlowerLoad = 0;

    public static string[] content;

    void Awake()
    {
        Game.Sockets.HttpLoop.Instance.SetCamera(1);
        ODWinstance = GameStartLogic.Instance;
        AssetsBundleManage.Instance.RemoveRecAbundle();
        GDobject = GameObjectDont.GDInstance;

        if (GDobject != null && GDobject.NHDontObjectPlayer != null)
        {
            // Going to the main scene destroys the player object; any other scene only hides it.
            if (ODWinstance.loadNextScence() == ScenceName.SNmain)
            {
                Destroy(GDobject.NHDontObjectPlayer);
            }
            else
            {
                GDobject.NHDontObjectPlayer.SetActive(false);
            }
        }

        // Setting these array entries to null only clears the local arrays; the unload call below
        // frees assets that nothing references.
        Material[] materials = Resources.FindObjectsOfTypeAll<Material>();
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = null;
        }
        Sprite[] sprites = Resources.FindObjectsOfTypeAll<Sprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = null;
        }
        Texture[] textures = Resources.FindObjectsOfTypeAll<Texture>();
        for (int i = 0; i < textures.Length; i++)
        {
            textures[i] = null;
        }

        // 卸载无用的资源
        Resources.UnloadUnusedAssets();
        // Collecting, waiting for finalizers, then collecting again also reclaims objects released
        // by finalizers.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }

    void Start()
    {
        if (OverdoWhole.content == null)
        {
            OverdoWhole.content = Game.Tool.StreamTool.LoadStreamingText("Tips.txt");
        }

        if (OverdoWhole.content != null)
        {
            // Random.Range with int arguments excludes its max, so the index runs from 0 to Length
            // - 2; with a single line it returns 0.
            string tip = OverdoWhole.content[UnityEngine.Random.Range(0, OverdoWhole.content.Length - 1)];
            transform.parent.GetChild(2).GetComponent<Text>().text = tip;
        }

        StartCoroutine(OverDoWholeTE());
    }

    IEnumerator OverDoWholeTE()
    {
        int currentProgress = 0;
        int targetProgress = 0;
        AsyncOperation oper = SceneManager.LoadSceneAsync(ODWinstance.loadNextScence());
        // With activation held, progress stops at 0.9, which is why the loop tests for that value.
        oper.allowSceneActivation = false;
        while (oper.progress < 0.9f)
        {
            targetProgress = (int)(oper.progress * 100);
            while (currentProgress < targetProgress)
            {
                currentProgress++;
                // Each image covers 20 points, and its alpha is 0.3 + 0.7 times the filled
                // fraction. At progress 47 with currFlowerLoad 0, loadpro is 2.35: images 0 and 1
                // turn opaque, currFlowerLoad becomes 2, and image 2 gets alpha 0.3 + 0.35 * 0.7 ≈
                // 0.545.
                float loadpro = (currentProgress - 20 * currFlowerLoad) * 0.05f;
                Debug.Log(loadpro + "    " + currFlowerLoad);
                while (loadpro > 1)
                {
                    ImgFlowerLoad[currFlowerLoad].color = new Color(1f, 1f, 1f, 1f);
                    currFlowerLoad++;
                    loadpro -= 1;
                }
                ImgFlowerLoad[currFlowerLoad].color = new Color(1f, 1f, 1f, 0.3f + loadpro * 0.7f);
                yield return ODWwaitFram;
            }
            yield return null;
        }
        targetProgress = 100;
        // At 100 the index reaches 4 with loadpro exactly 1, so the bar needs at least five
        // images.
        currFlowerLoad = currentProgress / 20;
        while (currentProgress < targetProgress)
        {
            currentProgress++;
            float loadpro = (currentProgress - 20 * currFlowerLoad) * 0.05f;
            while (loadpro > 1)
            {
                ImgFlowerLoad[currFlowerLoad].color = new Color(1f, 1f, 1f, 1f);
                currFlowerLoad++;
                loadpro -= 1;
            }
            ImgFlowerLoad[currFlowerLoad].color = new Color(1f, 1f, 1f, 0.3f + loadpro * 0.7f);
            yield return ODWwaitFram;
        }
        // currScence runs before activation is allowed.
        ODWinstance.currScence();
        oper.allowSceneActivation = true;
    }
}
