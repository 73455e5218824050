/*
 * Shows one clothing reward in a popup: Cloth_Loots looks up the cloth model by its numeric id and
 * fills the rarity label and frame, name, icon, star row, colour tags, three attribute texts and a
 * new marker, and lights glow effects by rarity. The popup's own Button starts non-interactable
 * and is enabled by OnclickExit, which runs one second after a full fill or at once when filling
 * throws. A click then hides or destroys the popup through ActiveSelf, which may raise a named
 * dispatcher event, and raises ClothRewardEvent so a caller can move on. OnDisable turns the
 * effects off again so a reused popup starts without leftover glows.
 */
using Game;
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Award {
    public class TaskClothReward : MonoBehaviour {
        /// <summary>
        /// Signature of ClothRewardEvent, which OnclickClock raises after the popup has been hidden
        /// or destroyed.
        /// </summary>
        public delegate void RewardDelegate();
        private Vector3 tagPos = new Vector3(140, 0, 0);
        /// <summary>
        /// 显示item
        /// </summary>
        [SerializeField]
        private GameObject[] GameArray;
        public Text tClothTex;
        // 碎片
        public RectTransform rectChanceSize;
        /// <summary>
        /// Shown by Cloth_Loots when the model's Num does not exceed the amount just granted,
        /// hidden otherwise.
        /// </summary>
        public GameObject gameNewCloth;
        /// <summary>
        /// 继续抽
        /// </summary>
        private Button Jump;
        public event RewardDelegate ClothRewardEvent;
        /// <summary>
        /// Set by each Cloth_Loots call; when true, a click or a cloth of type 0 destroys the popup
        /// instead of hiding it.
        /// </summary>
        private bool isDestroy = false;

        private GameObject eftPlay1;
        private GameObject eftPlay2;
        private GameObject eftPlay3;
        /// <summary>
        /// Dispatcher event name that ActiveSelf raises with the destroy flag; null or empty means
        /// no event is raised.
        /// </summary>
        private string eventName;
        /// <summary>
        /// Relies on a fixed child layout: children 0 to 2 are the glow effects, child 3 is turned
        /// on for lottery rewards and child 4 is the Jump button.
        /// </summary>
        void Awake() {
            eftPlay1 = transform.GetChild(0).gameObject;
            eftPlay2 = transform.GetChild(1).gameObject;
            eftPlay3 = transform.GetChild(2).gameObject;
            
            Button kmCloth = gameObject.GetComponent<Button>();
            kmCloth.onClick.AddListener(OnclickClock);
            // Stays off until OnclickExit runs, so a click cannot close the popup before the fill
            // and its one-second delay have finished.
            kmCloth.interactable = false;

            Jump = transform.GetChild(4).GetComponent<Button>();
            Jump.onClick.AddListener(OnClickJump);
        }
        /// <summary>
        /// Cloth_Loots only ever switches effects on, so without this reset a glow from an earlier
        /// rarity would still show on the next reward.
        /// </summary>
        void OnDisable() {
            eftPlay1.SetActive(false);
            eftPlay2.SetActive(false);
            eftPlay3.SetActive(false);
        }



        /// <summary>
        /// 继续抽奖
        /// </summary>
        void OnClickJump() {
            // Hides the popup without raising ClothRewardEvent and triggers LotteryTenJump with
            // false instead.
            gameObject.SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent<bool>("LotteryTenJump", false);
        }
        /// <summary>
        /// Shifts an element's anchored position along x by posX, keeping y and z; x 100 with posX
        /// 140 gives 240.
        /// </summary>
        private void RewardMovePosition(GameObject moveGame, int posX) {
            RectTransform rectMove = moveGame.GetComponent<RectTransform>();
            Vector3 barkPos = rectMove.anchoredPosition3D;
            rectMove.anchoredPosition3D = new Vector3(barkPos.x + posX, barkPos.y, barkPos.z);
        }
        /// <summary>
        /// 奖励item特效
        /// </summary>
        private void RewardColor(List<string> list) {
            // 显示item颜色
            int count = list.Count;
            // Counts the slots that received a non-empty tag; slots from index up to the third are
            // hidden afterwards, so two shown tags leave only slot 2 hidden.
            int index = 0;
            Transform trans = GameArray [6].transform;

            // An empty list hides all three tag slots and stops here.
            if (count == 0) {
                for (int y = index; y < 3; y++) {
                    trans.GetChild(y).gameObject.SetActive(false);
                }
                return;
            }

            for (int n = 0; n < count; n++) {
                string faceText = FontTool.TagTool(list[n]);

                if (!string.IsNullOrEmpty(faceText)) {
                    trans.GetChild(n).GetComponentInChildren<Text>().text = faceText;
                    trans.GetChild(n).gameObject.SetActive(true);
                    index++;
                }
            }

            for (int n = index; n < 3; n++) {
                trans.GetChild(n).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 显示星级
        /// </summary>
        private void RewardStar(int rity) {
            // Ranks up to 4 play sound 27 and higher ranks sound 28, the same boundary that
            // separates the second and third rarity labels in Cloth_Loots.
            int star = rity;
            if (star <= 4) {
                PlaySounds.Instance.PlayBtnSounds(27);
            }
            else  {
                PlaySounds.Instance.PlayBtnSounds(28);
            }

            Transform trans = GameArray [5].transform;
            int count = trans.childCount;
            // Star objects are created only while the row has fewer children than the rank, so
            // they are reused across calls; 3 existing children and rank 5 create 2 more.
            for (int y = count; y < star; y++) {
                HttpInitCreat.InitHttpInitCreat("Prefab/Party/Rarity", trans, Vector3.zero, 0);
            }
            // Re-read so newly created stars are counted; then the first star children are shown
            // and the rest hidden, so 6 children with rank 3 shows 0 to 2 and hides 3 to 5.
            count = trans.childCount;
            for (int n = 0; n < count; n++) {
                trans.GetChild(n).gameObject.SetActive(n < star);
            }
        }
        /// <summary>
        /// 点击鼠标的时候
        /// </summary>
        private void OnclickClock() {
            // Hides every colour tag slot, then disables the button so a second click cannot run
            // the close again.
            Transform trans = GameArray [6].transform;
            int count = trans.childCount;
            for (int y = 0; y < count; y++) {
                trans.GetChild(y).gameObject.SetActive(false);
            }

            gameObject.GetComponent<Button>().interactable = false;
            // Hides or destroys according to the flag stored by Cloth_Loots, then notifies
            // ClothRewardEvent listeners.
            ActiveSelf(isDestroy);
            if (ClothRewardEvent != null) {
                ClothRewardEvent();
            }
        }
        /// <summary>
        /// 退出的时候
        /// </summary>
        private void OnclickExit() {
            // Invoked one second after a full fill and called directly from the catch, so the
            // popup becomes dismissable in both cases.
            gameObject.GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// isActive true means destroy and false means hide; the same value is passed to the named
        /// dispatcher event when one was given.
        /// </summary>
        private void ActiveSelf(bool isActive) {
            if (!isActive) {
                gameObject.SetActive(false);
               
            }
            else {
                Destroy(gameObject);
            }
            if (!string.IsNullOrEmpty(eventName)) {
               
                Singleton<EventDispatch>.Instance.TriggerEvent<bool>(eventName, isActive);
            }
        }
        /// <param name="isJump">是否跳过显示</param>
        /// <param name="isDestroy">是否关闭界面还是销毁界面</param>
        public void Cloth_Loots(string id, int num = 1, bool isJump = false, bool isDestroy = false, string mEventName = null,bool isLottery=false) {
            // Both values are kept for the later click: OnclickClock closes with isDestroy, and
            // ActiveSelf raises eventName.
            eventName = mEventName;
            this.isDestroy = isDestroy;

            int clothId;
            bool resultId = int.TryParse(id, out clothId);
            //是否跳过动画
            Jump.gameObject.SetActive(isJump);
            // A non-numeric id closes the popup at once by hiding it, whatever isDestroy says, and
            // raises eventName with false.
            if (!resultId) {
                ActiveSelf(false);
                return;
            }

         // Looked up outside the try; if it returns null, the first member access below throws
         // inside the try and the catch enables the button.
         ClothModle clothMo = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(clothId);

            try {
                // A count is shown only for more than one; the text is otherwise cleared.
                if (num > 1) {
                    tClothTex.text = string.Format("x " + num);
                }
                else {
                    tClothTex.text = string.Empty;
                }

                int rity = clothMo.CCDrarity;
                string textRity = string.Empty;
                int clarity = 0;
                // Rarity picks label, frame index and effects: up to 2 gives frame 0 and effect 3,
                // 3 to 4 frame 1 and effect 3, 5 to 6 frame 2 plus effect 1 for 5 or effect 2 for
                // 6; 7 or more keeps frame 0 with an empty label.
                if (rity <= 2) {
                    clarity = 0;
                    eftPlay3.SetActive(true);
                    textRity = Singleton<Language>.Instance.Get("21340");
                }
                else if (rity <= 4) {
                    clarity = 1;
                    eftPlay3.SetActive(true);
                    textRity = Singleton<Language>.Instance.Get("21341");
                }
                else if (rity < 7) {
                    clarity = 2;
                    textRity = Singleton<Language>.Instance.Get("21342");
                }
                //播放光特效
                if (rity == 5)
                {
                    eftPlay1.SetActive(true);
                }
                else if (rity == 6)
                {
                    eftPlay2.SetActive(true);
                }


                // 级别
                GameArray [1].GetComponent<Text>().text = textRity;
                // 设置名字
                GameArray [4].GetComponent<Text>().text = clothMo.CCDname;
                // The frame path ends with clarity, so rarity 3 loads UI/FreeCloth/frame_1.
                GameArray [3].GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/FreeCloth/frame_" + clarity);
                StringBuilder path = new StringBuilder("AbundleIcon/");
                //设置icon
                int clothType = FontTool.GetClothesType(clothMo.CCDType);
                // Type 0 ends the fill: the popup is closed at once through ActiveSelf, and no
                // icon, stars, tags or delayed OnclickExit follow.
                if (clothType == 0)
                {
                    ActiveSelf(isDestroy);
                }
                else
                {
                    // The icon path becomes AbundleIcon/, the type value and a slash, then the
                    // icon name.
                    path.Append(FontTool.GetClothesType(clothMo.CCDType) + "/");
                    path.Append(clothMo.CCDIcon);

                    // In bundle mode the icon comes from the asset bundle manager as a material
                    // instead of a sprite loaded from the path.
                    if (HttpPublishClient.loadMode == eLoadMode.Abundle) {
                        GameArray [2].GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(clothMo.AbundleName, clothMo.CCDIcon, clothMo.CCDType);
                    }
                    else {
                        GameArray [2].GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(path.ToString());
                    }
                    // 设置星级
                    RewardStar(rity);
                    // 设置item颜色
                    List<string> listColor = clothMo.CCDcolor;
                    RewardColor(listColor);
                
                    // showSideEft
                    Text[] tTex = GameArray [7].GetComponentsInChildren<Text>();
                    // Exactly three attribute texts are filled, so GameArray[7] must hold at least
                    // three Text components.
                    for (int i = 0; i < 3; i++) {
                      tTex [i].text =  FontTool.NpcAttribute1Tool(clothMo.GetNatureSort (i).EnumNature);
                    }
                    Debug.Log(clothMo.Num);
                    // The new marker shows when Num is no greater than num: Num 1 with num 1 shows
                    // it, Num 3 with num 1 hides it.
                    if (clothMo.Num - num > 0) {
                        gameNewCloth.SetActive(false);
                    }
                    else {
                        gameNewCloth.SetActive(true);
                    }
              
                    // Apart from the catch, this delayed call is the only place that lets a click
                    // close the popup.
                    Invoke("OnclickExit", 1);
                }

                if (isLottery)
                {
                    // Child 3 is turned on only for lottery rewards and is not turned off anywhere
                    // here.
                    transform.GetChild(3).gameObject.SetActive(true);
                }
            }
            catch (Exception ex) {
                // Enables the button so a popup that failed partway through filling can still be
                // closed by a click.
                OnclickExit();
                Debug.Log("ClothId:   " + clothId + "   服装获得显示错误:   " + ex.Message);
            }
        }
    }
}
