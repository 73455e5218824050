/*
 * Drives a shop's refresh bar. Awake finds its texts and buttons by child index. The refresh
 * button raises a global refresh event, and the info button opens a tip window. Public setters
 * write the name, refresh cost and remaining-time texts. CoinmATShow writes the player's Coin and
 * Masonry totals. In the GameMain scene the two currency buttons are hidden and CoinmATShow leaves
 * them untouched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UIView.Shop
{
    public class ShopTimeRefresh : MonoBehaviour
    {
        private Text name;
        private Text refreshConsume;
        private Text refreshTime;
        private Button refresh;
        private Button refreshInfo;
        public Button coinBtn;
        public Button matBtn;

        void Awake()
        {
            // Takes the first Text found in the hierarchy, so the name label must come before any
            // other Text in child order.
            name = transform.GetComponentInChildren<Text>();
            // The layout is fixed by index: child 1 is the refresh button, child 2 holds the time
            // text as its child 1, child 4 is the info button and children 5 and 6 are the
            // currency buttons; reordering the prefab breaks these lookups.
            refresh = transform.GetChild(1).GetComponent<Button>();
            refreshConsume = refresh.transform.GetChild(2).GetComponentInChildren<Text>();
            refreshTime = transform.GetChild(2).GetChild(1).GetComponent<Text>();
            refreshInfo = transform.GetChild(4).GetComponent<Button>();
            refreshInfo.onClick.AddListener(RefreshInfo);
            refresh.onClick.AddListener(UpdataRefresh);
            coinBtn = transform.GetChild(5).GetComponent<Button>();
            matBtn = transform.GetChild(6).GetComponent<Button>();

            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameMain")
            {
                coinBtn.gameObject.SetActive(false);
                matBtn.gameObject.SetActive(false);
            }
        }

        void OnDestroy()
        {
            refresh.onClick.RemoveListener(UpdataRefresh);
        }

        void UpdataRefresh()
        {
            // Sends Ha_RefreshProm with the argument true through the EventDispatch singleton.
            Singleton<EventDispatch>.Instance.TriggerEvent(Game.Tool.HandlerID.Ha_RefreshProm, true);
        }

        void RefreshInfo()
        {
            GameObject go = UIViewWindows.ShowWindows("Prefab/Shop/UIWindownsShopInfoPrompt", Vector3.zero, 50010, UIViewWindows.IWindowsLayer.WinTip);
            // Child 5 of the window is its close button; listeners are cleared first so the button
            // keeps exactly one close handler even if ShowWindows returns a window that was
            // already wired.
            Button but = go.transform.GetChild(5).GetComponent<Button>();
            go.transform.GetChild(3).GetComponent<Text>().resizeTextForBestFit = true;
            but.onClick.RemoveAllListeners();
            but.onClick.AddListener(() => {
                // Closing only deactivates the window; it is not destroyed.
                go.SetActive(false);
            });
        }
        public void UpdataNameShow(string value)
        {
            name.text = value;
        }

        public void UpdataShow(string value)
        {
            refreshConsume.text = value;
        }

        public void UpdataShowTime(string time)
        {
            refreshTime.text = time;
        }

        public void CoinmATShow() {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameMain"){
                coinBtn.GetComponentInChildren<Text>().text = UserPlayer.Instance.Coin.ToString();
                matBtn.GetComponentInChildren<Text>().text = UserPlayer.Instance.Masonry.ToString();
            }
        }

    }

}
