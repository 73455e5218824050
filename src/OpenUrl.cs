/*
 * Opens the serialized URL with Application.OpenURL when the Button on this object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenUrl : MonoBehaviour
{
    [SerializeField]
    private string _url;

    void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => {
            Application.OpenURL(_url);
        });
    }
}
