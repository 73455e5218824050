/*
 * Shows up to five panels, each with its own row of petals. Start sets the camera and announces
 * this view through the Ha_DecutFlower event. InitReset must run before the other methods, since
 * it loads the sprites and fills the arrays they index. NatureShow then moves the highlight frame
 * between panels, FlowerEftShow lights a petal on the highlighted panel and UpdateNatureFont sets
 * the panel labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using Game.Tool;
using Game.Sockets;

namespace Game.UIView.Decut
{
    //花瓣
    public class DecutFlowerView : MonoBehaviour
    {

        private Transform[] natureFlower;
        private Image[] nature;
        private Sprite flowerSpr;
        private Sprite FrameSpr1;
        private Sprite FrameSpr2;
        /// <summary>
        /// Index of the highlighted panel; it stays -1 until NatureShow first runs, and that first
        /// call skips resetting a previous frame.
        /// </summary>
        private int natureID = -1;
        private int natureNum = 5;

        private void Start()
        {
            HttpLoop.Instance.SetCamera(1);
            Singleton<EventDispatch>.Instance.TriggerEvent<DecutFlowerView>(Game.Tool.HandlerID.Ha_DecutFlower, this);
        }

        public void InitReset(int num)
        {
            natureNum = num;
            //加载流光花瓣
            flowerSpr = HttpInitCreat.LoadSprite("UI/Debut/13-dengjihua");
            //加载流光框
            FrameSpr1 = HttpInitCreat.LoadSprite("UI/Debut/3_dinglan_1");
            FrameSpr2 = HttpInitCreat.LoadSprite("UI/Debut/3_dinglan_2");
            // The arrays always have five slots, but only the first natureNum children stay active
            // and get an image: with num 3, nature[3] and nature[4] stay null.
            natureFlower = new Transform[5];
            nature = new Image[5];

            for (int i = 0; i < 5; i++)
            {
                natureFlower[i] = transform.GetChild(i);
                natureFlower[i].gameObject.SetActive(i < natureNum);
                if (i < natureNum)
                {
                    nature[i] = natureFlower[i].GetChild(0).GetComponent<Image>();
                }

            }
        }

        //动态改变修辞样式
        public void NatureShow(int value, bool isFinish = true)
        {

            if (natureID != -1)
            {
                // The panel to reset is value minus 1 with wraparound: with five panels, value 0
                // resets panel 4 and value 2 resets panel 1.
                int x = value - 1;

                if (x < 0)
                {
                    x = natureNum - 1;

                }
                else if (x >= natureNum)
                {
                    x = 0;
                }
                nature[x].sprite = FrameSpr1;
             }
            natureID = value;
            // With isFinish false the index is still recorded, but no highlight frame is set.
            if (isFinish)
            {
               nature[value].sprite = FrameSpr2;
            }
        }

        //点亮花瓣特效
        public void FlowerEftShow(int index)
        {

            // Only children 1 to 5 are petals; child 0 of each panel is the image cached in
            // nature, so it is never passed.
            if (index < 1 || index >= 6)
            {
                return;
            }
            // The petal is lit on the panel last passed to NatureShow.
            Transform child = natureFlower[natureID].GetChild(index);
            child.GetComponent<Image>().sprite = flowerSpr;
            child.GetChild(0).gameObject.SetActive(true);

        }

        //修改修辞面板文字
        public void UpdateNatureFont(string[] str)
        {
            if (str == null)
            {
                return;
            }
            // str needs at least natureNum entries; each label is the Text found under the cached
            // panel image.
            for (int i = 0; i < natureNum; i++)
            {
                nature[i].GetComponentInChildren<Text>().text = str[i];
            }
        }

    }
}
