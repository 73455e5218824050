/*
 * Sets up the creation screen. On Awake it adds one IHttpCreat component chosen by
 * CreatLogic.Instance.CreatType, then wires child 0 as the exit button and child 1 as the send
 * button. Send forwards to that component; exit clears the creation type and loads GameMain.
 */
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;

public class CreatChangeMgr : MonoBehaviour {

    [SerializeField]
    Transform mTransParent;
    public Transform TransParent
    { get { return mTransParent; } }

    [SerializeField]
    GameObject mGameFore;
    public GameObject GameFore
    { get { return mGameFore; } }

    Button mCreatExit;
    /// <summary>
    /// Returns the send button, not mCreatExit, and is null until Awake has run.
    /// </summary>
    public Button GameCreat
    { get { return mCreatHttp; } }

    IHttpCreat mHttp;

    Button mCreatHttp;
    void Awake()
    {
        HttpLoop.Instance.SetCamera(1);
        ResetAwake();
    }

    void OnDestroy()
    {
        mCreatHttp.onClick.RemoveListener(HttpSend);

    }

    void ResetAwake()
    {
        switch (CreatLogic.Instance.CreatType)
        {
            // CreatPart and CreatColor both add the same CreatClothColor component.
            case eCreatType.CreatPart:

                mHttp=gameObject.AddComponent<CreatClothColor>();
                break;

            case eCreatType.CreatColor:

                mHttp = gameObject.AddComponent<CreatClothColor>();
                break;

            case eCreatType.CreatBlue:

                mHttp = gameObject.AddComponent<CreatClothDesign>();
                break;

            case eCreatType.CreatEft:

                mHttp = gameObject.AddComponent<CreatClothEnchant>();
                break;

            case eCreatType.CreatRecover:
                
                mHttp = gameObject.AddComponent<CreatClothRecover>();
                break;

            // For any other type no component is added, and mHttp stays null.
            default:
                break;

        }
        // This depends on child order. A child without a Button gives null here, and the
        // AddListener call below then throws.
        mCreatExit = transform.GetChild(0).GetComponent<Button>();
        mCreatHttp = transform.GetChild(1).GetComponent<Button>();

        mCreatHttp.onClick.AddListener(HttpSend);
        mCreatExit.onClick.AddListener(ExitScene);
    }

    void ExitScene()
    {
        // The listener removes itself first, so later clicks on this button do nothing.
        mCreatExit.onClick.RemoveListener(ExitScene);
        CreatLogic.Instance.CreatType = eCreatType.CreatNone;
        GameStartLogic.Instance.LoadScence("GameMain");
        GameStartLogic.Instance.loadOverDo();
    }

    void HttpSend()
    {
        mHttp.HttpCreatSend();
    }


}
