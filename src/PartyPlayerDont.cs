/*
 * Drives one player display built from a serialized camera and rect transform, plus an optional
 * effect transform and dancer object. RenderMask prepares the camera to be kept by GameObjectDont,
 * and the remaining methods move, scale, rotate, show or hide those parts. SetEffectLeftRight
 * places the effect on one of two sides and mirrors its children to match.
 */
using UnityEngine;

public class PartyPlayerDont : MonoBehaviour
{
    [SerializeField]
    Camera mCamera;
    [SerializeField]
    RectTransform mPlayerGame;

    public GameObject game_Camera { get { return mCamera.gameObject; } }

    public Transform mParent { get { return mPlayerGame.parent; } }

    public void RenderMask()
    {
        AudioListener listener = mCamera.GetComponent<AudioListener>();
        // The camera keeps rendering but no longer carries its AudioListener.
        Destroy(listener);
        // 1 << 8 | 1 << 9 is 256 + 512 = 768, so only layers 8 and 9 are drawn.
        mCamera.cullingMask = 1 << 8 | 1 << 9;
    }

    public void PartModleCamera(ref int pDepth) { mCamera.depth = pDepth; }
    public void PartModleRectPos(ref Vector3 pPos) { mPlayerGame.anchoredPosition3D = pPos; }
    public void PartModleRotation(Vector3 localRotation) { mPlayerGame.localEulerAngles = localRotation; }
    /// <summary>
    /// With no argument this hides both the player rect and the effect.
    /// </summary>
    public void ActiveEnable(bool isAction = false)
    {
        mPlayerGame.gameObject.SetActive(isAction);
        if (effectCloth != null)
        {
            effectCloth.gameObject.SetActive(isAction);
        }
    }


    public GameObject danceBoy;
    public Transform effectCloth;
    public void SetEffectPosSize(Vector3 pos, Vector3 size)
    {
        if (effectCloth != null)
        {
            effectCloth.localPosition = pos;
            effectCloth.localScale = size;
        }
    }

    public void SetEffectLeftRight(int type)
    {
        if (effectCloth == null)
            return;

        // Type 3 turns the effect to 180 degrees yaw at x = 110; any other value returns it to 0
        // degrees at x = -115.
        if (type == 3)
        {
            // Returning when already on the requested side keeps repeated calls from flipping the
            // children twice.
            if (effectCloth.localEulerAngles.y == 180f)
                return;

            effectCloth.localPosition = new Vector3(110f, -131f, 54000f);
            effectCloth.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        else
        {
            if (effectCloth.localEulerAngles.y == 0f)
                return;

            effectCloth.localPosition = new Vector3(-115f, -131f, 54000f);
            effectCloth.localEulerAngles = Vector3.zero;
        }

        // Negating each child's local z mirrors it with the turn: a child at z = 20 moves to -20,
        // then back to 20 on the next side change.
        int count = effectCloth.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Vector3 pos = effectCloth.transform.GetChild(i).localPosition;
            pos.z = -pos.z;
            effectCloth.transform.GetChild(i).localPosition = pos;
        }
    }

    public void PartModlePos(ref Vector3 pPos)
    {
        // Moves this whole object in world space, unlike PartModleRectPos, which moves only the
        // rect.
        transform.position = pPos;
    }
    public void PartModleSize(ref Vector3 pSize)
    {
        transform.localScale = pSize;
    }
    /// <summary>
    /// Defaults to true, so a bare call shows the object.
    /// </summary>
    public void PartModleEnable(bool isAction = true)
    {
        gameObject.SetActive(isAction);
    }

    public void DanceBoyDisable()
    {
        if (danceBoy != null)
        {
            danceBoy.SetActive(false);
        }
    }
    public void DanceBoyEnable()
    {
        if (danceBoy != null)
        {
            danceBoy.SetActive(true);
        }
    }
}
