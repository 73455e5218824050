/*
 * The confirm button reports game exit to the SDK bridge. It then gets an Android Java object from
 * a static getInstance, passing this GameObject's name, and calls its restart method.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Sdk;

public class RestartDialog : MonoBehaviour {

    [SerializeField]
    private Button _confirm;

    void Awake()
    {
        _confirm.onClick.AddListener(Restart);

    }

    private void QuitApplication()
    {
        Application.Quit();
    }

    private void Restart()
    {
        SdkManage.SdkBridgeSame.GameExit();
        AndroidJavaClass restart = new AndroidJavaClass("com.privetro.restart.Restart");
        AndroidJavaObject restartJavaObj = restart.CallStatic<AndroidJavaObject>("getInstance", new object[] { this.gameObject.name });
        restartJavaObj.Call("restart");       
    }
}
