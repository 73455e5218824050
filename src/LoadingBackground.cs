/// <summary>
/// 加载背景: index of the picture the next loading screen (OverBackground) shows, 0 by default.
/// </summary>
public class LoadingBackground : Singleton<LoadingBackground>
{
    public int Count { get; set; }
}
