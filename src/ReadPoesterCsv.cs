public class ReadPoesterCsv 
{
}

/// <summary>
/// Plain data holder for one poster row; the shown code fills none of these fields.
/// </summary>
public class Poster {
    public int posterNum;//编号
    public string posterPos;//海报指引
    public string posterName;//海报名称
    public string posterGoto;//左边海报文本
    public int posterLevelmin;//开启等级
}
