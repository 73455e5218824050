
/// <summary>
/// 单例泛型类
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T : class, new()
{
    /// <summary>
    /// Created on first access through T's parameterless constructor. Subclasses may replace it
    /// directly, as Language.LanguageInit does.
    /// </summary>
    protected static T m_Instance;
    public static T Instance
    {
        get
        {
            if (Singleton<T>.m_Instance == null)
            {
                Singleton<T>.m_Instance = new T();
            }
            return Singleton<T>.m_Instance as T;
        }
    }
    public static T GetInstance()
    {
        return Singleton<T>.Instance as T;
    }
}
