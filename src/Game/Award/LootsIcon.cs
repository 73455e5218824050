/*
 * Shows a reward icon and amount for a numeric reward type, then removes itself after a timed
 * sequence. Coin_Diamond stores an optional event name and picks a sprite path for types 0 to 5,
 * playing a sound for types 0 and 1. It sets the text to a localized prefix plus the amount. An
 * animation event on a child (CoinAnim) calls WaitScendTime, which freezes the child 0 Animator
 * for one second and resumes it for 0.6 seconds. It then destroys the object and fires the stored
 * event with true.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using Game.ModleMate;
using System.Collections.Generic;
using Game.Tool;

namespace Game.Award
{
    public class LootsIcon : MonoBehaviour
    {
        public Text su_icon;
        public Image su_icon_img;
        private string EventName;
        /// <summary>
        /// This field initializer is looked up once, when the component instance is created, not on
        /// each call.
        /// </summary>
        private string my_str = Language.Instance.Get("21072");
        //设置准备前的类型
        public void Coin_Diamond(int type, string num, string eventName = null)
        {
            EventName = eventName;
            string iconPath = string.Empty;
            if (type == 0)
            {
                PlaySounds.Instance.PlayBtnSounds(29);
                iconPath = "UI/UIPartyMain/UITask/4_jinbi_1";
            }
            else if (type == 1)
            {
                PlaySounds.Instance.PlayBtnSounds(30);
                iconPath = "UI/UIPartyMain/UITask/4_zuanshi_1";

            }
            else if (type == 2)
            {
                iconPath = "UI/UIPartyMain/UITask/1_huobi_5";
            }
            else if (type == 3)
            {
                iconPath = "UI/UIPartyMain/UITask/4_tili_1";
            }
            else if (type == 4)
            {
                iconPath = "UI/UIPartyMain/UITask/1_dinglan_8";
            }
            else if (type == 5)
            {
                iconPath = "UI/UIPartyMain/UITask/1_juedou_1";
            }
            su_icon_img.sprite = HttpInitCreat.LoadSprite(iconPath);
            su_icon_img.SetNativeSize();
            su_icon.text = my_str + num;
        }

        public void WaitScendTime()
        {
            transform.GetChild(0).GetComponent<Animator>().enabled = false;
            StartCoroutine(IAwardDestroy());
        }

        IEnumerator IAwardDestroy()
        {
            yield return new WaitForSeconds(1);
            this.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.6f);
            // Destroy takes effect after the current frame, so the event below still fires.
            Destroy(this.gameObject);
            if (!string.IsNullOrEmpty(EventName))
            {
                EventDispatch.Instance.TriggerEvent<bool>(EventName, true);
            }
        }

    }
}
