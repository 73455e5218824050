/*
 * Lays out the story rows of one chapter in a scroll view, reveals the text of tasks before the
 * current one, marks the accepted task with a push button and scrolls toward it. OnEnable resolves
 * the static chapternum from the accepted task and stacks rows downward. While doing so it tracks
 * the running height in _height and the scroll target in _taskHeight. On the last row it starts
 * SetPos, which sizes and positions the content after the loop finishes. For the tutorial task it
 * adds an overlay with a pointing hand and gives the row its own canvas; text rows open past
 * dialogue through LoadNpcTask, and OnDisable clears the rows.
 */
using Game.Tool;
using System;
using System.Collections;
using TaskDialog;
using UnityEngine;
using UnityEngine.UI;

public class LoadStory : MonoBehaviour {
    [SerializeField]
    LoadChapter loadchapter;
    /// <summary>
    /// Static, 1-based chapter number shared by all instances; 0 means unresolved, and OnDisable
    /// resets it.
    /// </summary>
    public static int chapternum = 0;
    TaskAccpet taskAccept;
    GameObject teachobj;
    [SerializeField]
    LoadNpcTask loadnpctask;
    /// <summary>
    /// Gives obj its own Canvas with override sorting order 1501 and a GraphicRaycaster, so it
    /// draws at that order and still takes clicks.
    /// </summary>
    void SetOrder(GameObject obj)
    {
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder = 1501;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }
    /// <summary>
    /// GraphicRaycaster requires a Canvas, so it is removed before the Canvas that SetOrder added.
    /// </summary>
    void DestroyComponent(GameObject obj)
    {
        UnityEngine.Object.Destroy(obj.GetComponent<GraphicRaycaster>());
        UnityEngine.Object.Destroy(obj.GetComponent<Canvas>());
    }

