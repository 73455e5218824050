/*
 * _PromptInfo is a prompt popup. The string overload of Enter reuses one UIContent, puts the
 * message in SmgUpdata and passes it on. The override splits SmgUpdata into key/value pairs and
 * writes each value into the Text named by its key, logging any exception. The button closes the
 * popup with the stored content.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PromptInfo : UIBaseMono 
{
    UIContent contentInfo;

    private void Awake()
    {
        AddOnClick("_PromptInfo_Btn", PromptInfo_Btn);
    }

    public override void Enter(UIContent content)
    {
        base.Enter(content);

        try
        {
            var UIContents = UIContent.GetUISemeegs(content.SmgUpdata);
            if (UIContents != null)
                foreach (var str in UIContents)
                    UIBaseMono.GetObject<Text>(str.Key, gameObject).text = str.Value;
        }
        catch
        {
            Debug.Log("error");
        }
    }

    public void Enter(string smg)
    {
        Debug.Log(smg);
        // Created once and reused, so Close receives the same content object.
        contentInfo = contentInfo != null ? contentInfo : new UIContent(smg);
        contentInfo.SmgUpdata = smg;
        Enter(contentInfo);
    }

    void PromptInfo_Btn() 
    {
        Close(contentInfo);
    }

}
