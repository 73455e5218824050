/*
 * Routes the Android back key (Escape) to the most recently enabled registered button, or opens a
 * quit dialog when none is registered. AndroidBackButton adds its Button to the shared list in
 * AndroidBackButtonManager on enable and removes it on disable. The controller survives scene
 * loads and checks the key every frame. In Awake it wires the dialog's OK and Cancel children to
 * quit or hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AndroidBackButton : MonoBehaviour
{
    private Button _button;

    void Awake()
    {
        _button = gameObject.GetComponent<Button>();
        if (!_button)
        {
            Destroy(this);
        }
    }

    void OnEnable()
    {
        // Because buttons are appended on enable, the list acts as a stack, and the back key
        // clicks whichever registered button was enabled last.
        AndroidBackButtonManager.GetInstance().ButtonList.Add(_button);
    }

    void OnDisable()
    {
        // List.Remove drops only the first matching entry, so each enable must pair with exactly
        // one disable to keep the stack in step.
        AndroidBackButtonManager.GetInstance().ButtonList.Remove(_button);
    }
}

public class AndroidBackButtonController : MonoBehaviour
{
    [SerializeField]
    private GameObject _dialog;
    private Button _ok;
    private Button _cancel;
    [SerializeField]
    [Tooltip("退出程序的响应隔间")]
    private float _quitResponseTime = 0.3f;

    void Awake()
    {
        DontDestroyOnLoad(this);

        if (_dialog)
        {
            _ok = _dialog.transform.Find("OK").GetComponent<Button>();
            _cancel = _dialog.transform.Find("Cancel").GetComponent<Button>();

            _ok.onClick.AddListener(ExitGame);
            _cancel.onClick.AddListener(HideDialog);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            int lenght = AndroidBackButtonManager.GetInstance().ButtonList.Count;

            if (lenght > 0)
            {
                // Only the last entry is clicked. For example, if a panel's close button is
                // enabled and then a popup's, back clicks the popup's button.
                AndroidBackButtonManager.GetInstance().ButtonList[lenght - 1].onClick.Invoke();
            }
            else
            {
                // With an empty list the quit dialog is shown instead.
                _dialog.SetActive(true);
            }
        }
    }

    private void ExitGame()
    {
        Debug.Log("Application Quit.");
        Game.Sdk.SdkManage.SdkBridgeSame.GameExit();
        Application.Quit();
    }

    private void HideDialog()
    {
        Debug.Log("Hide dialog");
        _dialog.SetActive(false);
    }
}

public class AndroidBackButtonManager
{
    /// <summary>
    /// Created eagerly once per process; ButtonList always returns this instance's list, whichever
    /// object it is read through.
    /// </summary>
    private static readonly AndroidBackButtonManager _instance = new AndroidBackButtonManager();
    private List<Button> _buttonList;

    private AndroidBackButtonManager()
    {
        _buttonList = new List<Button>();
    }

    public static AndroidBackButtonManager GetInstance()
    {
        return _instance;
    }

    public List<Button> ButtonList
    {
        get
        {
            return _instance._buttonList;
        }
    }
}
