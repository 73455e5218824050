/*
 * Spins a loading image while enabled, then fades it out on request. OnEnable resets the alpha to
 * 150 and rotates the object by Speed degrees every 0.05 s. LaodWaitRect starts a second repeating
 * tick that lowers alpha by 15. When alpha reaches 0, both ticks stop, the parent is hidden, and a
 * given transform's saved position may be restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadWaitAnim : MonoBehaviour
{
    public Image RectWait;
    private int InvokeCount;
    public int Speed = 10;
    private Vector3 vecAngles = Vector3.zero;
    private Color32 vecColor = new Color32(40, 30, 32, 155);
    string InvokeMethedName = "LaodWaitAnima";
    string InvokeColordName = "LaodWaitColor";

    #region 新增队伍显示3D部分
    private Transform bodyGame;
    private GameObject selfs;
    private Vector3 bodyPos;
    #endregion

    void OnEnable()
    {
        InvokeCount = 0;
        vecColor.a = 150;
        RectWait.color = vecColor;
        InvokeRepeating(InvokeMethedName, 0f, 0.05f);
    }
    private void LaodWaitAnima()
    {
        InvokeCount++;
        vecAngles.z = InvokeCount * Speed;
        transform.localEulerAngles = vecAngles;
    }

    public void LaodWaitRect()
    {
        InvokeRepeating(InvokeColordName, 0f, 0.05f);
    }

    public void LaodWaitRect(Transform game, Vector3 pos, GameObject selfs)
    {
        bodyGame = game;
        this.selfs = selfs;
        bodyPos = pos;
        InvokeRepeating(InvokeColordName, 0f, 0.05f);
    }

    private void LaodWaitColor()
    {
        // Alpha is a byte; from 150 it reaches exactly 0 after ten ticks, about half a second.
        vecColor.a -= 15;
        if (vecColor.a <= 0)
        {
            CancelInvoke(InvokeColordName);
            CancelInvoke(InvokeMethedName);
            transform.parent.gameObject.SetActive(false);
            //恢复原来位置
            if (bodyGame != null && selfs && selfs.activeSelf)
            {
                bodyGame.GetComponent<RectTransform>().anchoredPosition3D = bodyPos;
            }

            return;
        }
        RectWait.color = vecColor;
    }
}
