/*
 * Hides the object this component sits on whenever OnClick is invoked.
 */
using UnityEngine;

public class ChangeUIExit : MonoBehaviour
{
    public void OnClick()
    {
        // Deactivating also makes all its child objects inactive in the hierarchy.
        this.gameObject.SetActive(false);
    }

}
