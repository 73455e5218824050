/*
 * Shop window shell. Awake finds the first Button and GridLayoutGroup beneath it, centres child 0,
 * and wires the Button to hide the parent object and raise ExitSpecialShop. The UpdataExitShow
 * overloads either restyle the exit button and grid or set the info text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UIView.Shop
{
    public class ShopGoods : MonoBehaviour
    {
        private GridLayoutGroup shopGoodsList;
        private Button shopExit;
        private Text shopInfo;
        private Transform itemParent;
        private void Awake()
        {
            // GetComponentInChildren also checks this object and returns the first match, so the
            // exit button must be the first Button in the hierarchy.
            shopExit = gameObject.GetComponentInChildren<Button>();
            shopGoodsList = gameObject.GetComponentInChildren<GridLayoutGroup>();
            shopInfo = transform.GetChild(0).GetChild(4).GetComponent<Text>();
            itemParent = shopGoodsList.transform;
            RectTransform rect = transform.GetChild(0).GetComponent<RectTransform>();
            rect.anchorMax = new Vector2(0.5f, 0.5f);
            rect.anchorMin = new Vector2(0.5f, 0.5f);
            rect.anchoredPosition3D = Vector3.zero;
            shopExit.onClick.AddListener(OnClickExit);
        }
        /// <summary>
        /// Items placed under this transform are laid out by the grid, so the cell settings in
        /// UpdataExitShow resize every one of them.
        /// </summary>
        public Transform ShopParent { get { return itemParent; } }
        void OnClickExit()
        {
            transform.parent .gameObject.SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent("ExitSpecialShop");
        }

        public void UpdataExitShow(Sprite spr)
        {
            Image exitImg = shopExit.GetComponent<Image>();
            exitImg.sprite = spr;
            exitImg.SetNativeSize();
            shopExit.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(469f, 707.5f, 0f);
            // Fixed 256 cells with 40 spacing on both axes.
            shopGoodsList.cellSize = new Vector2(256, 256);
            shopGoodsList.spacing = new Vector2(40f, 40f);
        }

        public void UpdataExitShow(string info)
        {
            shopInfo.text = info;
        }

    }
}
