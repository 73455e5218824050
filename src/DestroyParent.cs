/*
 * Makes this object's Button destroy its parent when clicked; DestroyP destroys any object passed
 * in.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyParent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.GetComponent<Button>().onClick.AddListener(DestroyGameObject);
    }

    public void DestroyGameObject()
    {
        Destroy(this.transform.parent.gameObject);
    }
	public void DestroyP(GameObject obj){
		Destroy (obj);
	}
}
