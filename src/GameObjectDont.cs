/*
 * Keeps one manager object alive across scenes and exposes it through a static instance. Awake
 * records the instance, takes four layer transforms and a tip transform from its third child, and
 * hands them to UIViewWindows. PartModleDontDestroy keeps a player object across scenes and caches
 * its PartyPlayerDont until PartModleOnDestroy destroys and clears both. Mute sets the mute flag
 * on a named music source.
 */
using UnityEngine;

/// <summary>
/// 游戏Manager
/// </summary>
public class GameObjectDont : MonoBehaviour
{
    [SerializeField]
    Game.Tool.HttpInitCreat netWork;
    PartyPlayerDont playerDont;

    private GameObject NHdontObjectPlayer;


    /// <summary>
    /// Assigned unconditionally in Awake, so the last instance to wake wins.
    /// </summary>
    private static GameObjectDont GDinstance;
    public static GameObjectDont GDInstance { get { return GDinstance; } }

    public Game.Tool.HttpInitCreat HttpInitCreat { get { return netWork; } }
    public PartyPlayerDont PlayerDont { get { return playerDont; } }
    public GameObject NHDontObjectPlayer { get { return NHdontObjectPlayer; } }






    //dont   播放器
    public void PartModleDontDestroy(GameObject pObj)
    {
        DontDestroyOnLoad(pObj);
        NHdontObjectPlayer = pObj;
        // The object must carry a PartyPlayerDont; RenderMask then strips its camera's listener
        // and limits its culling.
        playerDont = NHdontObjectPlayer.GetComponent<PartyPlayerDont>();
        playerDont.RenderMask();
    }

    //show game
    public void PartModleOnDestroy()
    {
        if (NHdontObjectPlayer != null)
        {
            Destroy(NHdontObjectPlayer);
        }
        // Cleared even when nothing was held, so the getters return null afterwards.
        NHdontObjectPlayer = null;
        playerDont = null;
    }


    void Awake()
    {
        GDinstance = this;
        DontDestroyOnLoad(gameObject);
        Transform[] _layerGoArr = new Transform[4];
        // Expects child 2 to have at least six children: indices 1 to 4 become the layers and
        // index 5 the tip.
        Transform _trLayerBg = this.transform.GetChild(2);
        for (int i = 0; i < 4; i++)
        {
            _layerGoArr[i] = _trLayerBg.GetChild(i + 1);
        }

        UIViewWindows.CrearLayerLv();
        UIViewWindows.SetLayerLv(_layerGoArr);
        UIViewWindows.SetTip(_trLayerBg.GetChild(5));
    }

    public void DestroyExit()
    {
        Destroy(this.gameObject);
    }

    public void Mute(bool isShow)
    {
        // A missing AudioSource makes the mute assignment throw; the empty catch swallows that.
        try
        {
            // Searches active objects by name on each call; if none is found, nothing changes.
            GameObject sou = GameObject.Find("ISoundMusic");
            if (sou != null)
            {
                sou.GetComponent<AudioSource>().mute = isShow;
            }
        }
        catch
        {

        }
    }





}
