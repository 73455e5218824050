/*
 * A UI list entry for one suit: Awake finds its child widgets by their position in the hierarchy
 * and registers a click handler. SetSuitView fills in the name, completion count, progress bar,
 * finished marker, icon and rarity frame from the suit at a given index, and hides the entry when
 * there is none. A click writes the stored index into the shared SuitLogic's SelectNum.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Main.SuitSpace
{
    /// <summary>
    /// 套装按钮
    /// </summary>
    public class SuitItem : MonoBehaviour
    {
        private Button bSuitButton; //按钮
        private Text tSuitName; //名字
        private Text tSuitNum;  //数量
        private Image iSuitIcon;    //icon
        private Image iSuitFrame;   //frame
        private GameObject gSuitFinish; //是否完成
        private Slider sSuitSlider; //收集进度条
        private SuitLogic sSuitLogic;   //套装逻辑
        private int index = -1; //index  
        private void Awake()
        {
            SetSuitItem();
            sSuitLogic = SuitLogic.Instance;
            Game.Tool.OnClickCall.AddOnClick(bSuitButton, OnClickSuitIndex);
        }
        private void OnDestroy()
        {
            Game.Tool.OnClickCall.RemoveOnClick(bSuitButton, OnClickSuitIndex);
        }
        /// <summary>
        /// 点击跳转
        /// </summary>
        private void OnClickSuitIndex()
        {
            // The index stays -1 until SetSuitView has shown a suit, so a click before that sets
            // -1.
            sSuitLogic.SelectNum = index;
        }
        /// <summary>
        /// 设置套装item
        /// </summary>
        private void SetSuitItem()
        {
            // The list starts with this object itself, followed by its children in hierarchy
            // order. Reordering the prefab's children breaks these indices, and element 3 is
            // skipped.
            RectTransform[] sRTs = base.gameObject.GetComponentsInChildren<RectTransform>();
            bSuitButton = sRTs[0].GetComponent<Button>();
            tSuitName = sRTs[1].GetComponent<Text>();
            tSuitNum = sRTs[2].GetComponent<Text>();
            iSuitIcon = sRTs[4].GetComponent<Image>();
            iSuitFrame = sRTs[5].GetComponent<Image>();
            gSuitFinish = sRTs[6].gameObject;
            sSuitSlider = sRTs[7].GetComponent<Slider>();
        }

        /// <summary>
        /// 设置阅览
        /// </summary>
        public void SetSuitView(int index)
        {
            Suit sSuitFinish = sSuitLogic.GetSuitIndex(index);
            base.gameObject.SetActive(true);
            if(sSuitFinish == null)
            {
                base.gameObject.SetActive(false);
                return;
            }
            tSuitName.text = sSuitFinish.name;
            tSuitNum.text = string.Format("{0}/{1}",sSuitFinish.nFinishNum,sSuitFinish.suitPartModle.Count);
            // nFinish runs from 0 to 1000, so 500 gives a slider value of 0.5, and only 1000 shows
            // the finished marker.
            sSuitSlider.value = sSuitFinish.nFinish * 0.001f;
            gSuitFinish.SetActive(false);
            if(sSuitFinish.nFinish == 1000) {
                gSuitFinish.SetActive(true);
            }
            iSuitIcon.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(sSuitFinish.AbundleName, sSuitFinish.icon, 110);
            // Rarity 2 or lower uses frame 0, 3–4 uses frame 1 and above 4 uses frame 2; for
            // example, rarity 3 loads Frame_1.
            int nFrameIndex = sSuitFinish.rarity;
            if (nFrameIndex <= 2)
                nFrameIndex = 0;
            else if (nFrameIndex > 4)
                nFrameIndex = 2;
            else
                nFrameIndex = 1;

            iSuitFrame.sprite = Resources.Load("UI/FreeCloth/Frame_" + nFrameIndex, typeof(Sprite)) as Sprite;
            // The index is stored only after a successful fill, so a hidden entry keeps its
            // previous index.
            this.index = index;
        }
    }
}
