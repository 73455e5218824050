/*
 * Zooms this object's RectTransform in steps, through BigZoomTop repeating every 0.02 seconds once
 * BenginBig starts it. benginBig flips on each BenginBig call and sets the direction: when set,
 * each tick adds 0.1 to scale while x is below 2; when clear, each tick removes 0.1 while x is
 * above 1. Start must run first to cache rectObject and changePos; ExitBig stops the timer and
 * snaps back to scale 1 at orgion.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
    Vector2 oldPosition = new Vector2();

    private float maxSize = 2;
    private float originalSize = 1;
    private Vector3 changeSize = new Vector3(0.1f,0.1f,0);
    private Vector2 changePos = Vector2.zero;
    private Vector3 orgion = new Vector3(-500, 101, 0);
    private GameObject parentObject;
    private RectTransform rectObject;

    private bool benginBig = false;

    public GameObject UMeffect;
    void Start()
    {
        parentObject = this.gameObject;
        rectObject = parentObject.GetComponent<RectTransform>();
        // (8.3, -3.5) * 0.1 * 100 is (83, -35), so a grow step shifts the anchor by (-83, 35) and
        // a shrink step undoes it.
        changePos = new Vector2(8.3f, -3.5f) * changeSize.x * 100;
       
    }

	public void BenginBig()
	{
			// This uses the flag's old value, so the effect hides when zooming in starts and shows
			// when zooming out starts.
			UMeffect.SetActive(benginBig);
			benginBig = !benginBig;
			InvokeRepeating("BigZoomTop", 0, 0.02f);
	}

	public void BenginBigChangeAll()
	{
		if(benginBig)
		{
            rectObject.localScale = new Vector3(1.9f,1.9f,0);
            rectObject.anchoredPosition3D = new Vector3(-1247, 416, 0);
		}
	}

	public void BenginBigChangeOrgion()
	{
		if(benginBig)
		{
            rectObject.localScale = Vector3.one;
		}
	}


    public void ExitBig()
    {
        if(benginBig)
        {
            CancelInvoke("BigZoomTop");
            rectObject.localScale = Vector3.one;
            rectObject.anchoredPosition = orgion;
			benginBig =false;
			UMeffect.SetActive(true);
        }
    }
   
    void BigZoomTop()
    {

        if (benginBig )
        {
            if(rectObject.localScale.x < maxSize)
            {
                rectObject.localScale = rectObject.localScale + changeSize;
                rectObject.anchoredPosition = rectObject.anchoredPosition - changePos;
                return;
            }
            CancelInvoke("BigZoomTop");
        }

        if (rectObject.localScale.x > originalSize)
        {
            rectObject.localScale = rectObject.localScale - changeSize;
            rectObject.anchoredPosition = rectObject.anchoredPosition + changePos;
        }
        else
            CancelInvoke("BigZoomTop");

    }
}
