/*
 * The static property returns the transform of the last instance to wake, and is null before any
 * wakes.
 */
using UnityEngine;

public class ParentTransform : MonoBehaviour
{
    /// <summary>
    /// 所有操场物体的父物体
    /// </summary>
    static Transform transParent;
    public static Transform TransParent
    {
        get { return ParentTransform.transParent; }
    }
    void Awake()
    {
        ParentTransform.transParent = this.transform;
    }

}
