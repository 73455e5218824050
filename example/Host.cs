using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What a person does with the running game: step frames, find an object by its path, click a
/// button, type into an input field, and list the open objects with their texts.
/// </summary>
public static class Host
{
    /// <summary>
    /// Steps frames with a short real pause between them, so replies of the server arrive.
    /// </summary>
    public static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step();
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// A path of object names from a root, "BackGround/LoginRegist/LoginFrame/Login": of the live
    /// objects that match, the first shown one (active in the hierarchy), else the first hidden
    /// one. A segment "#3" means the child at index 3.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Trim('/').Split('/');
        List<Transform> found = new List<Transform>();
        foreach (GameObject go in EngineHost.AllObjects)
        {
            if (go.transform.parent == null && go.name == names[0])
            {
                Walk(go.transform, names, 1, found);
            }
        }
        foreach (Transform t in found)
        {
            if (t.gameObject.activeInHierarchy)
            {
                return t.gameObject;
            }
        }
        return found.Count > 0 ? found[0].gameObject : null;
    }

    static void Walk(Transform at, string[] names, int index, List<Transform> found)
    {
        if (index == names.Length)
        {
            found.Add(at);
            return;
        }
        for (int i = 0; i < at.childCount; i++)
        {
            Transform child = at.GetChild(i);
            if (child.name == names[index] || names[index] == "#" + i)
            {
                Walk(child, names, index + 1, found);
            }
        }
    }

    public static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// Clicks a button (or flips a toggle) as a person would; false when there is none a player
    /// can press: hidden, disabled or not a button.
    /// </summary>
    public static bool Click(string path)
    {
        Toggle toggle = Touchable<Toggle>(path);
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
            return true;
        }
        Button button = Touchable<Button>(path);
        if (button == null)
        {
            return false;
        }
        // as in Unity, the click reaches every Button of the object that could take it when clicked
        foreach (Button each in Array.FindAll(button.GetComponents<Button>(), Usable))
        {
            try
            {
                each.onClick.Invoke();
            }
            catch (Exception e)
            {
                // as in Unity, a click handler's exception is logged and the game goes on
                Debug.LogError(e.ToString());
            }
        }
        return true;
    }

    /// <summary>
    /// The T at a path that a player can touch: shown, and enabled and interactable; else null.
    /// </summary>
    static T Touchable<T>(string path) where T : Selectable
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy || go.GetComponents<T>().Length == 0)
        {
            return null;
        }
        T selectable = go.GetComponent<T>();
        return Usable(selectable) ? selectable : null;
    }

    static bool Usable(Selectable selectable)
    {
        return selectable.enabled && selectable.interactable;
    }

    /// <summary>
    /// Drags the object at a path by dx, dy pixels as the event system does: the nearest object up
    /// from it that handles a drag (a ScrollRect moves its content, a Slider its value) gets the
    /// begin, the drag and the end of it; false when it is hidden or nothing there takes a drag.
    /// </summary>
    public static bool Drag(string path, float dx, float dy)
    {
        GameObject go = Find(path);
        Transform at = go == null || !go.activeInHierarchy ? null : go.transform;
        while (at != null && at.GetComponents<IDragHandler>().Length == 0)
        {
            at = at.parent;
        }
        if (at == null)
        {
            return false;
        }
        Vector2 start = at.position;
        PointerEventData data = new PointerEventData { position = start };
        try
        {
            foreach (IBeginDragHandler h in at.GetComponents<IBeginDragHandler>())
            {
                h.OnBeginDrag(data);
            }
            data.delta = new Vector2(dx, dy);
            data.position = start + data.delta;
            foreach (IDragHandler h in at.GetComponents<IDragHandler>())
            {
                h.OnDrag(data);
            }
            foreach (IEndDragHandler h in at.GetComponents<IEndDragHandler>())
            {
                h.OnEndDrag(data);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Shows a hidden object and its parents, as one would in the editor.
    /// </summary>
    public static bool Open(string path)
    {
        GameObject go = Find(path);
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            t.gameObject.SetActive(true);
        }
        return go != null;
    }

    public static bool Type(string path, string text)
    {
        InputField field = Touchable<InputField>(path);
        if (field == null)
        {
            return false;
        }
        field.text = text;
        return true;
    }

    /// <summary>
    /// Every active object that shows a text or takes a click, typing or a slider's drag, with its path.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject go in EngineHost.AllObjects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            List<string> parts = new List<string>();
            foreach (Text t in go.GetComponents<Text>())
            {
                if (!string.IsNullOrEmpty(t.text))
                {
                    parts.Add("\"" + t.text.Replace("\n", "\\n").Replace("\u00A0", " ") + "\"");
                }
            }
            foreach (InputField f in go.GetComponents<InputField>())
            {
                parts.Add("[input \"" + f.text + "\"]");
            }
            foreach (Button b in go.GetComponents<Button>())
            {
                parts.Add(Usable(b) ? "[button]" : "[button, disabled]");
            }
            foreach (Toggle t in go.GetComponents<Toggle>())
            {
                parts.Add((t.isOn ? "[toggle on" : "[toggle off") + (Usable(t) ? "]" : ", disabled]"));
            }
            foreach (Slider s in go.GetComponents<Slider>())
            {
                parts.Add("[slider " + s.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "]");
            }
            if (parts.Count > 0)
            {
                sb.AppendLine(PathOf(go.transform) + "  " + string.Join(" ", parts));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Sets a field the scene would hold (an inspector value), public or not.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>
    /// Makes an object at a path under a parent (or a root), creating the missing steps.
    /// </summary>
    public static GameObject Make(string path, Transform parent = null)
    {
        Transform at = parent;
        foreach (string name in path.Split('/'))
        {
            Transform next = null;
            if (at != null)
            {
                for (int i = 0; i < at.childCount && next == null; i++)
                {
                    if (at.GetChild(i).name == name)
                    {
                        next = at.GetChild(i);
                    }
                }
            }
            else
            {
                GameObject root = Find(name);
                next = root == null ? null : root.transform;
            }
            if (next == null)
            {
                next = new GameObject(name).transform;
                if (at != null)
                {
                    next.SetParent(at);
                }
            }
            at = next;
        }
        return at.gameObject;
    }
}
