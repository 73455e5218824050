/*
 * Exposes the container transform, entry prefab and RectTransform that other code uses to place
 * entries under this object. The transform and rect are captured in Awake, so both read null
 * before it runs.
 */
using UnityEngine;

public class PlayerGenList : MonoBehaviour {
    private Transform parent;
    [SerializeField]
    private GameObject pglPrefab;
    private RectTransform su_rect;
    void Awake()
    {
        parent = transform;///< 按鈕放置
        su_rect = GetComponent<RectTransform>();
    }

    public Transform Parent
    {
        get
        {
            return parent;
        }
    }

    public GameObject PglPrefab
    {
        get
        {
            return pglPrefab;
        }
    }

    public RectTransform su_Rect
    {
        get
        {
            return su_rect;
        }
    }


}
