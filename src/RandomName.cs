/*
 * Builds first- and last-name lists from QuestCsvSave.namecontent when the object is constructed,
 * and caches their sizes for random picks.
 */
using System.Collections.Generic;

public class RandomName : Singleton<RandomName> {
    private string[] content;
    public List<string> firstnamelist = new List<string>();
    public List<string> lastnamelist = new List<string>();

    private int _firstNameNumber;
    private int _lastNameNumber;

    public RandomName()
    {
      
        InitNameCsv();
    }

    public void InitNameCsv()
    {
        content = QuestCsvSave.namecontent;

        // The loop starts at index 2, so the first two lines are never read; every other non-empty
        // line needs a comma, or len[1] throws.
        for (int i = 2; i < content.Length; i++)
        {
            if (string.IsNullOrEmpty(content[i]))
            {
                continue;
            }
            string[] len = content[i].Split(',');
            firstnamelist.Add(len[0]);
            lastnamelist.Add(len[1]);
        }

        _firstNameNumber = firstnamelist.Count;
        _lastNameNumber = lastnamelist.Count;
        
    }

    public int Get_firstNameNumber()
    {
        return _firstNameNumber;
    }

    public int Get_lastNameNumber()
    {
        return _lastNameNumber;
    }

}
