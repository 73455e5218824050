/*
 * Plays a caption sequence. Start hides Stand_Right and puts a black sprite on the first child of
 * Canvas. Each frame, Update fades one localized line in and out before moving to the next. After
 * the last line fades out, it starts the next dialog on Object_Talk_Plane and removes only this
 * component.
 */
using UnityEngine;
using Game.UserData;
using UnityEngine.UI;
using Game.Sdk;
/// <summary>
/// 异界剧情中文字依次淡入淡出，结束后播放新对话并移除自身
/// </summary>
public class AlphaAdd : MonoBehaviour
{
	/// <summary>
	/// Sequence step, running 0, 1, 3, 4, 5; each value picks one text key.
	/// </summary>
	int num;
    /// <summary>
    /// True while the current line fades in, false while it fades out.
    /// </summary>
    bool isadd;
    Text mText;
    void Start()
    {
        isadd = true;
        num=0;
        mText = GetComponent<Text>();
        GameObject.Find("Stand_Right").SetActive(false);
        GameObject.Find("Canvas").transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/black");
    }
    void Update()
    {
        if (num == 0 && isadd)
        {
            mText.text = Singleton<Language>.Instance.Get("21082");
            // Alpha moves by a fixed 0.007 per frame, not scaled by time, and Color sums are not
            // clamped. So alpha overshoots past 1.3 and -0.3, which keeps the text fully shown or
            // fully hidden for extra frames; from -0.3, a fade in takes about 229 frames.
            mText.color += new Color(0, 0, 0, 0.007f);
            if (mText.color.a > 1.3f)
                isadd = false;
        }
        if (num == 0 && !isadd)
        {
            mText.color -= new Color(0, 0, 0, 0.007f);
            if (mText.color.a < -0.3f)
            {
                // Because these are separate ifs, the next step's block runs in this same frame,
                // so its new text is set before the next render.
                isadd = true;
                num = 1;
            }
        }
        if (num == 1 && isadd)
        {
            mText.text = Singleton<Language>.Instance.Get("21083");
            mText.color += new Color(0, 0, 0, 0.007f);
            if (mText.color.a > 1.3f)
                isadd = false;
        }
        if (num == 1 && !isadd)
        {
            mText.color -= new Color(0, 0, 0, 0.007f);
            if (mText.color.a < -0.3f)
            {
                isadd = true;
                num = 3;
            }
        }
        if (num == 3 && isadd)
        {
            mText.text = Singleton<Language>.Instance.Get("21084");
            mText.color += new Color(0, 0, 0, 0.007f);
            if (mText.color.a > 1.3f)
                isadd = false;
        }
        if (num == 3 && !isadd)
        {
            mText.color -= new Color(0, 0, 0, 0.007f);
            if (mText.color.a < -0.3f)
            {
                isadd = true;
                num = 4;
            }
        }
        if (num == 4 && isadd)
        {
            mText.text = Singleton<Language>.Instance.Get("21085");
            mText.color += new Color(0, 0, 0, 0.007f);
            if (mText.color.a > 1.3f)
                isadd = false;
        }
        if (num == 4 && !isadd)
        {
            mText.color -= new Color(0, 0, 0, 0.007f);
            if (mText.color.a < -0.3f)
            {
                isadd = true;
                num = 5;
            }
        }
        if (num == 5 && isadd)
        {
            mText.text = Singleton<Language>.Instance.Get("21086");
            mText.color += new Color(0, 0, 0, 0.007f);
            if (mText.color.a > 1.3f)
                isadd = false;
        }
        if (num == 5 && !isadd)
        {
            mText.color -= new Color(0, 0, 0, 0.007f);
            if (mText.color.a < -0.3f)
            {
                GameObject.Find("Object_Talk_Plane").GetComponent<PlayDialogTree>().PlayNewDialog();
                // Removes only this component, so Update stops while the GameObject and its Text
                // remain.
                Destroy(this);
            }
        }
    }
}
