using UnityEngine;
using UnityEngine.UI;

public class ScrollText : MonoBehaviour {
    private float t = 0;
    public float[] speedArray=new float[5];
    private Text mText;
    private string[] textArray=new string[5];
    private int textNum = 0;
    private bool isadd = true;
    public Image backImage;
    public GameObject TalkFrame;

    // Use this for initialization
    void Start () {
        mText = GetComponent<Text>();
        textArray[0] = Language.Instance.Get("21103");
        textArray[1] = Language.Instance.Get("21104");
        textArray[2] = Language.Instance.Get("21105");
        textArray[3] = Language.Instance.Get("21106");
        textArray[4] = Language.Instance.Get("21107");
        mText.text = textArray[0];
    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log("ScrollText::Update");
        if (isadd == true)
        {
            if (mText.color.a < 2.8f) {
                Debug.Log("ScrollText::Update <2.8");
                mText.color = mText.color + new Color(0, 0, 0, speedArray[0]);
                if (mText.color.a > 1) {
                    // Above alpha 1 a second step is added, so with speed 0.05 the rise becomes
                    // 0.05 + 0.03 = 0.08 per frame.
                    mText.color = mText.color + new Color(0, 0, 0, speedArray[0] - (float)0.02);
                }
                if (mText.color.a >= 2.8f) {
                    isadd = false;
                    if (textNum == 2) {
                        backImage.gameObject.AddComponent<ImageAlpha>();
                    }
                }
            }
        }
        if (isadd == false)
        {
            if (mText.color.a > -0.5) {
                Debug.Log("ScrollText::Update >-0.5");
                mText.color = mText.color + new Color(0, 0, 0, -speedArray[0]);
                if (mText.color.a <= -0.5) {
                    isadd = true;
                    textNum++;
                    // Stops the background animation and leaves the image fully transparent.
                    if (textNum == 4) {
                        Destroy(backImage.GetComponent<ImageAlpha>());
                        backImage.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    }
                    // After the fifth line fades, shows TalkFrame and destroys this component; the
                    // return keeps textArray[5] from being read.
                    if (textNum == 5) {
                        TalkFrame.SetActive(true);
                        Destroy(this);
                        return;
                    }
                    mText.text = textArray[textNum];
                    
                } 
            }

        }
        

	}

}
