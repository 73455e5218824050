/*
 * Contains three separate pieces of quest and teaching UI. TeachOnDisable asks TeachMainTask on
 * NewPlayerTeachObject to check its step whenever its object is disabled, unless the tutorial is
 * flagged finished. ChapterLayout grows a panel's height to fit its children. CloseTaskView's
 * close button steps back one level in the quest view, or destroys the view at the top level.
 */
using UnityEngine;

public class TeachOnDisable : MonoBehaviour
{
    private void OnDisable()
    {
        // A value of 1 stops the teaching check. This read sits outside the try.
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1)
        {
            return;
        }
        // A missing object is skipped by the null check; the catch logs any exception thrown by
        // CheckStepStart.
        try
        {
            GameObject teachmaintask = GameObject.Find("NewPlayerTeachObject");
            if (teachmaintask != null)
            {
                TeachMainTask teachinfo = teachmaintask.GetComponent<TeachMainTask>();
                teachinfo.CheckStepStart();
            }

        }
        catch
        {
            Debug.Log("Find GameObject NewPlayerTeachObject fail!!!");

        }
    }

}

//章节界面（任务界面的章节大小）
public class ChapterLayout : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The base height fits four children.
        GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1420);
    }

    // Update is called once per frame
    void Update()
    {

        if (transform.childCount > 4)
        {
            // Each child beyond four adds 357. For example, 6 children give 1420 + 714 = 2134.
            // Nothing restores 1420 when the count drops back to four or fewer.
            GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1420 + 357 * (transform.childCount - 4));
        }

    }
}
//任务界面的关闭按钮脚本
public class CloseTaskView : MonoBehaviour
{
    [SerializeField]
    GameObject storylevel1;
    [SerializeField]
    GameObject storylevel2;
    [SerializeField]
    GameObject npclevel1;
    [SerializeField]
    GameObject npclevel2;
    [SerializeField]
    GameObject btnGroup;
    [SerializeField]
    GameObject imagetitle1;
    [SerializeField]
    GameObject imagetitle2;

    public void OnClickClose()
    {
        // On either first-level page, closing destroys the whole view, which is this object's
        // parent.
        if (storylevel1.activeInHierarchy || npclevel1.activeInHierarchy)
        {
            Destroy(transform.parent.gameObject);
        }
        else if (storylevel2.activeInHierarchy)
        {
            // Going back to the story list restores title 1, while the NPC branch restores title
            // 2.
            storylevel2.SetActive(false);
            storylevel1.SetActive(true);
            imagetitle1.SetActive(true);
            imagetitle2.SetActive(false);
            btnGroup.SetActive(true);
        }
        else if (npclevel2.activeInHierarchy)
        {
            npclevel2.SetActive(false);
            npclevel1.SetActive(true);
            imagetitle2.SetActive(true);
            imagetitle1.SetActive(false);
            btnGroup.SetActive(true);
        }
    }
}
