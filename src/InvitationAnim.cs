/*
 * Fades an Image, a Text, or the Image of every child from transparent to opaque, then removes
 * itself. Awake sets alpha to 0, and each Update adds 0.05.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 供邀请函的界面使用
/// </summary>
public class InvitationAnim : MonoBehaviour
{
    void Awake()
    {
        // The checks run in this order: the object's own Image, then its own Text, then its
        // children. Only the first match is faded.
        if (GetComponent<Image>() != null)
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        else if (GetComponent<Text>() != null)
        {
            // The same RGB is restored with alpha 1 when the fade ends, so the text keeps this
            // color.
            GetComponent<Text>().color = new Color(0.29f, 60.0f / 255.0f, 66.0f / 255.0f, 0);
        }
        else
        {
            // Every child must carry an Image, or this loop throws.
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Image>() != null)
        {
            ChangeAlaph<Image, Text>(GetComponent<Image>());

            // Alpha still rises while it equals 1, so the component finishes only once alpha
            // passes 1. At that point the color is pinned to opaque white.
            if (GetComponent<Image>().color.a <= 1)
            {
                GetComponent<Image>().color += new Color(0, 0, 0, 0.05f);
            }
            else
            {
                GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Destroy(this);
            }

        }
        else if (GetComponent<Text>() != null)
        {
            if (GetComponent<Text>().color.a <= 1)
            {
                GetComponent<Text>().color += new Color(0, 0, 0, 0.05f);
            }
            else
            {
                GetComponent<Text>().color = new Color(0.29f, 60.0f / 255.0f, 66.0f / 255.0f, 1);
                Destroy(this);
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Destroy takes effect after this frame, so every child is still stepped in the
                // Update where the first child passes 1.
                if (transform.GetChild(i).GetComponent<Image>().color.a <= 1)
                {
                    transform.GetChild(i).GetComponent<Image>().color += new Color(0, 0, 0, 0.05f);
                }
                else
                {
                    transform.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    Destroy(this);
                }
            }
        }
    }

    void ChangeAlaph<T1, T2>(T1 component1 = null, T2 component2 = null) where T1 : Image where T2 : Text
    {
        T1 tAlaph1 = component1;
        if (component1 == null)
        {

        }
    }
}
