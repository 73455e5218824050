using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's prefabs hold that the code does not make itself: the scripts on them and the
/// inspector values those scripts read. The engine stand-in makes every prefab blank and calls
/// Made once per path; Instantiate then copies it with these scripts.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// Marks the method that fills a prefab (its Resources path); each part of the game keeps its
    /// prefabs in its own file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PrefabAttribute : Attribute
    {
        public readonly string Path;
        public PrefabAttribute(string path) { Path = path; }
    }

    static readonly Dictionary<string, Action<GameObject>> Table = new Dictionary<string, Action<GameObject>>();

    static Prefabs()
    {
        foreach (MethodInfo m in typeof(Prefabs).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
        {
            PrefabAttribute a = m.GetCustomAttribute<PrefabAttribute>();
            if (a != null)
            {
                Table.Add(a.Path, (Action<GameObject>)Delegate.CreateDelegate(typeof(Action<GameObject>), m));
            }
        }
    }

    public static void Made(string path, GameObject prefab)
    {
        Action<GameObject> fill;
        if (Table.TryGetValue(path, out fill))
        {
            fill(prefab);
        }
    }

    /// <summary>
    /// 0 account change button, 1 the notice with its close button, 2 the login queue panel.
    /// </summary>
    [Prefab("Prefab/TaskView/NoticeUIForm")]
    static void NoticeUIForm(GameObject go)
    {
        Host.Make("Account/Change", go.transform).AddComponent<Button>();
        GameObject notice = Host.Make("Notice", go.transform);
        Host.Make("Close", notice.transform).AddComponent<Button>();
        GameObject content = Host.Make("Scroll/Content", notice.transform);
        content.transform.parent.gameObject.AddComponent<GridLayoutGroup>();
        Host.Make("Queue", go.transform).SetActive(false);
        go.AddComponent<NoticeUIForm>().contentNotice = content.AddComponent<Text>();
    }
}
