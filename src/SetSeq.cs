using UnityEngine;
using UnityEngine.UI;
/**
 * 更新任务进程（用于设置任务章节）
 */
public class SetSeq : MonoBehaviour {

    void Start()
    {
        // Copies the text of the first child two levels up, once at Start; later changes to that
        // text are not followed.
        GetComponent<Text>().text = transform.parent.parent.GetChild(0).GetComponent<Text>().text;
    }
        // Update is called once per frame
    void Update()
    {
    }
}
