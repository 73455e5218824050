/*
 * Fills a lottery icon cell from item data. Each SetLotteryItem overload stores the given index,
 * loads the icon material only when assets come from bundles, loads the frame sprite, and passes
 * these with the item's fields to the inherited SetText. The first two overloads also set a
 * selected-count label and an available-count label.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Lottery
{
    public class LotteryIconItem : IconView {

        public Text             selectNum;
        public Text            CanUsingNum;


        /// <summary>
        /// Stays -1 until a SetLotteryItem call sets it; Index only reads it.
        /// </summary>
        int                             index               = -1;
        public LotteryIconItem()
        {

        }
        public int Index
        {
            get
            {
                return index;
            }
        }

        public void SetLotteryItem(int _index,LotteryIcon dataLott)
        {
            IconModle data=dataLott.LottIcon;
            index = _index;
            // In any other load mode icon stays null, and SetText receives null.
            Material icon = null  ;
            if (Game.Sockets.HttpPublishClient.loadMode == Game.Sockets.eLoadMode.Abundle)
            {
                icon = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(data.loadAbundle, data.clothSprName, data.kindId);
            }
            Sprite frame = Game.Tool.HttpInitCreat.LoadSprite(data.UiFrame);
            SetText(index,data.rarity, data.id, data.clothName, icon, frame,data.clothWear);
            // A SelectNum of 3 shows "x 3".
            selectNum.text = "x "+dataLott.SelectNum;
            // The label is a localized prefix followed by the item's Num.
            CanUsingNum.text = Singleton<Language>.Instance.Get("20151") + data.Num;
        }

        /// <summary>
        /// Works like the first overload, but the selected count comes from num instead of a
        /// LotteryIcon wrapper.
        /// </summary>
        public void SetLotteryItem(int _index,IconModle data,int num)
        {
            Material icon = null;
            if (Game.Sockets.HttpPublishClient.loadMode == Game.Sockets.eLoadMode.Abundle)
            {
                icon = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(data.loadAbundle, data.clothSprName, data.kindId);
            }
            index = _index;
            Sprite frame = Game.Tool.HttpInitCreat.LoadSprite(data.UiFrame);
            SetText(index, data.rarity, data.id, data.clothName, icon, frame, data.clothWear);
            selectNum.text = "x " + num;
            CanUsingNum.text = Singleton<Language>.Instance.Get("20151") + data.Num;
        }

        /// <summary>
        /// Leaves both count labels untouched, so they keep whatever text an earlier call gave
        /// them.
        /// </summary>
        public void SetLotteryItem(int _index, IconModle data)
        {
            Material icon = null;
            if (Game.Sockets.HttpPublishClient.loadMode == Game.Sockets.eLoadMode.Abundle)
            {
                icon = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(data.loadAbundle, data.clothSprName, data.kindId);
            }
            index = _index;
            Sprite frame = Game.Tool.HttpInitCreat.LoadSprite(data.UiFrame);
            SetText(index, data.rarity, data.id, data.clothName, icon, frame, data.clothWear);
        }
  
    }
}
