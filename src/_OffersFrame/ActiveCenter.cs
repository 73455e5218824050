using System.Collections.Generic;
using Game.Tool;

/// <summary>
/// 活动中心: one event of ActiveCenter.csv, shown as a row of the event centre (Type center_ann,
/// center_quest, center_recharge or center_consumer) and, by Position, as a main menu poster
/// ("tabletop" desk poster, "mall" poster).
/// </summary>
public class ActiveCenter
{
    static Dictionary<int, ActiveCenter> activeCenterDic = null;

    public static Dictionary<int, ActiveCenter> ActiveCenterDic
    {
        get { return activeCenterDic; }
    }

    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Type { get; private set; }
    /// <summary>
    /// 排序, ascending
    /// </summary>
    public int Sort { get; private set; }
    public string Icon { get; private set; }
    public string PosterIcon { get; private set; }
    public string Position { get; private set; }
    /// <summary>
    /// Where the poster leads: competition, active, mall, mall_bag, mall_diamond
    /// </summary>
    public string GotoScene { get; private set; }
    public int LevelMin { get; private set; }
    /// <summary>
    /// 活动任务 ids (center_quest)
    /// </summary>
    public List<int> QuestList { get; private set; }
    /// <summary>
    /// 公告; an announcement takes it from the active_center reply
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// Reads ActiveCenter.csv once (line 0 description, line 1 column names); a missing file
    /// leaves no events.
    /// </summary>
    static void ActiveCenterIO()
    {
        if (activeCenterDic != null)
            return;
        activeCenterDic = new Dictionary<int, ActiveCenter>();
        string[] lines = StreamTool.LoadStreamingText("ActiveCenter.csv");
        if (lines == null || lines.Length <= 2)
            return;
        Dictionary<string, int> dic = StreamTool.GetDataName(lines[1]);
        for (int i = 2; i < lines.Length; i++)
        {
            if (string.IsNullOrEmpty(lines[i].Trim()))
                continue;
            string[] str = lines[i].TrimEnd('\r').Split(',');
            ActiveCenter active = new ActiveCenter();
            active.Id = FontTool.tryParse(str[dic["center_id"]]);
            active.Name = str[dic["center_name"]];
            active.Type = str[dic["center_type"]];
            active.Sort = FontTool.tryParse(str[dic["center_sort"]]);
            active.Icon = str[dic["center_icon"]];
            active.PosterIcon = str[dic["center_poster"]];
            active.Position = str[dic["center_position"]];
            active.GotoScene = str[dic["center_goto"]];
            active.LevelMin = FontTool.tryParse(str[dic["center_level_min"]]);
            active.Text = str[dic["center_text"]].Replace('|', ',').Replace('&', '\n');
            active.QuestList = new List<int>();
            foreach (string quest in str[dic["center_quest_list"]].Split(';'))
            {
                if (!string.IsNullOrEmpty(quest))
                    active.QuestList.Add(FontTool.tryParse(quest));
            }
            activeCenterDic.Add(active.Id, active);
        }
    }

    /// <summary>
    /// The event of that id, or null; the first call reads the table.
    /// </summary>
    public static ActiveCenter GetActiveCenter(int id)
    {
        ActiveCenterIO();
        ActiveCenter active = null;
        activeCenterDic.TryGetValue(id, out active);
        return active;
    }
}
