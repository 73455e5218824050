/*
 * Sets how one clothing part is drawn in front of or behind others, using its order field. As a UI
 * element it gets its own Canvas with sorting overridden; otherwise every child Renderer gets that
 * sorting order. Awake caches the part's Transform and Image for callers.
 */
using UnityEngine;
using UnityEngine.UI;


public class BodyCloth : MonoBehaviour {

    /// <summary>
    /// 层级
    /// </summary>
    public bool isHierarchy = true;
    public int order;
    public int hierarchyId;
    public Image PartModleIgm;
    public Transform PartModleTrans;

    void Awake()
    {
        PartModleTrans = this.transform;
        PartModleIgm = GetComponent<Image>();
    }

    public void SetOrder()
    {
        if (isHierarchy)
        {
            Canvas c = GetComponent<Canvas>();
            if (c == null)
            {
                // A Canvas is added only when one is missing, so repeated SetOrder calls reuse the
                // same Canvas.
                c = gameObject.AddComponent<Canvas>();
            }
            c.overrideSorting = true;
            c.sortingOrder = order;
        }
        else
        {
            Renderer[] r = GetComponentsInChildren<Renderer>();
            foreach (var item in r)
            {
                item.sortingOrder = order;
            }
        }
    }
}
