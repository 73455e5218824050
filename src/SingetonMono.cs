/*
 * Gives each MonoBehaviour type T one lazily created instance. Instance adds T to a new empty
 * GameObject on first use, getInstance returns the field without creating anything, and
 * DestroyInstance destroys the holder object.
 */
using UnityEngine;

/// <summary>
/// 泛型 继承与Mono的单例类
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingetonMono<T> : MonoBehaviour where T:MonoBehaviour
{
    protected static T m_Instance;
    public static T Instance
    {
        get
        {
            if (SingetonMono<T>.m_Instance == null)
            {
                GameObject ob = new GameObject();
                SingetonMono<T>.m_Instance = ob.AddComponent<T>();
            }
            return SingetonMono<T>.m_Instance as T;
        }
    }

    /// <summary>
    /// 获取当前的实例化对象
    /// </summary>
    public static T getInstance()
    {
        return m_Instance;
    }

    /// <summary>
    /// 获取实例化对象
    /// </summary>
    public static T GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// 销毁实例及物体
    /// </summary>
    public static void DestroyInstance()
    {
        // m_Instance is not cleared here; after destruction Unity's null comparison reports it as
        // null, so Instance builds a new one.
        if (m_Instance == null)
            return;
        GameObject instanceGO = m_Instance.gameObject;
        GameObject.Destroy(instanceGO);
        
    }
}
