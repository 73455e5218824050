/*
 * Destroys its own GameObject 1.5 seconds after Awake.
 */
using UnityEngine;
using System.Collections;

public class TalkGenIe : MonoBehaviour
{
    void Awake() {
        StartCoroutine("GenFail");
    }

    IEnumerator GenFail() {
        yield return new WaitForSeconds(1.5f);
        Destroy(this.gameObject);
    }
}
