/*
 * Holds three serialized numbers; each method copies one of them into a static field on LoadStory
 * or LoadNpcTask.
 */
using UnityEngine;
/**
 * 存储章节损单编号 以判断是否可以完成任务
 */
public class SaveChapterNum : MonoBehaviour {
    public int chapternum;
    public int npcnum;
    public int npctasknum;

    public void SetNum()
    {
        LoadStory.chapternum = chapternum;
    }
    public void SetNpcNum()
    {
        LoadNpcTask.npcnum = npcnum;
    }
    public void SetNpcTaskNum()
    {
        LoadNpcTask.npctasknum = npctasknum;
    }
}
