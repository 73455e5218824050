using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 舞蹈点: one of the ten points of the dance mini-game (Prefab/Debut/DancePoint, built by
/// PointCreat). Its image lights over its pace time, and it can show as right or as an error.
/// </summary>
public class DancePoint : MonoBehaviour
{
    private RectTransform rect;
    private Image onImage;          //点亮
    private GameObject rightObj;    //正确
    private GameObject errorObj;    //错误
    private float paseTime;         //点亮用时(秒)
    private float speed = 1;        //速度
    private bool isOnImage;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        onImage = transform.Find("On").GetComponent<Image>();
        rightObj = transform.Find("Right").gameObject;
        errorObj = transform.Find("Error").gameObject;
        HideImage();
    }

    /// <summary>
    /// Sent once a frame until IsOnImage: each call lights the image a step, so it is full after
    /// PaseTime / Speed seconds, at once when PaseTime is 0.
    /// </summary>
    private void RefreshImage()
    {
        onImage.gameObject.SetActive(true);
        float alpha = 1;
        if (paseTime > 0)
        {
            alpha = onImage.color.a + Time.deltaTime * speed / paseTime;
        }
        if (alpha >= 1)
        {
            alpha = 1;
            isOnImage = true;
        }
        onImage.color = new Color(onImage.color.r, onImage.color.g, onImage.color.b, alpha);
    }

    //正确点
    private void RightImage()
    {
        rightObj.SetActive(true);
    }

    //错误点
    public void ErrorImage()
    {
        errorObj.SetActive(true);
    }

    //隐藏
    public void HideImage()
    {
        isOnImage = false;
        onImage.color = new Color(onImage.color.r, onImage.color.g, onImage.color.b, 0);
        onImage.gameObject.SetActive(false);
        rightObj.SetActive(false);
        errorObj.SetActive(false);
    }

    //点编号 1-10
    public int ID { get; set; }

    public RectTransform Rect
    {
        get { return rect; }
    }

    public float PaseTime
    {
        set { paseTime = value; }
    }

    public float Speed
    {
        set { speed = value; }
    }

    public bool IsOnImage
    {
        get { return isOnImage; }
    }
}
