/*
 * Applies one clothing part to a store display slot: it loads the part's material from an asset
 * bundle, then sizes, places and shows the image. It returns 1 when the part is shown and 0
 * otherwise.
 */
using Game.Manage;
using UnityEngine;
using UnityEngine.UI;

public class ShowStoreClothBody : ShowClothBody
{
    protected override int SetFloorPartModle(string clothId,string PartModleid, int floor1, int index, int floor, Vector2 position, Vector2 size, int types = 0)
    {
        // A null, empty or "0" part id means no part and returns 0.
        if (!string.IsNullOrEmpty(PartModleid) && PartModleid != "0")
        {
            Debug.Log(string.Format("当前资源包名：{0}\n当服装部件：{1}", clothId, PartModleid));
            if (floor1 == 0)//如果没有传入floor1层级 
            {
                floor1 = floor;//移动到floor层级
            }
            // The sort order is set before the material load, so it stays changed even when
            // loading fails and 0 is returned.
            mCanvas[index].sortingOrder = floor1;//相对应的层级，控制遮掩显示
            Image sprite = mCanvas[index].GetComponent<Image>();
            Material mateApend = null;
            // Type 26 uses the background loader; every other type uses the cloth loader.
            if (types != 26)
            {
                mateApend = AssetsBundleManage.Instance.LoadAbundleCloth(clothId,PartModleid);//加载不同换装类型到对应的应对上
            }
            else if (types == 26)
            {
                mateApend = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(clothId, PartModleid);//当类型为背景时，使用背景加载
            }

            if (mateApend == null)
            {
                return 0;
            }
            sprite.material = mateApend;
            RectTransform rect = sprite.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector3(size.x, size.y, 0);
            rect.anchoredPosition3D = position;

            mShowCloth[index].SetActive(true);
        }
        else
        {
            return 0;
        }
        return 1;
    }
}
