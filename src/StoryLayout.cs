using UnityEngine;
/**
 * 自动显示任务内容的ScrollView
 */
public class StoryLayout : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        // Beyond 7 entries the content grows 219 units per extra child; for example 9 children
        // give 1432 + 2 × 219 = 1870 high.
        if(transform.childCount>7)
        {
            GetComponent<RectTransform>().sizeDelta=new Vector2(930, 1432 + (219 * (transform.childCount - 7)));
        }
	}
}
