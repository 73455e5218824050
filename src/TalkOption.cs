/*
 * Shows a three-choice menu with an optional exit button and reports which choice was made.
 * SetOption opens the panel, fills the three labels (turning certain ids into localized text) and
 * stores the value each choice will report. Clicking one of the first three buttons hides the
 * panel and raises the static event with the menu id and that value. The fourth button only hides
 * the panel. Awake must run before SetOption, because it gathers the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalkOption : MonoBehaviour
{
    /// <summary>
    /// 打开菜单的对话ID
    /// </summary>
    /// <remarks>ChatId</remarks>
    /// <remarks>Tag</remarks>
    /// <remarks>GrilName</remarks>
    public static event Action<int,string> EventChatOrGrilNameOption;
    
    /// <summary>
    /// Labels for the three choices, indexed like the first three buttons.
    /// </summary>
    [SerializeField]
    private Text[] option;
    public Button mExit;

    /// <summary>
    /// Gathered in hierarchy order, so index 0 to 2 are the choices and index 3 is the exit button;
    /// the object needs at least four buttons.
    /// </summary>
    private Button[] OptionBtn;
    /// <summary>
    /// Values reported by the event, indexed like the buttons.
    /// </summary>
    private string[] optionChatOrName;
    private int menuId;
    public Text optionTex;
    private static Dictionary<string,int> pd;


    void Awake()
    {
        OptionBtn = this.gameObject.GetComponentsInChildren<Button>();
        // Each lambda passes its own constant index, so every button reports its own slot.
        OptionBtn[0].onClick.AddListener(() =>
        {
            OptionChatOrGrilName(0);
        });
        OptionBtn[1].onClick.AddListener(() =>
        {
            OptionChatOrGrilName(1);
        });
        OptionBtn[2].onClick.AddListener(() =>
        {
            OptionChatOrGrilName(2);
        });
        OptionBtn[3].onClick.AddListener(Exit);
        
    }

    void OnDestroy()
    {
        // Clearing the static event drops every subscriber, not only those added for this
        // instance.
        EventChatOrGrilNameOption = null;
        OptionBtn[0].onClick.RemoveAllListeners();
        OptionBtn[1].onClick.RemoveAllListeners();
        OptionBtn[2].onClick.RemoveAllListeners();
        OptionBtn[3].onClick.RemoveAllListeners();
    }

    void Exit()
    {
        this.gameObject.SetActive(false);
    }

    void OptionChatOrGrilName(int index)
    {
        // The panel is hidden before the event fires, so a handler can call SetOption again to
        // reopen it.
        this.gameObject.SetActive(false);
        
        if (null != EventChatOrGrilNameOption)
        {
            // For example, after SetOption(4, {"a","b","c"}), clicking the second button raises
            // (4, "b").
            EventChatOrGrilNameOption(menuId, optionChatOrName[index]);
        }
    }

    /// <summary>
    /// 设置问题
    /// </summary>
    /// <param name="id">menuId</param>
    /// <param name="str">备选答案</param>
    /// <param name="selId">备选的答案Id</param>
    /// <param name="isExit">是否打开退出按钮</param>
    /// <remarks>selId == null 则 selId = str</remarks>
    public void SetOption(int id,string[] str,string[] selId = null,bool isExit = true)
    {
        // Any exception is swallowed, for example when str has fewer than three entries. Fields
        // set before the failing step keep their new values, and optionChatOrName keeps its old
        // one.
        try
        {
            this.gameObject.SetActive(true);  
            OptionBtn[3].gameObject.SetActive(isExit);
            menuId = id;
            option[0].text = GetHobby(str[0]);
            option[1].text =GetHobby(str[1]);
            option[2].text =GetHobby(str[2]);

            // With selId, the reported values can differ from the labels. Without it, the raw str
            // entries are reported, not the localized label text.
            if (selId != null)
            {
                optionChatOrName = selId;
            }
            else
            {
                optionChatOrName = str;
            }
        }
        catch (Exception)
        {
           
        }
    }

    /// <summary>
    /// Listed ids are turned into text through the Language singleton; any other string is shown
    /// unchanged.
    /// </summary>
    string GetHobby(string id)
    {
        switch (id)
        {
            case "5000001":
                return Singleton<Language>.Instance.Get("21361");
            case "5000002":
                return Singleton<Language>.Instance.Get("21362");
            case "5000003":
                return Singleton<Language>.Instance.Get("21363");
            case "5000004":
                return Singleton<Language>.Instance.Get("21364");
            case "5000005":
                return Singleton<Language>.Instance.Get("21365");
            case "5000006":
                return Singleton<Language>.Instance.Get("21366");
            case "5000007":
                return Singleton<Language>.Instance.Get("21367");
            case "5000008":
                return Singleton<Language>.Instance.Get("21368");
            case "5000009":
                return Singleton<Language>.Instance.Get("20104");
            case "5000010":
                return Singleton<Language>.Instance.Get("21369");
            default:
                return id;
        }
    }
}