    float _height;
    float _taskHeight;
    /// <summary>
    /// Minimum vertical step per row in UI units; rows whose text is taller use its preferred
    /// height plus 70.
    /// </summary>
    float _storyMinSpace = 214f;
    private void OnEnable()
    {
        Debug.Log("列表长度:" + loadchapter.ChapterInfoList.Count);
        Debug.Log("次级列表长度:" + loadchapter.ChapterInfoList[0].Count);
        taskAccept = GameObject.Find("UI_MainMenu_View_Foreground").transform.GetChild(6).GetComponent<TaskAccpet>();
        // With no chapter yet, the first entry whose QuestBookID matches the accepted id supplies
        // QuestBookChapter; if none matches, chapternum stays 0 and the index chapternum-1 below
        // throws ArgumentOutOfRangeException.
        if (chapternum == 0)
        {
            bool isbuff = false;
            for (int i = 0; i < loadchapter.ChapterInfoList.Count; i++)
            {
                for (int j = 0; j < loadchapter.ChapterInfoList[i].Count; j++)
                {
                    if (taskAccept.TaskidSave == loadchapter.ChapterInfoList[i][j].QuestBookID)
                    {
                        chapternum = Convert.ToInt32(loadchapter.ChapterInfoList[i][j].QuestBookChapter);
                        isbuff = true;
                        break;
                    }

                }
                if (isbuff)
                    break;
            }
        }
        Debug.Log("CHAPTERNUM:" + chapternum);
        int count = loadchapter.ChapterInfoList[chapternum-1].Count;
   
        // Only element chapternum-1 is used: it holds the QuestBookSeq of the accepted task in
        // this chapter, or 0 when that task is not in it.
        int[] storysave= new int[chapternum];
        
        for (int j = 0; j < count; j++)
        {
            if (loadchapter.ChapterInfoList[chapternum - 1][j].QuestBookID == taskAccept.TaskidSave)
            {
                storysave[chapternum - 1] = Convert.ToInt32(loadchapter.ChapterInfoList[chapternum - 1][j].QuestBookSeq);
              
            }
        }
        // Reset on every enable: rows start at y -144 and go down, and the scroll target starts at
        // -715 and can only move lower.
        _height = -144f;
        _taskHeight = -715;
        for (int i = 0; i < count; i++)
        {

            GameObject Storyprefab = GameObject.Instantiate(Resources.Load("Prefab/TaskView/Story"), base.transform) as GameObject;
            ((RectTransform)Storyprefab.GetComponent<RectTransform>()).localScale = new Vector3(1f, 1f, 1f);
            
            Storyprefab.transform.GetChild(0).GetComponent<Text>().text = loadchapter.ChapterInfoList[chapternum-1][i].QuestBookSeq;
            Storyprefab.transform.GetChild(2).GetChild(1).GetComponent<Text>().text = loadchapter.ChapterInfoList[chapternum-1][i].QuestBookName;
            Storyprefab.transform.GetChild(3).GetChild(5).GetComponent<Text>().text = loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookName;

            RectTransform canvasRect = Storyprefab.transform.GetComponent<RectTransform>();
            // Each row is placed at the running height before that height is reduced, so row 0
            // sits at (60, -144).
            Vector2 pos = new Vector3(60,_height);
            Vector2 outPos = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, pos, null, out outPos);
            Storyprefab.GetComponent<RectTransform>().anchoredPosition = pos;

            // Path taken when the accepted task exists in the chapter table.
            if (!string.IsNullOrEmpty(taskAccept.TaskidSave) && Singleton<ReadTasks>.Instance.TaskChapterDic.ContainsKey(taskAccept.TaskidSave))
            {
                // Text is revealed for tasks in an earlier chapter than the accepted one, or
                // earlier in sequence within this chapter.
                if (Convert.ToInt32(loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookChapter) < Convert.ToInt32(Singleton<ReadTasks>.Instance.TaskChapterDic[taskAccept.TaskidSave].QuestBookChapter) || Convert.ToInt32(loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookSeq) < storysave[chapternum - 1])
                {
                    var text = Storyprefab.transform.GetChild(1).GetComponent<Text>();
                    text.text = loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookText;
                    // Text taller than 214 steps by its height plus 70, anything else by 214: text
                    // 300 high moves the next row from -144 to -514, shorter text to -358.
                    if (text.preferredHeight > _storyMinSpace)
                    {
                        _height = _height - (text.preferredHeight+ (70));
                        Debug.Log(i + ":" + "   preferredHeight=" + text.preferredHeight);
                    }
                    else
                    {
                        _height = _height - _storyMinSpace;
                        Debug.Log(i + ":" + "   _storyMinSpace");
                    }
                   
                    Storyprefab.transform.GetChild(2).gameObject.SetActive(false);
                    Storyprefab.transform.GetChild(1).gameObject.SetActive(true);
                }
                else {
                    _height = _height - _storyMinSpace;
                    Debug.Log(i + ":" + "   _storyMinSpace");
                }
                // For the accepted task's row, b is the height below it plus half the minimum
                // step, and _taskHeight keeps the lower of b and its current value. With four 214
                // steps the height is -144-856=-1000, b is -893, and -893 becomes the target.
                if (Convert.ToInt32(loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookID) == Convert.ToInt32(taskAccept.TaskidSave))
                {
                    var b = _height+ (_storyMinSpace/2f);
                    
                    if (_taskHeight > b)
                    {
                     
                        _taskHeight = b;
                    }
                    Storyprefab.transform.GetChild(3).gameObject.SetActive(true);
                    Storyprefab.transform.GetChild(2).gameObject.SetActive(false);
                    Storyprefab.transform.GetChild(1).gameObject.SetActive(false);
                   
                    // Copies the portrait sprite from the TaskAccpet panel in the main menu.
                    Storyprefab.transform.GetChild(3).GetChild(2).GetComponent<Image>().sprite = GameObject.Find("UI_MainMenu_View_Foreground").transform.GetChild(6).GetChild(0).GetChild(0).GetComponent<Image>().sprite;
                    // Listeners fire in the order added, so OnclickPush runs before DestroyPrefab
                    // removes the overlay and the task view.
                    Storyprefab.transform.GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(() => taskAccept.OnclickPush(Storyprefab.transform.GetChild(3).GetChild(6).GetComponent<Button>()));
                    Storyprefab.transform.GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(DestroyPrefab);

                    //任务是新手教程
                    if (taskAccept.TaskidSave== "2020003")
                    {
                        // Only when the accepted tutorial task is the first row: scrolling is
                        // locked, the TeachBack overlay is created under ForeCanvas, and the row
                        // gets its own canvas.
                        if (i == 0)
                        {
                            Storyprefab.transform.parent.parent.GetComponent<ScrollRect>().vertical = false;

                            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform, Vector3.zero, 0);
                            //设置遮罩
                            SetOrder(Storyprefab);
                            // Places the hand at (11, 603) and the prompt at (0, 150) with a
                            // localized text.
                            SetPosition(new Vector3(11, 603, 0), new Vector3(0, 150, 0), Singleton<Language>.Instance.Get("21151"));

                            //手点击任务领取按钮，跳转
                            Storyprefab.transform.GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(() => DestroyComponent(Storyprefab.transform.GetChild(3).gameObject));

                        }

                    }
                }
            }
            else
            {
                // Child 1 shows by default until the task-list check below.
                Storyprefab.transform.GetChild(2).gameObject.SetActive(false);
                Storyprefab.transform.GetChild(1).gameObject.SetActive(true);
                // With no accepted chapter quest, any listed task id found in the chapter table
                // shows the row as locked, child 2.
                foreach (var item in TaskListSave.tasklist)
                {
                    if (Singleton<ReadTasks>.Instance.TaskChapterDic.ContainsKey(item))
                    {
                        Storyprefab.transform.GetChild(1).gameObject.SetActive(false);
                        Storyprefab.transform.GetChild(2).gameObject.SetActive(true);
                        break;
                    }
                }
                // Same reveal rule as above, but compared against comparechapter and
                // seq[chapternum-1] of the LoadChapter at child 0/0 of this object's
                // great-grandparent, both converted with Convert.ToInt32.
                if (Convert.ToInt32(loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookChapter) < Convert.ToInt32((this.transform.parent.parent.parent.GetChild(0).GetChild(0).GetComponent<LoadChapter>().comparechapter)) || Convert.ToInt32(loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookSeq) < Convert.ToInt32(this.transform.parent.parent.parent.GetChild(0).GetChild(0).GetComponent<LoadChapter>().seq[chapternum - 1]))
              
              
                {
                    var text = Storyprefab.transform.GetChild(1).GetComponent<Text>();
                    text.text = loadchapter.ChapterInfoList[chapternum - 1][i].QuestBookText;
                    if (text.preferredHeight > _storyMinSpace)
                    {
                        _height = _height - (text.preferredHeight + 70f);


                        Debug.Log(i + ":" + "   preferredHeight=" + text.preferredHeight);
                    }
                    else
                    {
                        _height = _height - _storyMinSpace;
                        Debug.Log(i + ":" + "   _storyMinSpace");
                    }
                   
                    Storyprefab.transform.GetChild(2).gameObject.SetActive(false);
                    Storyprefab.transform.GetChild(1).gameObject.SetActive(true);
                
                }
                else
                {
                    _height = _height - _storyMinSpace;
                    Debug.Log(i + ":" + "   _storyMinSpace");
                }
            }
            // Starting SetPos on the last row lets it read the final _height and _taskHeight.
            if (i == count - 1)
            {
                StartCoroutine(SetPos(Storyprefab));
            }

