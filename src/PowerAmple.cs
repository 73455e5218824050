/*
 * Runs a purchase prompt with a buy button and a dismiss button. Buying adds BuyPower to the
 * parent. If Masonry exceeds 10, it sends the request and closes. Otherwise it shows a localized
 * message, hides the buy button and moves the dismiss button.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;
public class PowerAmple : MonoBehaviour
{
    Button btnBuy, btnFail;
    Text texPrompt;
    private void Awake()
    {
        transform.SetSiblingIndex(661);
        Button[] buttons = gameObject.GetComponentsInChildren<Button>();
        // Depends on child order: the first Button found is buy, the second is dismiss, and the
        // first Text is the prompt.
        btnBuy = buttons[0];
        btnFail = buttons[1];
        texPrompt = gameObject.GetComponentInChildren<Text>();
        OnClickCall.AddOnClick(btnBuy, PowerBuy);
        OnClickCall.AddOnClick(btnFail, FailPowerBuy);
    }
    public void SetPromptShow(string prompt)
    {
        texPrompt.text = prompt;
    }

    #region 通用方法
    private void FailPowerBuy()
    {
        OnClickCall.RemoveOnClick(btnBuy, PowerBuy);
        OnClickCall.RemoveOnClick(btnFail, FailPowerBuy);
        Destroy(gameObject);
    }

    private void PowerBuy()
    {
        Transform trans = transform.parent;
        BuyPower buyPower = trans.gameObject.AddComponent<BuyPower>();
        // A Masonry of exactly 10 counts as not enough.
        if (UserPlayer.Instance.Masonry > 10)
        {
            buyPower.Send(new Vector3(0, -866.600f, 0));
            FailPowerBuy();
        }
        else
        {
            SetPromptShow(Singleton<Language>.Instance.Get("21399"));
            btnBuy.gameObject.SetActive(false);
            btnFail.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20008");
            // With buy hidden, the dismiss button is moved so it sits alone at x 0.
            btnFail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -156, 0);
        }
    }
    #endregion
}
