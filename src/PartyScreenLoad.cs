/*
 * Runs a loading screen. It shows a random tip, then every 0.02 s fades in five flower images one
 * after another. When the counter reaches 1 it loads the next scene. That scene is senceName if it
 * is set, otherwise GameMain, or GameMatch when the party panel is in match mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Manage;
using View;
using Game.Tool;
using _SetFrame;
using View.Party;

public class PartyScreenLoad : MonoBehaviour
{
    public Image[] ImgFlowerLoad;

    float n_value;
    bool is_camera;
    string m_moethodName = "LoadAnimtior";

    void Start()
    {
        if (OverdoWhole.content == null)
            OverdoWhole.content = Game.Tool.StreamTool.LoadStreamingText("Tips.txt");
        if (OverdoWhole.content != null)
        {
            string content = OverdoWhole.content[Random.Range(0, OverdoWhole.content.Length - 1)];
            transform.GetChild(1).GetChild(2).GetComponent<Text>().text = content;
        }
        InvokeRepeating(m_moethodName, 0.1f, 0.02f);//重复调用
    }

    /// <summary>
    /// 动画时间
    /// </summary>
    void LoadAnimtior()
    {
        n_value += 0.02f;
        // Each image gets a 0.2 window. For example, n_value 0.3 gives index 1 and alpha 0.3 +
        // (1.5 - 1) * 0.7 = 0.65, which rises toward 1 at the end of the window. The index < 5
        // check keeps the final tick at 1.0 from reaching a sixth image.
        int index = (int)(n_value / 0.2f);
        if (index < 5)
        {
            ImgFlowerLoad[index].color = new Color(1, 1, 1, 0.3f + (n_value * 5 - index) * 0.7f);
        }
        // The screenshot request is made on the first tick only.
        if (!this.is_camera)
        {
            this.is_camera = true;
            PartManage.Instance.ScreenshotToChapter();
        }
        if (n_value >= 1)
        {
            CancelInvoke(m_moethodName);//取消重复调用
            if (!string.IsNullOrEmpty(senceName))
            {
                // The static name is copied and then cleared, so a later load with no name set
                // falls back to the menu scene.
                string _seng = senceName;
                senceName = string.Empty;
                GameStartLogic.Instance.LoadScence(_seng);
                SceneManager.LoadScene(_seng);
            }
            else
            {
                string menuBack = "GameMain";
                if (PartModleData.instance.plane == PanelEnum.MatchEnum)
                    menuBack = "GameMatch";
                GameStartLogic.Instance.LoadScence(menuBack);
                SceneManager.LoadScene(menuBack);
            }
        }
    }

    public static string senceName;
}
