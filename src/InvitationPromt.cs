/*
 * Hides its GameObject when OnClickPromtExit is called.
 */
using UnityEngine;

public class InvitationPromt : MonoBehaviour
{


    public void OnClickPromtExit()
    {
        gameObject.SetActive(false);
    }
}
