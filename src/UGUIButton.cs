/*
 * Makes clicks on the attached Image count only where its alpha is at least 0.1, unless isButton
 * is false at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIButton : MonoBehaviour
{
    private Image UBbutton;
    private float UBthreshold = 0.1f;
    public bool isButton = true;
    void Awake()
    {
        UBbutton = GetComponent<Image>();
        if (isButton)
        {
            UBbutton.alphaHitTestMinimumThreshold = UBthreshold;
        }
    }
}
