/*
 * Toggles a view mode of a panel. MoveFunction flips isAgain, swaps tab sprites, locks the otherSC
 * buttons and hides or restores the Window objects. Button 2 separately flashes a pressed sprite
 * for 0.2 seconds. currSC and currSprSC track a button image and the sprite it should get back.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using System.Collections;

/// <summary>
/// 查看构造功能、切换到构造界面
/// </summary>
public class SeeConstr : MonoBehaviour
{
    public GameObject[] Window;
    public Button[] otherSC;
    private bool isAgain;   //总开关
    private bool isEasou;   //思考框隐藏开关
    private int indexSC;    //存储激活界面序号
    private Image[] sprSC;
    private const string pathSC = "UI/Share/";
    private Image currSC;   //要切换的当前按钮
    private Sprite currSprSC;
    private RectTransform dressRTSC;  //选择button的大小
    void Awake()
    {
        // Fixed at five slots, so otherSC must not hold more than five buttons.
        sprSC = new Image[5];
        for (int i = 0; i < otherSC.Length; i++)
        {
            sprSC[i] = otherSC[i].GetComponent<Image>();
        }
        otherSC[2].onClick.AddListener(() => { ClearCut(otherSC[2].gameObject); });
        currSC = sprSC[1];
        currSprSC = currSC.sprite;
        dressRTSC = currSC.GetComponent<RectTransform>();
    }

    /// <summary>
    /// 按钮动画
    /// </summary>
    /// <param name="go"></param>
    private void ClearCut(GameObject go)
    {
        SprFunction(sprSC[2], true, "5_biaoqian_2");
        sprSC[2].GetComponent<Button>().enabled = false;
        //实现恢复
        StartCoroutine("ClearCoroutine");
    }

    /// <summary>
    /// Restores button 2's sprite and re-enables it after 0.2 seconds, so clicks during the flash
    /// are ignored.
    /// </summary>
    IEnumerator ClearCoroutine()
    {
        yield return new WaitForSeconds(0.2f);
        SprFunction(sprSC[2], false, "5_biaoqian_1");
        sprSC[2].GetComponent<Button>().enabled = true;
    }


    /// <summary>
    /// For images other than button 2, isParse true puts the saved sprite back on currSC and saves
    /// go's sprite; false resets the saved pair to button 1. In every case go then gets the sprite
    /// named str from UI/Share/.
    /// </summary>
    void SprFunction(Image go, bool isParse, string str)
    {
        if (go != sprSC[2])
        {
            RectTransform dSC = go.GetComponent<RectTransform>();
            if (isParse)
            {
                currSC.sprite = currSprSC;
                RectTransform cSC = currSC.GetComponent<RectTransform>();
                currSprSC = go.sprite;
            }
            else
            {
                currSC = sprSC[1];
                currSprSC = sprSC[1].sprite;
            }
        }
        go.sprite = FontTool.SpriteTool(pathSC, str);
    }
    /// <summary>
    /// 按钮的移动
    /// </summary>
    /// <param name="go"></param>
    public void MoveFunction(GameObject go)
    {
        // The flag flips before the null check, so a call with no Window still changes the mode.
        isAgain = !isAgain;
        if (Window == null)
        {
            return;
        }
        if (isAgain)
        {
            SprFunction(currSC, isAgain, currSprSC.name);
            SprFunction(sprSC[4], isAgain, "5_biaoqian_2");
            isEasou = false;
        }
        else
        {
            SprFunction(sprSC[4], isAgain, "5_biaoqian_1");
        }
        for (int i = 0; i < otherSC.Length; i++)
        {
            // Disabling the Button components blocks clicks on the other tabs while the mode is
            // on.
            otherSC[i].enabled = !isAgain;
        }

        int lastIndex = Window.Length;

        Window[0].SetActive(!isAgain);
        Window[1].SetActive(!isAgain);
        // Window 2 is left alone. Entering hides each active window from 3 on and remembers the
        // last inactive index; leaving shows all but that one. E.g. with 3 active and 4 inactive,
        // 3 is hidden then shown again, and 4 stays hidden.
        for (int i = 3; i < lastIndex; i++)
        {
            if (isAgain)
            {
                if (Window[i].activeSelf)
                {
                    Window[i].SetActive(false);
                }
                else
                {
                    indexSC = i;
                }
            }
            else
            {
                if (i == indexSC)
                {
                    Window[i].SetActive(false);
                }
                else
                {
                    Window[i].SetActive(true);
                }
            }
        }
    }
}
