/*
 * Hides this object and its grandparent's sixth child's second child for players below level 14,
 * checked on Awake and again each time it is enabled.
 */
using UnityEngine;

public class TeachDelegate : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        if (UserPlayer.Instance.Level < 14)
        {
            this.gameObject.SetActive(false);
            transform.parent.parent.GetChild(5).GetChild(1).gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {

        if (UserPlayer.Instance.Level < 14)
        {
            this.gameObject.SetActive(false);
            transform.parent.parent.GetChild(5).GetChild(1).gameObject.SetActive(false);
        }

    }

}
