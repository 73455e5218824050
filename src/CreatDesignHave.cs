/*
 * Shows how many copies of a design the player holds and toggles the recolor and make objects;
 * both methods use the children that Awake caches by index.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class CreatDesignHave : MonoBehaviour
{
    private GameObject mChangeColor;
    private GameObject mClothMake;
    private Text mHaveClothTex;


    private void Awake()
    {
        mChangeColor = transform.GetChild(1).gameObject;
        mClothMake = transform.GetChild(2).gameObject;
        mHaveClothTex = transform.GetChild(0).GetChild(0).GetComponent<Text>();
        transform.GetChild(0).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20151");
    }
    public void UpDateHaveClothNum(string num)
    {
        mHaveClothTex.text = num;
    }

    /// <summary>
    /// Shows or hides both objects and sets the count in one call.
    /// </summary>
    public void ResetHaveClothNum(string num,bool isColor, bool isMake)
    {
        mChangeColor.SetActive(isColor);
        mClothMake.SetActive(isMake);
        mHaveClothTex.text = num;
    }
}
