/*
 * Collects dance scores per nature and holds the game's single start-up object. EnterDance maps
 * nature names to NatureEnum scores, keeping the first score for each nature, and stores star
 * counts in a ten-slot array. NatureScoreClear nulls both collections, and each is rebuilt on its
 * next write. GameStartLogic is created on first access through Instance or StartParty. Its
 * constructor sets up the party cache, the OverdoLoad scene record and a PartyInvitation, and
 * calls SoundMusic.Creat. Scene changes go through LoadScence, which moves the pending scene name
 * to the previous one before recording the new one.
 */
using Game.Tool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Game.ModleMate;
using Invitation;

public class EnterDance
{
    Dictionary<NatureEnum, int> nature_Score_Dic;
    int[] nature_Flower_Array;
    public EnterDance()
    {
        nature_Score_Dic = new Dictionary<NatureEnum, int>();
        nature_Flower_Array = new int [10];
    }

    /// <summary>
    /// 获取属性对应分数集合
    /// </summary>
    public Dictionary<NatureEnum, int> Nature_Score_Dic { get { return nature_Score_Dic; } }

    /// <summary>
    /// 属性对应星星个数
    /// </summary>
    public int[] Nature_Flower_Array { get {
            if (nature_Flower_Array == null)
            {
                nature_Flower_Array = new int[10];
            }
            return nature_Flower_Array;
        } }


    /// <summary>
    /// 加入属性及分数
    /// </summary>
    /// <param name="nature">属性</param>
    /// <param name="score">分数</param>
    public void NatureScore(string nature, int score)
    {
        // Only the first score for each nature is kept. Later calls for the same nature are
        // ignored, and so are unknown names, which map to CENnull.
        if (nature_Score_Dic == null)
        {
            nature_Score_Dic = new Dictionary<NatureEnum, int>();
        }
        NatureEnum enum_Nature = (NatureEnum)NatureIndex(nature);
        if (enum_Nature != NatureEnum.CENnull
            && !nature_Score_Dic.ContainsKey(enum_Nature))
        {
            nature_Score_Dic.Add(enum_Nature, score);
        }

    }

    /// <summary>
    /// Maps lowercase nature names to their enum value as an int. Any other string, including the
    /// same name in a different case, yields CENnull.
    /// </summary>
    public static int NatureIndex(string nature)
    {
        NatureEnum enumNature;
        switch (nature)
        {
            case "sexy":
                enumNature = NatureEnum.cNEsexy;
                break;
            case "simple":
                enumNature = NatureEnum.cNEsimple;
                break;
            case "pure":
                enumNature = NatureEnum.cNEpure;
                break;
            case "lively":
                enumNature = NatureEnum.cNElively;
                break;
            case "grace":
                enumNature = NatureEnum.cNEgrace;
                break;
            case "gorgeous":
                enumNature = NatureEnum.cNEgorgeous;
                break;
            case "mature":
                enumNature = NatureEnum.cNEmature;
                break;
            case "warm":
                enumNature = NatureEnum.cNEwarm;
                break;
            case "cool":
                enumNature = NatureEnum.cNEcool;
                break;
            case "lovely":
                enumNature = NatureEnum.cNElovely;
                break;
            default:
                enumNature = NatureEnum.CENnull;
                break;
        }
        return (int)enumNature;
    }


    /// <summary>
    /// 对应属性星级评价
    /// </summary>
    /// <param name="num">星级</param>
    /// <param name="index">属性索引值</param>
    public void NatureFlower(int num, int index)
    {
        // Negative indices are not guarded and throw. After NatureScoreClear the
        // Nature_Flower_Array getter recreates the array.
        if (index >= Nature_Flower_Array.Length)
        {
            return;
        }
        nature_Flower_Array[index] = num;
    }


    /// <summary>
    /// 返回属性对应的分数
    /// </summary>
    /// <param name="nature">属性</param>
    /// <returns>对应分数，不存在返回0</returns>
    public int NatureScore(NatureEnum nature)
    {
        // Returns 0 after NatureScoreClear until NatureScore(string, int) recreates the dictionary.
        if (nature_Score_Dic != null && nature_Score_Dic.ContainsKey(nature))
        {
            return nature_Score_Dic[nature];
        }
        return 0;
    }

