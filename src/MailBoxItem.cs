/*
 * A Unity UI component that keeps private arrays of Text labels and Buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailBoxItem : MonoBehaviour
{
    Text[] mText;
    Button[] mButton;

}
