/*
 * Keeps one scene-wide registry of effect objects, found by the tag "effect", deactivated at start
 * and replayed by name. The first instance to wake becomes Instance; any later one destroys its
 * own GameObject.
 */
using Game.Tool;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour {

    static EffectManager instance;

    private Dictionary<string, GameObject> EFEffect;
    
	public static EffectManager Instance
    {
        get
        {
            return instance;
        }
    }
	// Use this for initialization
	void Awake () {
        if(instance!=null&&instance!=this)
        {
            Destroy(gameObject);
        }else
        {
            instance = this;
            WholeVariate();
            WholeEffect();
        }

    }

    public void PlayEffect(string fileName)
    {
        string str = fileName;
        if(EFEffect.ContainsKey(str))
        {
            GameObject efob = EFEffect[str];
            // Turning the object off and on restarts it even while it is still playing, so
            // components that start on enable replay from the beginning.
            efob.SetActive(false);
            efob.SetActive(true);
        }
    }
	//变量
	void WholeVariate()
    {
        EFEffect = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// 收集场景中用Tag为Effect的特效
    /// </summary>
	void WholeEffect()
    {
        GameObject[] allEfGo = GameObject.FindGameObjectsWithTag("effect");
        int ctid = allEfGo.Length;
        for(int i = 0;i<ctid;i++)
        {
            GameObject gob = allEfGo[i];
            string gobName = gob.name;
            // When several objects share a name, only the first found is registered and
            // deactivated; the others stay active.
            if(!EFEffect.ContainsKey(gobName))
            {
                gob.SetActive(false);

                EFEffect.Add(gobName, gob);
            }
        }
    }
}
