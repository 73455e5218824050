/*
 * On Start, adds tag-based click sounds to the Buttons under each assigned root. Any exception
 * stops the remaining roots and is only logged.
 */
using UnityEngine;


public class SoundAdder : MonoBehaviour {

    [SerializeField]
    private Transform[] trans;
    // Use this for initialization
    void Start () {
        try
        {
            for (int i = 0; i < trans.Length; i++)
            {
                PlaySounds.Instance.SetSounds(trans[i], false);
            }
        }
        catch
        {
            Debug.Log("SoundAdder error");
        }
    }
}
