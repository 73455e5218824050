/*
 * Fades a hand Image in from transparent. ResetAlpha zeroes the alpha and starts HandUpdate every
 * 0.05 seconds, which adds 0.03 alpha per call until the alpha reaches 1. That takes about 34
 * calls, roughly 1.7 seconds, after which the next call cancels the repeat.
 */
using UnityEngine;
using UnityEngine.UI;
public class HandAlpha : MonoBehaviour
{
    public const string CallHandName = "HandUpdate";
    private Image handColor;
    private bool isAdd;
    Color colorConst = new Color(0, 0, 0, 0.03f);
    private void Awake()
    {
        handColor = gameObject.GetComponent<Image>();
    }
    void HandUpdate()
    {
        if (!isAdd)
        {
            handColor.color += colorConst;
            if (handColor.color.a >= 1)
            {
                isAdd = true;
            }
        }
        else
        {
            isAdd = true;
            CancelInvoke(CallHandName);
        }
    }
    public void ResetAlpha()
    {
        handColor.color = new Color(1, 1, 1, 0);
        InvokeRepeating(CallHandName, 0, 0.05f);
        isAdd = false;
    }
}
