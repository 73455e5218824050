using UnityEngine;

/// <summary>
/// Hint panel that hides itself about two seconds after each time it is enabled.
/// </summary>
public class ErrorRpomptInfo : MonoBehaviour {
    float timeWait;
    private void OnEnable()
    {
        // Reset on every enable so a reused hint gets the full two seconds again.
        timeWait = 0;
    }
    void Update()
    {
        timeWait += Time.deltaTime;
        if(timeWait > 2)
        {
            Debug.Log("提示信息销毁....");
            gameObject.SetActive(false);
        }
    }
    
}
