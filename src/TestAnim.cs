/*
 * Moves a UI element from a random start toward a fixed anchored position. When it arrives, it
 * calls TIfluen.FlowerReset and destroys its own GameObject.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour {

    // 起始点位置
    private Vector3  TAorigin;
    // Lerp自增速度
    private float TAspeed;
    // 目标位置 
    private Vector3  TAwhither = new Vector3(216f,1.5f,0f);

    RectTransform TArect;

    // Lerp速度
    float TA_speed;
    // 是否可继续
    bool TAisPlay;

    public TalkInfluence TIfluen;

	// Use this for initialization
	void Start () 
    {
        TArect = GetComponent<RectTransform>();
        TAisPlay = true;
        // Integer Range excludes its maximum, so X lies in -700..199 and Y in -1000..-501.
        int X = UnityEngine.Random.Range(-700,200);
        int Y = UnityEngine.Random.Range(-1000,-500);
        TAorigin = new Vector3(X,Y,0);
        TAspeed = UnityEngine.Random.Range(0.01f,0.04f);
        TA_speed = TAspeed;
        TArect.anchoredPosition3D = TAorigin;
        // Steps every 0.02 s after a 0.1 s delay rather than once per frame.
        InvokeRepeating("UpdateInvoke",0.1f,0.02f);
	}

    void UpdateInvoke()
    {
        if (TAisPlay)
        {
            // Closer than 1 unit counts as arrival; clearing TAisPlay stops further steps before
            // Destroy takes effect.
            if (Vector3.Distance(TArect.anchoredPosition3D, TAwhither) < 1)
            {
                TAisPlay = false;
                if (TIfluen != null)
                {
                    TIfluen.FlowerReset();
                }
                Destroy(gameObject);
            }
            else
            {
                // Lerp always starts from TAorigin with a growing t; with a step of 0.02 the
                // target is reached after about 50 calls, and t above 1 is clamped.
                TArect.anchoredPosition3D = Vector3.Lerp(TAorigin, TAwhither, TA_speed);
                TA_speed += TAspeed;
            }
        }
    }
}
