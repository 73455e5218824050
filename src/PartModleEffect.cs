/*
 * Replays one effect object per PartModleData event by turning the entry at the event's id off and
 * on so it restarts; an id with no usable entry is silently ignored.
 */
using UnityEngine;

public class PartModleEffect : MonoBehaviour {

	public GameObject[] effect;
	// Use this for initialization
	void Start () {
		PartModleData.instance.PartModleEvent +=PEEffect;
	}

	void PEEffect(int id)
	{
        try
        {
            effect[id].SetActive(false);
            effect[id].SetActive(true);
        }catch(System.Exception)
        {
        }
    }
}
