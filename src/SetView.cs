/*
 * Each physics step, hides this object once the serialized mother object is active in the
 * hierarchy.
 */
using UnityEngine;
/**
 * 激活按钮灰色层 以防与按钮被激活无法执行任务内容
 */
public class SetView : MonoBehaviour {
    [SerializeField]
    private GameObject mother;

	// Use this for initialization
	void Start () {
        
	}
    void FixedUpdate()
    {
        if (mother.activeInHierarchy == true)
        {
            gameObject.SetActive(false);
        }
        
    }
}
