using System;
using System.Collections.Generic;

/// <summary>
/// 事件分发: listeners are kept per key (the strings of Game.Tool.HandlerID and the literals the
/// callers use). A trigger calls every listener added under that key whose argument types are the
/// trigger's, in the order they were added.
/// </summary>
public class EventDispatch : Singleton<EventDispatch>
{
    private Dictionary<string, List<Delegate>> mDicEvent = new Dictionary<string, List<Delegate>>();

    private void Add(string key, Delegate call)
    {
        List<Delegate> list;
        if (!mDicEvent.TryGetValue(key, out list))
        {
            list = new List<Delegate>();
            mDicEvent.Add(key, list);
        }
        list.Add(call);
    }

    /// <summary>
    /// Delegates compare by target and method, so a new delegate of the same method removes the
    /// one that was added.
    /// </summary>
    private void Remove(string key, Delegate call)
    {
        List<Delegate> list;
        if (mDicEvent.TryGetValue(key, out list))
        {
            list.Remove(call);
        }
    }

    /// <summary>
    /// A copy, so a listener may add or remove listeners while the trigger runs.
    /// </summary>
    private Delegate[] Get(string key)
    {
        List<Delegate> list;
        if (mDicEvent.TryGetValue(key, out list))
        {
            return list.ToArray();
        }
        return new Delegate[0];
    }

    public void AddEvent(string key, Action call)
    {
        Add(key, call);
    }

    public void AddEvent<T>(string key, Action<T> call)
    {
        Add(key, call);
    }

    public void AddEvent<T, T1>(string key, Action<T, T1> call)
    {
        Add(key, call);
    }

    public void AddEvent<T, T1, T2>(string key, Action<T, T1, T2> call)
    {
        Add(key, call);
    }

    public void AddEvent<T, T1, T2, T3>(string key, Action<T, T1, T2, T3> call)
    {
        Add(key, call);
    }

    public void RemoveEvent(string key, Action call)
    {
        Remove(key, call);
    }

    public void RemoveEvent<T>(string key, Action<T> call)
    {
        Remove(key, call);
    }

    public void RemoveEvent<T, T1>(string key, Action<T, T1> call)
    {
        Remove(key, call);
    }

    public void RemoveEvent<T, T1, T2>(string key, Action<T, T1, T2> call)
    {
        Remove(key, call);
    }

    public void RemoveEvent<T, T1, T2, T3>(string key, Action<T, T1, T2, T3> call)
    {
        Remove(key, call);
    }

    public void TriggerEvent(string key)
    {
        foreach (Delegate d in Get(key))
        {
            Action call = d as Action;
            if (call != null)
                call();
        }
    }

    public void TriggerEvent<T>(string key, T arg)
    {
        foreach (Delegate d in Get(key))
        {
            Action<T> call = d as Action<T>;
            if (call != null)
                call(arg);
        }
    }

    public void TriggerEvent<T, T1>(string key, T arg, T1 arg1)
    {
        foreach (Delegate d in Get(key))
        {
            Action<T, T1> call = d as Action<T, T1>;
            if (call != null)
                call(arg, arg1);
        }
    }

    public void TriggerEvent<T, T1, T2>(string key, T arg, T1 arg1, T2 arg2)
    {
        foreach (Delegate d in Get(key))
        {
            Action<T, T1, T2> call = d as Action<T, T1, T2>;
            if (call != null)
                call(arg, arg1, arg2);
        }
    }

    public void TriggerEvent<T, T1, T2, T3>(string key, T arg, T1 arg1, T2 arg2, T3 arg3)
    {
        foreach (Delegate d in Get(key))
        {
            Action<T, T1, T2, T3> call = d as Action<T, T1, T2, T3>;
            if (call != null)
                call(arg, arg1, arg2, arg3);
        }
    }
}
