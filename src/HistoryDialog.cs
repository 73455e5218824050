/*
 * Plain data holder with text fields, two bool flags and a string-keyed map of HistoryOption jump
 * targets.
 */
using System.Collections.Generic;

public class HistoryDialog
{
    public string wordid;
    public string word;
    public string name;
    public string stand;
    public string jumpword;
    public string jumpid;
    public bool isleft;
    public bool isright;
    public Dictionary<string, HistoryOption> optionDic;
}
