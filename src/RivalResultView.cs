/*
 * Shows the outcome of a rival match: the score, the flower change, and either win effects or the
 * fail sprites, each with its result sound. The win effects are loaded from Resources and placed
 * under the fifth child of the view's first child.
 */
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

public class RivalResultView : MonoBehaviour
{
    [SerializeField]
    private Image RRVresult;

    public Image RRVfail;

    public Text RRVscore;

    public Text RRVflower;

    private string RRVeffectWinPath = "Effect/Eft_Par/UI/";

    private string path = "UI/Debut/";

    /// <summary>
    /// value1 is shown unchanged as the score. On a win value2 is shown one higher with a plus
    /// sign, so 4 becomes " + 5". On a loss it is shown one lower, so 4 becomes " 3".
    /// </summary>
    public void SetRRVview(int value1, int value2, bool win)
    {
        RRVscore.text = value1.ToString();

        Debug.Log(value2);
        if (win)
        {
            value2++;
            Debug.Log(value2);
            RRVflower.text = " + " + value2.ToString();
            RRVinstanceEffect2("Eft_UI_BM_Result_01");
            RRVinstanceEffect("Eft_UI_BM_Result_Win_01");
            PlaySounds.Instance.PlayBtnSounds(Logic.SoundKey.UI_result_sing);
        }
        else
        {
            value2--;
            Debug.Log(value2);
            RRVflower.text = " " + value2.ToString();
            RRVfail.sprite = Resources.Load(path + "1_di_3", typeof(Sprite)) as Sprite;
            RRVresult.sprite = Resources.Load(path + "2_shibai_1", typeof(Sprite)) as Sprite;
            PlaySounds.Instance.PlayBtnSounds(Logic.SoundKey.UI_result_fail);
        }

    }

    void RRVinstanceEffect(string pEffectPath)
    {
        GameObject pEffect = Resources.Load(RRVeffectWinPath + pEffectPath) as GameObject;
        Transform pSphere = Instantiate(pEffect).transform;
        // Assigning parent keeps the world transform; the local scale and position set next are
        // what finally apply.
        pSphere.parent = transform.GetChild(0).GetChild(4);
        pSphere.localScale = new Vector3(192f, 192f, 192f);
        pSphere.localPosition = new Vector3(0, 117f, 0);
    }

    /// <summary>
    /// Same as RRVinstanceEffect but with a larger scale (216) and a slightly lower offset (113).
    /// </summary>
    void RRVinstanceEffect2(string pEffectPath)
    {
        GameObject pEffect = Resources.Load(RRVeffectWinPath + pEffectPath) as GameObject;
        Transform pSphere = Instantiate(pEffect).transform;
        pSphere.parent = transform.GetChild(0).GetChild(4);
        pSphere.localScale = new Vector3(216f, 216f, 216f);
        pSphere.localPosition = new Vector3(0, 113f, 0);
    }
}
