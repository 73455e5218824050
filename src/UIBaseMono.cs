/*
 * Base class for UI panels: virtual hooks show, hide or destroy the panel's GameObject, and a
 * static lookup finds a named component beneath it, which AddOnClick uses to attach button
 * listeners.
 */
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBaseMono : MonoBehaviour
{
    protected string monoName;

    public string MonoName
    {
        get { return monoName; }
    }

    public virtual void Enter(UIContent content)
    {
        this.gameObject.SetActive(true);
    }

    public virtual void Exit(UIContent content)
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike Exit and Hide, this destroys the GameObject, so the panel cannot be shown again
    /// afterwards.
    /// </summary>
    public virtual void Close(UIContent content)
    {
        Destroy(this.gameObject);
    }

    public virtual void Active(UIContent content)
    {
        this.gameObject.SetActive(true);
    }

    public virtual void Hide(UIContent content)
    {
        this.gameObject.SetActive(false);
    }

    public enum AnumType
    {
        None,
        BigToSmall,
        SmallToBig,
    }

    public delegate void UIBaseDelegate(string key, string value);

    /// <summary>
    /// Searches the object and all its children, including inactive ones, and returns the first
    /// component whose name matches exactly, or null.
    /// </summary>
    public static T GetObject<T>(string value, GameObject _object) where T : UnityEngine.Object
    {
        T[] list = _object.GetComponentsInChildren<T>(true);
        if (list == null)
        {
            return null;
        }
        int count = list.Length;
        Debug.Log("length:   " + count);
        for (int i = 0; i < count; ++i)
        {
            Debug.Log("t[i].name:   " + list[i].name + "   " + value);
            if (list[i].name == value)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// If no button has that name, nothing is attached and no error is raised.
    /// </summary>
    protected void AddOnClick(string value, UnityAction call)
    {
        Button button = UIBaseMono.GetObject<Button>(value, this.gameObject);
        if (button != null)
        {
            button.onClick.AddListener(call);
        }
    }
}