            //跳转任务文本
             TaskInfo ti = loadchapter.ChapterInfoList[chapternum - 1][i];
            // ti is a per-iteration local, so each text button opens its own task's dialogue list
            // through LoadNpcTask.
            Storyprefab.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
            {

                loadnpctask.OnClickLoadDT(ti);

            });

        }

    }
    /// <summary>
    /// Yields one fixed-update step, so it resumes after OnEnable has returned, and only then sizes
    /// and moves the content.
    /// </summary>
    IEnumerator SetPos(GameObject Storyprefab)
    {
        
      
        yield return new WaitForFixedUpdate();

        Vector3 s = Storyprefab.transform.parent.localPosition;
        float x = s.x;
        float y = s.y;
        Storyprefab.transform.parent.parent.GetComponent<ScrollRect>().movementType = (ScrollRect.MovementType.Clamped);
        int pSeq = Convert.ToInt32(Storyprefab.transform.GetChild(0).GetComponent<Text>().text);
        
        // The Clamped setting above is replaced here, leaving the scroll Elastic with elasticity
        // 0.1.
        Storyprefab.transform.parent.parent.GetComponent<ScrollRect>().movementType = (ScrollRect.MovementType.Elastic);

        Storyprefab.transform.parent.parent.GetComponent<ScrollRect>().elasticity = 0.1f;
        var parentRect = Storyprefab.transform.parent.GetComponent<RectTransform>();
        // Content height is -_height, the sum of all row steps plus the 144 top offset; its y
        // becomes -_taskHeight, so a target of -893 moves it to 893.
        parentRect.sizeDelta=new Vector2(parentRect.sizeDelta.x,-_height);
        parentRect.localPosition = new Vector3(x,-_taskHeight, 0);
        Debug.Log(_taskHeight);
        Debug.Log("旧的：" + y);
        Debug.Log("新的:" + Storyprefab.transform.parent.localPosition.y);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so every child is reached; chapternum returns
    /// to 0 so the next enable resolves it again.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            GameObject.Destroy(this.transform.GetChild(i).gameObject);
        }
        chapternum = 0;
    }


    void TeachInfoGet(){

    }

    /// <summary>
    /// Sets the prompt text at child 1/0/0, moves the prompt (child 1) to porpos and the hand
    /// (child 0) to handpos, then resets the hand's alpha.
    /// </summary>
    void SetPosition(Vector3 handpos, Vector3 porpos, string text)
    {
        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
        teachobj.transform.GetChild(1).localPosition = porpos;
        teachobj.transform.GetChild(0).localPosition = handpos;

        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
    }

    /// <summary>
    /// Removes the tutorial overlay if one was made, then the task view found by name.
    /// </summary>
    void DestroyPrefab()
    {
        if (teachobj != null)
        {
            UnityEngine.Object.Destroy(teachobj.gameObject);
        }
        UnityEngine.Object.Destroy(GameObject.Find("TaskViewBackGround(Clone)").gameObject);
    }



}
