/*
 * Shows one attribute row of the creature preview: a name, up to five stars and an up or down
 * arrow. Rows are filtered by mSelfId, so a "ClothStar" event only updates the row whose id
 * matches.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 展示星级
/// </summary>
public class ShowClothStar : MonoBehaviour
{
    public int mSelfId;

    Image[] arrStarImg;//5个星星图

    Image mNatureUpImg;//属性上升or下降
    Text mNatureNameTex;//属性名称

    // Use this for initialization
    void Awake()
    {
        arrStarImg = gameObject.GetComponentsInChildren<Image>();
        mNatureNameTex = gameObject.GetComponentInChildren<Text>();
        // The arrow is expected to be the sixth Image found under this object, after the five
        // stars.
        mNatureUpImg = arrStarImg[5];

        UpDataStarUpActive();
        Singleton<EventDispatch>.Instance.AddEvent<int, string, int, eNatureValue>("ClothStar", UpDataShowStar);
    }

    private void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<int, string, int, eNatureValue>("ClothStar", UpDataShowStar);
    }
    /// <summary>
    /// 默认开关设置
    /// </summary>
    void UpDataStarUpActive()
    {
        gameObject.SetActive(false);

        for (int nIndex = 0; nIndex < 5; nIndex++)
        {
            arrStarImg[nIndex].gameObject.SetActive(false);
        }
        mNatureUpImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// 数据展示
    /// </summary>
    /// <param name="id">属性对应id</param>
    /// <param name="mNature">属性文本</param>
    /// <param name="nStar">星级</param>
    /// <param name="eNature">属性类型</param>
    private void UpDataShowStar(int id, string mNature, int nStar, eNatureValue eNature)
    {
        if (mSelfId != id)
            return;
        gameObject.SetActive(true); // 打开属性

        // A row with no trend and zero stars is hidden, though its text and stars are still
        // updated below.
        if(eNature==eNatureValue.eNatureNone&&nStar==0)
            gameObject.SetActive(false);
        mNatureNameTex.text = mNature;

        for (int nIndex = 0; nIndex < 5; nIndex++)
        {
			// Star n is lit when n is below nStar. For example, 3 lights stars 0 to 2, values
			// above 5 light all five, and zero or less lights none.
			arrStarImg[nIndex].gameObject.SetActive(nIndex < nStar? true : false);	
			
		}


        // An eNature value other than these three leaves the arrow as it was.
        if (eNature == eNatureValue.eNatureNone)
        {
            mNatureUpImg.gameObject.SetActive(false);
        }
        else if (eNature == eNatureValue.eNatureUp)
        {
            mNatureUpImg.gameObject.SetActive(true);
            mNatureUpImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/3_shuxing_3");
        }
        else if(eNature == eNatureValue.eNatureDown)
        {
            mNatureUpImg.gameObject.SetActive(true);
            mNatureUpImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/3_shuxing_4");
        }

    }


}
