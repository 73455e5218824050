/*
 * Two small shop UI behaviours. ShopOther shows or hides two nested images and sets their
 * materials. ShopPrompt wires a two-button prompt: its buy button raises a shop-prompt event and
 * then closes the prompt.
 */
using Game.ModleMate;
using UnityEngine;
using UnityEngine.UI;
using Game.Sockets;
using Game.Tool;
namespace Game.UIView.Shop
{
    public class ShopOther : MonoBehaviour
    {
        Image shopImg;
        void Awake()
        {
            // Awake caches the grandchild image, so UpdateShow must not be called before Awake has
            // run.
            shopImg =  transform.GetChild(0).GetChild(0).GetComponent<Image>();
        }
        public void UpdateShow(Material spr ,Material spr2)
        {
            // A null first material hides the inner image. The outer image is looked up again on
            // each call and is hidden in the same way when the second material is null.
            shopImg.gameObject.SetActive(spr != null);
            shopImg.material = spr;
            Image image = transform.GetChild(0).GetComponent<Image>();
            if(spr2 == null)
            {
                image.gameObject.SetActive(false);
            }
            else
            {
                image.gameObject.SetActive(true);
                image.material = spr2;
            }
        }
    }
    public class ShopPrompt : MonoBehaviour
    {
        Button prompt1;
        Button prompt2;

        private void Awake()
        {
            // The prompt's buttons sit under the second child: its first child buys and its second
            // child exits.
            Transform tr = transform.GetChild(1);
            prompt1 = tr.GetChild(0).GetComponent<Button>();
            prompt2 = tr.GetChild(1).GetComponent<Button>();
            prompt1.onClick.AddListener(OnClickBuy);
            prompt2.onClick.AddListener(OnClickExit);
        }

        private void OnDestroy()
        {
            prompt1.onClick.RemoveListener(OnClickBuy);
            prompt2.onClick.RemoveListener(OnClickExit);
        }

        protected void OnClickExit()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Subclasses can override the buy action. The base action sends "Buy" with 0 through the
        /// dispatcher and then hides the prompt.
        /// </summary>
        protected virtual void OnClickBuy()
        {
            Singleton<EventDispatch>.Instance.TriggerEvent(HandlerID.Han_ShopPrompt, "Buy",0);
            OnClickExit();
        }
    }
}
