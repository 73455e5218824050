/*
 * Runs a reward panel whose parts are found by child index when it wakes: child 1 closes it, child
 * 2 is the claim button, and children 3 and 4 show the name and the description. SetInfo fills the
 * texts and sets the button's label and state from a status value. Clicking the claim button here
 * only relabels and disables it. Award exposes the same button to callers.
 */
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace Main.SuitSpace
{
    public class SuitAwardes : MonoBehaviour
    {
        private Text name;
        private Text info;
        private Text btnFont;
        private Button exit;

        private Button btnAward;
        public Button Award { get { return btnAward; } }

        void Awake()
        {
            name = transform.GetChild(3).GetComponent<Text>();
            info = transform.GetChild(4).GetComponent<Text>();
            exit = transform.GetChild(1).GetComponent<Button>();
            btnAward = transform.GetChild(2).GetComponent<Button>();
            btnFont = btnAward.GetComponentInChildren<Text>();
            btnAward.onClick.AddListener(SetAwardFont);
            exit.onClick.AddListener(Exit);
        }

        void SetAwardFont()
        {
            btnFont.text = Singleton<Language>.Instance.Get("21384");
            btnAward.interactable = false;
        }

        private void Exit()
        {
            // This clears every listener on the claim button, including any added through Award,
            // before the panel object is destroyed.
            btnAward.onClick.RemoveAllListeners();
            exit.onClick.RemoveListener(Exit);
            Destroy(gameObject);
        }

        /// <summary>
        /// Status 0 leaves the button enabled. Status 1 shows the same label SetAwardFont sets and
        /// disables the button. Any other value shows a third label and also disables it.
        /// </summary>
        public void SetInfo(string nam, string inf, int value)
        {
            name.text = nam;
            // Commas in the description arrive as '^'.
            info.text = inf.Replace('^', ',');
            if (value == 0)
            {
                btnFont.text = Singleton<Language>.Instance.Get("21155");
            }
            else if (value == 1)
            {
                btnFont.text = Singleton<Language>.Instance.Get("21384");
                btnAward.interactable = false;
            }
            else
            {
                btnFont.text = Singleton<Language>.Instance.Get("21385");
                btnAward.interactable = false;
            }
        }
    }
}
