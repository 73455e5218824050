/*
 * Keeps one scene-wide instance that moves transforms between a blur layer and their normal
 * parents. The parameterless overloads also hide or show the foreground effect and move the player
 * information panel. Callers reach it through Instance, which Awake sets.
 */
using UnityEngine;
using Game.ModleMate;
using Game.Tool;

public class BackMainManage : MonoBehaviour
{
    static BackMainManage instance;
    public static BackMainManage Instance
    {
        get
        {
            return instance;
        }
    }

    public Transform parentPlane;

    [SerializeField]
    private GameObject foreEffect;

    public Transform playerInfomation;

    private void Awake()
    {
        if (instance != null && instance != null)
        {
            // Only the component is removed here, not its GameObject, so the first registered
            // instance stays in use.
            Destroy(this);
            return;
        }
        instance = this;
    }

    public void SetBlurTrue(Transform blur, Transform PartModleent)
    {
        blur.SetParent(PartModleent);
    }

    public void SetBlurTrue(Transform PartModleent)
    {
        foreEffect.SetActive(false);
        playerInfomation.SetParent(PartModleent);
    }

    public void SetNorBlur(Transform blur)
    {
        blur.SetParent(parentPlane);
    }

    public void SetNorBlur()
    {
        // Any exception from these two calls is caught and ignored.
        try
        {
            foreEffect.SetActive(true);
            playerInfomation.SetParent(transform);
#pragma warning disable
        }
        catch
        {

        }
    }
}
