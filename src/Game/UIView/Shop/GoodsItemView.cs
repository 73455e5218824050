/*
 * Displays one shop goods entry. Awake caches the widgets under child 1 and wires the button;
 * UpdataGoodsInfo fills them from a positional string array and a sold value; a click raises
 * Han_ShopPrompt with the stored id. That id is set only by the parameterised UpdataGoodsInfo, so
 * a click before that sends 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.ModleMate;

namespace Game.UIView.Shop
{
    public class GoodsItemView : MonoBehaviour
    {
        private Button sellBtn;
        private Image good;
        private Text price;
        private Text name;
        private Text num;
        private Image coinType;
        private GameObject sell;
        private GameObject star;
        private int id;
        private void Awake()
        {
            // The layout needs a child 1 whose children 0 to 4, 6 and 7 are the goods image,
            // price, name, currency icon, sold overlay, count text and star.
            var goods = transform.GetChild(1);
            sellBtn = goods.GetComponent<Button>();
            good = goods.GetChild(0).GetComponent<Image>();
            price = goods.GetChild(1).GetComponent<Text>();
            name = goods.GetChild(2).GetComponent<Text>();
            coinType = goods.GetChild(3).GetComponent<Image>();
            sell = goods.GetChild(4).gameObject;
            num = goods.GetChild(6).GetComponent<Text>();
            star = goods.GetChild(7).gameObject;
            sellBtn.onClick.AddListener(OnClickNormal);
        }
        public int ID { get { return id; } }
        void OnClickNormal()
        {
            Singleton<EventDispatch>.Instance.TriggerEvent(Game.Tool.HandlerID.Han_ShopPrompt, string.Empty, id);
        }

        /// <summary>
        /// info is read by position: 0 is the icon path (or the cloth id for a blueprint), 1 the
        /// cloth id for cloth, 2 the count text, 3 the currency key, 4 the price, 5 the name and 6
        /// the kind. Index 6 is always read, so an array shorter than 7 throws.
        /// </summary>
        public void UpdataGoodsInfo(int id,string[] info, int value,bool isPrompt=false)
        {
            this.id = id;
            string photoname = info[0];
            Sprite spr = null;
            var _rect = good.GetComponent<RectTransform>();
           
            if (info[6] == "blueprint" || info[6] == "cloth")
            {
                int clothid = 0;
                if (info[6] == "blueprint")
                {
                    // A non-numeric entry leaves clothid at 0, and 0 is then looked up like any
                    // other id.
                    int.TryParse(info[0], out clothid);
                }
                else
                {
                    int.TryParse(info[1], out clothid);
                }
                ClothModle cloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(clothid);
                Debug.Log("当前设计图ID:" + clothid);
                Material material = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(cloth.AbundleName, cloth.CCDIcon, cloth.CCDType);
                name.text = cloth.CCDname;
                good.sprite = null;
                good.material = material;
                // Material icons get a fixed 174 size; with no sprite assigned, SetNativeSize
                // below leaves this size in place.
                _rect.sizeDelta = new Vector2(174, 174);
                _rect.anchoredPosition3D = new Vector3(2,35,0);
                num.text = "x" + cloth.CCDrarity;
                num.alignment = TextAnchor.MiddleRight;
                star.SetActive(true);
                good.transform.GetChild(0).gameObject.SetActive(info[6] == "blueprint" ? true : false);
            }
            else
            {
                good.material = null;
                spr = Game.Tool.HttpInitCreat.LoadSprite(photoname);
                name.text = info[5];
                num.text = info[2];
                num.alignment = TextAnchor.MiddleCenter;
                _rect.sizeDelta = new Vector2(256, 256);
                _rect.anchoredPosition3D = new Vector3(2,41, 0);
                star.SetActive(false);
                good.transform.GetChild(0).gameObject.SetActive(false);
            }
            good.gameObject.SetActive(true);
            // Cloth and blueprint icons have a material but no sprite, so they stay visible; only
            // a plain item whose sprite failed to load is hidden.
            if (spr != null)
            {
                good.sprite = spr;
            }
            else
            {
                if (good.material == null)  good.gameObject.SetActive(false);

            }
            // When a sprite is set, this replaces the 256 size assigned above with the sprite's
            // own size.
            good.SetNativeSize();
            price.text = info[4];
            // For currency keys other than coin and diamond, photoname still holds info[0], so the
            // goods icon is loaded into the currency slot.
            switch (info[3])
            {
                case "coin":
                    photoname = "UI/UIPartyMain/UITask/4_jinbi_1";
                    break;
                case "diamond":
                    photoname = "UI/UIPartyMain/UITask/4_zuanshi_1";
                    break;
            }
            coinType.sprite = Game.Tool.HttpInitCreat.LoadSprite(photoname);

            // isPrompt inverts clickability. A value of 0 with isPrompt false is clickable and
            // unmarked, while a nonzero value with isPrompt true shows the sold overlay but stays
            // clickable.
            if (value == 0)
            {
                sellBtn.interactable = isPrompt ? false : true;
                sell.SetActive(false);

            }
            else
            {
                sellBtn.interactable = isPrompt;
                sell.SetActive(true);
            }
        }

        /// <summary>
        /// Marks the entry as sold and disables clicking, leaving every other field as it was.
        /// </summary>
        public void UpdataGoodsInfo()
        {
            sell.SetActive(true);
            sellBtn.interactable = false;
        }

    }
}
