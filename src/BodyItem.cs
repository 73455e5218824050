/*
 * Holds one worn clothing piece. Its setters place and size its RectTransform. SetOrderSprite
 * pushes a sort order into the linked BodyCloth, then loads a material by sprite and name. Parts
 * that get no material, or whose sprite does not match, are hidden.
 */
using UnityEngine;

public class BodyItem : MonoBehaviour
{
	public BodyCloth pv;
	public GameObject go;
	public int wear;
	RectTransform rectTrans;

	void Awake()
	{
		go = this.gameObject;
		rectTrans = gameObject.GetComponent<RectTransform>();
		// pv must already be assigned when Awake runs, because SetOrder is applied here using pv's
		// current order.
		pv.SetOrder();
	}
	public void SetPositon(Vector3 vec3)
	{
		rectTrans.anchoredPosition3D = vec3;
	}

	public void SetSize(Vector2 vec2)
	{

		rectTrans.sizeDelta = vec2;
	}

	/// <summary>
	/// 设置层级和图片
	/// </summary>
	public void SetOrderSprite(int order, string sprite,string name = null)
	{
		pv.order = order;
		pv.SetOrder();
        var m = Singleton<AssetsBundleManage>.Instance.LoadAbundleCloth(sprite,name);
        if (m == null)
        {
            pv.PartModleIgm.gameObject.SetActive(false);
        }else
        {

            pv.PartModleIgm.gameObject.SetActive(true);
        }
		pv.PartModleIgm.material = m;
        // The whole item is hidden when the Image has no sprite, no name was passed, or the
        // sprite's name differs from name, even if a material loaded.
        if (pv.PartModleIgm.sprite == null || string.IsNullOrEmpty(name) || name != pv.PartModleIgm.sprite.name)
        {
            gameObject.SetActive(false);
        }
	}
}
