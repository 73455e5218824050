/*
 * Pulses an Image's blue channel each frame between 0.72 and 1 in steps of 0.01, so a swing from 1
 * down to 0.72 takes about 28 frames. The isadd flag, false at start, picks the direction and
 * flips at each bound.
 */
using UnityEngine;
using UnityEngine.UI;
public class ImageAlpha : MonoBehaviour {
    private Image mImage;
    private bool isadd;
    // Use this for initialization
    void Start()
    {
        mImage = GetComponent<Image>();
    }
    // Update is called once per frame
    void Update()
    {
        if (isadd)
        {
            if (mImage.color.b < 1.0f)
            {
                mImage.color += new Color(0f, 0f, 0.01f, 0f);
                if (mImage.color.b >= 1.0f)
                {
                    isadd = false;
                }
            }
        }
        if (!isadd)
        {
            if (mImage.color.b > 0.72f)
            {
                mImage.color += new Color(0f, 0f, -0.01f, 0f);
                if (mImage.color.b <= 0.72f)
                {
                    isadd = true;
                }
            }
        }
    }
}
