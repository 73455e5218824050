/*
 * Pairs a GameObject with a counter that starts at 0 and a destroy time. All three are set once in
 * the constructor and exposed read-only.
 */
using UnityEngine;

public class GameTool
{

    private GameObject gameItem;
    private float tCurrentTimer;
    private float tDestroyTimer;

    public GameTool(GameObject game, float tTimer)
    {
        this.gameItem = game;
        this.tCurrentTimer = 0;
        this.tDestroyTimer = tTimer;

    }

    //游戏对象      
    public GameObject GameItem
    {
        get { return gameItem; }
    }
    //计数器      
    public float TCurrentTimer
    {
        get { return tCurrentTimer; }
    }
    //销毁播放时间控制器      
    public float TDestroyTimer
    {
        get { return tDestroyTimer; }
    }
}
