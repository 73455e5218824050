/*
 * Fills one jump button's label and toggles its task marker child.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvitationAddrJump : MonoBehaviour
{
    public void SetInfoShow(string content, bool isTask)
    {
        transform.GetChild(0).GetComponent<Text>().text = content;
        transform.GetChild(1).gameObject.SetActive(isTask);
    }
}
