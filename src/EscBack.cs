/*
 * Responds to the Escape key by showing the serialized object, and offers public handlers for
 * quitting the application or hiding a passed object.
 */
using UnityEngine;

public class EscBack : MonoBehaviour
{
    private bool isEsc = false;
    [SerializeField]
    private GameObject go;

    private void Instant()
    {
        GameObject g = GameObject.Instantiate(this.go);
        // Parents the copy under this object and resets its scale.
        g.transform.parent = transform;
        g.transform.localScale = Vector3.one;
    }

    public void Esc()
    {
        Application.Quit();
    }

    public void Esc(GameObject _go)
    {
        _go.SetActive(false);
    }

    void Update()
    {

        // GetKey stays true on every frame the key is held, so this branch runs each of those
        // frames rather than once per press.
        if (Input.GetKey(KeyCode.Escape))
        {
            isEsc = true;
            if (isEsc == true)
            {
                if (go != null)
                {
                    go.SetActive(true);
                }
                else
                {
                    Instant();
                }
                isEsc = false;
            }

        }

    }
}
