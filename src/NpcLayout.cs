/*
 * Sets its RectTransform to 1080×1420, then each frame adds 357 height per child beyond four; six
 * children give 2134.
 */
using UnityEngine;

public class NpcLayout : MonoBehaviour
{
    void Start()
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1420);
    }

    void Update()
    {
        if (transform.childCount > 4)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1420 + 357 * (transform.childCount - 4));
        }
    }
}
