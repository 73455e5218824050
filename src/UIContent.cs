using System.Collections.Generic;

/// <summary>
/// 界面内容: the message a UIBaseMono form is entered with. SmgUpdata is written
/// "key#value#key#value#": each key names a child of the form, each value is what it shows
/// (for example "_PromptInfo_Info#text#").
/// </summary>
public class UIContent
{
    public string SmgUpdata;

    public UIContent(string smg)
    {
        SmgUpdata = smg;
    }

    /// <summary>
    /// The key/value pairs of a message; an empty message gives none, a key without a value is
    /// dropped.
    /// </summary>
    public static Dictionary<string, string> GetUISemeegs(string smg)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(smg))
        {
            return dic;
        }
        string[] list = smg.Split('#');
        for (int i = 0; i + 1 < list.Length; i += 2)
        {
            dic[list[i]] = list[i + 1];
        }
        return dic;
    }
}
