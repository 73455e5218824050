/// <summary>
/// Plain data pair of jump word and jump id strings.
/// </summary>
public class HistoryOption
{
    public string jumpword;
    public string jumpid;
}
