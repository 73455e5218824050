/*
 * Confirmation popup for a shop refresh: child 1 holds the price text at index 2 and two buttons
 * at indices 3 and 4. Button 3 triggers Ha_RefreshShop with true and destroys the popup; button 4
 * only destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UIView.Shop
{
    public class RefreshPrShopView : MonoBehaviour
    {
        Text price;
        void Awake()
        {
            var _goods = transform.GetChild(1);
            price = _goods.GetChild(2).GetComponent<Text>();
            Button btn1 = _goods.GetChild(3).GetComponent<Button>();
            Button btn2 = _goods.GetChild(4).GetComponent<Button>();
            // Both handlers clear both buttons because Destroy takes effect at the end of the
            // frame, and a second click could fire again before then.
            btn1.onClick.AddListener(() =>
            {
                RefreshPrShop();
                btn1.onClick.RemoveAllListeners();
                btn2.onClick.RemoveAllListeners();
            });
            btn2.onClick.AddListener(() =>
            {
                RefreshPrShopExit();
                btn1.onClick.RemoveAllListeners();
                btn2.onClick.RemoveAllListeners();
            });
        }

        void RefreshPrShop()
        {
            Singleton<EventDispatch>.Instance.TriggerEvent(Game.Tool.HandlerID.Ha_RefreshShop, true);
            RefreshPrShopExit();
        }

        void RefreshPrShopExit()
        {
            Object.Destroy(gameObject);
        }

        public void RefreshPrShopPrice(string value)
        {
            price.text = value;
        }
    }
}
