/*
 * In Awake, shows the texture at index LoadingBackground.Instance.Count on this RawImage, then
 * resets that shared count to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverBackground : MonoBehaviour {

    [SerializeField]
    private Texture[] backPath;

    private void Awake()
    {
        SetBackground(LoadingBackground.Instance.Count);
    }

    private void SetBackground(int count)
    {
        GetComponent<RawImage>().texture = backPath[count];
        LoadingBackground.Instance.Count = 0;
    }

}