    /// <summary>
    /// 清理掉评定好的属性对应集合
    /// </summary>
    public void NatureScoreClear()
    {
        // Both collections are set to null rather than left empty; the array getter and
        // NatureScore(string, int) recreate them.
        if (nature_Score_Dic != null)
        {
            nature_Score_Dic.Clear();
            nature_Score_Dic = null;
        }
        if(nature_Flower_Array != null)
        {
            nature_Flower_Array = null;
        }
    }

}

/// <summary>
/// 游戏启动逻辑
/// </summary>
public class GameStartLogic
{

    private string effect_config;
    /// <summary>
    /// The single instance, created lazily by StartParty.
    /// </summary>
    static private GameStartLogic start = null;

    /// <summary>
    /// Dances cached by party ID through AddParty.
    /// </summary>
    private Dictionary<string,Dance> Party;
    OverdoLoad GSload;

    private string currScenceName;

    private PartyInvitation  dance;

    private string currParty = string.Empty;
    private GameStartLogic()
    {
        Party = new Dictionary<string, Dance>();
        
        GSload = new OverdoLoad();
        dance = new PartyInvitation();
        

        SoundMusic.Creat();
        GameStart();

    }

    public static GameStartLogic Instance
    {
        get
        {
            // The first access builds the instance through StartParty.
            return start == null ? StartParty() : start;
        }
    }
    public  PartyInvitation Invitation
    {
        get
        {
            return dance;
        }
    }


    public string CurrParty
    {
        get
        {
            return currParty;
        }
        set
        {
            currParty = value;
        }
    }

    public string CurrScence
    {
        get
        {
            return currScenceName;
        }
    }

    public Dance GetParty(string str_Id)
    {
        if(Party.ContainsKey(str_Id))
        {
            return Party[str_Id];
        }
        else
        {
            return null;
        }
    }

    public void RemoveParty(string str_Id)
    {
        Party.Remove(str_Id);
    }

    public void AddParty(string str_Id)
    {
        // Loads the dance for str_Id from ModleJson<Dance>.InitParty and caches it. An unknown ID
        // does nothing. An ID that is already cached makes Dictionary.Add throw, which is caught
        // and logged.
        ModleJson<Dance> party = ModleJson<Dance>.InitParty();
        Dance dance = party.GetItemObject(str_Id);
        if(dance == null)
        {
            return;
        }
        try
        {
            Party.Add(str_Id, dance);
        }
        catch (System.Exception)
        {
            Debug.Log("该元素已存在...");

        }
    }

    /// <summary>
    /// 开始游戏逻辑
    /// </summary>
    /// <returns></returns>
    static public GameStartLogic StartParty()
    {
        if (start == null)
        {
            start = new GameStartLogic();

        }
        return start;
    }


    /// <summary>
    /// 当前场景
    /// </summary>
    public void currScence()
    {
        // Copies OverdoLoad's previous scene name, not the pending one.
        currScenceName = GSload.ODLlastScenceName;
    }
    /// <summary>
    /// 加载下一个场景
    /// </summary>
    /// <param name="next"></param>
    public void LoadScence(string next)
    {
        // Order matters: the old pending name becomes the previous one before it is replaced. With
        // pending A, LoadScence(B) leaves previous A and pending B.
        GSload.ODLlastScenceName = GSload.ODLnextScenceName;
        GSload.ODLnextScenceName = next;
    }




    /// <summary>
    /// //查找要加载的场景
    /// </summary>
    public string loadNextScence()
    {
        return GSload.ODLnextScenceName;
    }

    /// <summary>
    /// 完成OverdoLoad场景 进度条
    /// </summary>
    public void loadOverDo()
    {
        // Always loads the GameOver scene, regardless of the recorded names.
        SceneManager.LoadScene("GameOver");
    }


    /// <summary>
    /// 暂时加载
    /// </summary>
    public void loadCurrendScene(string next)
    {
        // Records next as pending, then loads that scene directly by name.
        LoadScence(next);
        SceneManager.LoadScene(loadNextScence());
    }


    void GameStart()
    {
    }
}
