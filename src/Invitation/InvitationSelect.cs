/*
 * Shows one party invitation card and lets the player drag it sideways. ISsetInvitation fills the
 * card from a Dance record: task label, name, invitation text, faction and title sprites, random
 * decoration sprites, a five-star row, and the power cost drawn as one or two digit sprites. The
 * Set...Path helpers turn record values into sprite names under UI/UIInvitation/. While
 * is_EndAnimator is true, every drag handler returns at once. During a drag the card's x follows
 * the pointer's offset from where the drag began, and DragEvent listeners receive the card's
 * anchored x. OnEnable collects the card's Text and Image components, which ISsetInvitation reads
 * by fixed index, so the prefab's hierarchy order must match those indices.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Invitation
{
    public class InvitationSelect : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// 第一次的时候未定位该物体的位置
        /// </summary>
        Vector3 fInitialPOS = Vector3.zero;
        Vector3 fFinishPos = Vector3.zero;

        /// <summary>
        /// The card's own RectTransform, set in Awake. OnEnable collects the child components from
        /// it.
        /// </summary>
        RectTransform ISrect;
        PartyInvitation ISinvitation;
        /// <summary>
        /// Every Text under the card, in hierarchy order, collected once. ISsetInvitation writes to
        /// indices 0 and 2.
        /// </summary>
        Text[] ISdanceTex;
        /// <summary>
        /// Every Image under the card, in hierarchy order. The card's own Image comes first because
        /// GetComponentsInChildren includes the root object. ISsetInvitation uses indices 1, 2, 3,
        /// 6 and 8 to 11, so the card needs at least twelve Images.
        /// </summary>
        Image[] ISdanceImg;
        Vector3 ISbaseV3 = new Vector3(1080, 0, 0);
        int IScount = 1;
        Vector3 invalPoint = new Vector3(0, 1, 0);

        /// <summary>
        /// fPosition carries an x coordinate: the anchored x while dragging, or 0 when a release
        /// lands in the middle band. The calls in this class pass only the first argument, so
        /// is_select stays false.
        /// </summary>
        public delegate void DragDelegate(int fPosition, bool is_select = false);
        public event DragDelegate DragEvent;
        /// <summary>
        /// 手指拖动的位置
        /// </summary>
        Vector3 onDragPosition = Vector3.zero;

        /// <summary>
        /// OnDestroy removes this button's listeners without a null check, so it must be assigned
        /// in the inspector.
        /// </summary>
        public Button mDanceInfomation;

        /// <summary>
        /// Starts true, so drags are ignored until something clears this public flag. OnEndDrag
        /// sets it again on every release that gets past its guard.
        /// </summary>
        public bool is_EndAnimator = true;
        bool ISinvitial = false;

        bool is_darag;

        /// <summary>
        /// Refers to the same RectTransform as ISrect. It stays null until the first OnEnable,
        /// which makes it the marker for the one-time component collection.
        /// </summary>
        RectTransform mRect;

        /// <summary>
        /// The pointer's world-space x offset from the drag start point. OnEndDrag compares it with
        /// -1 and 1.
        /// </summary>
        float nPositionX;

        public RectTransform ISstar;

        /// <summary>
        /// Prefix joined to the names the Set...Path helpers return to form Resources paths.
        /// </summary>
        private string spritePath = "UI/UIInvitation/";
        void OnEnable()
        {
            // Only the first enable collects the arrays. Unity runs Awake before OnEnable on the
            // same object, so ISrect is already set here.
            if (mRect == null)
            {
                mRect = GetComponent<RectTransform>();
                if (ISdanceTex == null)
                    ISdanceTex = ISrect.GetComponentsInChildren<Text>();
                if (ISdanceImg == null)
                    ISdanceImg = ISrect.GetComponentsInChildren<Image>();
                // Image 2 stays hidden until ISsetInvitation sees an unlimited value of 1 or -2.
                ISdanceImg[2].gameObject.SetActive(false);
            }
        }

        void OnDestroy()
        {
            mDanceInfomation.onClick.RemoveAllListeners();
        }

        void Awake()
        {
            ISrect = GetComponent<RectTransform>();
            ISinvitation = GameStartLogic.Instance.Invitation;
        }

        /// <summary>
        /// 开始拖拽
        /// </summary>
        /// <param name="eventData"></param>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (is_EndAnimator) return;
            is_darag = false;
            // Records where the pointer meets the card's plane in world space. Every later move is
            // measured from this point.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(mRect, eventData.position,
                eventData.pressEventCamera, out onDragPosition);
        }

        /// <summary>
        /// 拖拽中
        /// </summary>
        /// <param name="eventData"></param>
        public void OnDrag(PointerEventData eventData)
        {
            if (is_EndAnimator) return;
            is_darag = true;
            Set_Point_PosX(eventData);
        }

        /// <summary>
        /// 结束拖拽
        /// </summary>
        /// <param name="eventData"></param>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (is_EndAnimator) return;

            // Always 0 here, so the middle-band branch reports position 0 to listeners.
            int t_number = 0;

            // The flag is raised before the checks. A release with nPositionX at or below -1, or
            // above 1, leaves dragging blocked, because neither branch clears it. Only the middle
            // band re-enables dragging, snaps the card back to world (0, 1, 0) and notifies
            // listeners. Example: a drag that began at world x 2.0 and last moved to 2.5 gives
            // 0.5, which snaps back; one that moved to 0.5 gives -1.5, which stays blocked.
            is_EndAnimator = true;

            if (nPositionX <= -1)
            {
            }
            else if (nPositionX > 1)
            {
            }
            else
            {
                is_EndAnimator = false;
                mRect.position = new Vector3(0, 1, 0);
                if (DragEvent != null)
                {
                    DragEvent(t_number);
                }
            }
        }

        void Set_Point_PosX(PointerEventData eventData)
        {
            Vector3 p_V3;
            // The card moves only when the screen point hits the card's plane and a drag is in
            // progress.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(mRect, eventData.position,
                eventData.pressEventCamera, out p_V3) && is_darag)
            {
                // Example: a drag that began at world x 3.0 with the pointer now at 3.4 gives 0.4.
                nPositionX = (p_V3.x - onDragPosition.x);

                if (DragEvent != null)
                {
                    // Listeners get the anchored x read before the move below, so they see the
                    // card's position from the previous drag step.
                    DragEvent((int)mRect.anchoredPosition3D.x);
                }
                // The offset itself becomes the world x, with y fixed at 1. The card therefore
                // moves as if the drag began with it at world x 0, the same spot OnEndDrag snaps
                // it back to.
                mRect.position = new Vector3(nPositionX, 1, 0);
            }
        }

        /// <summary>
        /// 设置邀请函的信息UI
        /// </summary>
        /// <param name="pItem">邀约函.</param>
        /// <param name="pSpr">带入邀约函.</param>
        public void ISsetInvitation(Game.ModleMate.Dance pItem, Sprite pSpr)
        {
            // Restores full opacity, because the task-cover branch below makes the background
            // transparent and the card may be refilled with another dance.
            GetComponent<Image>().color = new Color(1, 1, 1, 1);
            // Child 14 holds an InvitationTask whose inviTaskDic maps dance ids to a mode string.
            InvitationTask IStask = transform.GetChild(14).GetComponent<InvitationTask>();
            transform.GetChild(11).GetChild(0).GetComponent<Text>().text = pItem.TaskName;

            // Cleared so that a dance without an unlimited value opens the interview popup with
            // empty text.
            sInterview = string.Empty;
            ISdanceImg[2].gameObject.SetActive(false);
            Debug.Log(ISdanceImg[2].gameObject.name);
            // Old listeners are removed first, so refilling the same card does not stack
            // LoadInvitation calls.
            ISdanceImg[2].GetComponent<Button>().onClick.RemoveAllListeners();
            ISdanceImg[2].GetComponent<Button>().onClick.AddListener(() =>
            {
                LoadInvitation();
            });

            // The task label shows only when TaskName produced non-empty text. That text is then
            // rewritten with language entry 21298 in front of the name.
            if (transform.GetChild(11).GetChild(0).GetComponent<Text>().text != string.Empty)
            {
                transform.GetChild(11).gameObject.SetActive(true);
                transform.GetChild(11).GetChild(0).GetComponent<Text>().text = Singleton<Language>.Instance.Get("21298") + pItem.TaskName;
            }
            else
                transform.GetChild(11).gameObject.SetActive(false);


            // For dances listed in the task dictionary, the background becomes transparent, the
            // task panel shows and the task label hides. Only the "Cover" mode writes the name and
            // invitation text into the panel; any other mode shows the panel unchanged.
            if (IStask.inviTaskDic.ContainsKey(pItem.Id))
            {
                GetComponent<Image>().color = new Color(1, 1, 1, 0);
                IStask.gameObject.SetActive(true);
                transform.GetChild(11).gameObject.SetActive(false);
                switch (IStask.inviTaskDic[pItem.Id])
                {
                    case "Cover":
                        IStask.transform.GetChild(0).GetComponent<Text>().text = pItem.Name;
                        IStask.transform.GetChild(1).GetComponent<Text>().text = pItem.Invitations;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                IStask.gameObject.SetActive(false);
            }

            ISdanceTex[2].text = FontTool.NpcFactionTool(pItem.Famliy);

            ISrect.GetComponent<Image>().sprite = pSpr;
            ISdanceTex[0].text = pItem.Name;
            ISdanceTex[2].text = pItem.Invitations;
            // Faction values "1" to "17" map to 9_shili_1 to 9_shili_17. For example, Famliy "3"
            // loads UI/UIInvitation/9_shili_3, and any unknown value gets 10_shuxing_11.
            // SetNativeSize then gives the image the loaded sprite's pixel size.
            ISdanceImg[1].sprite = Resources.Load<Sprite>(spritePath + SetSpritePath(pItem.Famliy));
            Debug.Log(ISdanceImg[1].name);
            Debug.Log(pItem.Famliy);
            ISdanceImg[1].SetNativeSize();
            // Values 1 and -2 each show image 2 with their own sprite and set the text its
            // button's popup will display. Any other value keeps image 2 hidden and the text
            // empty.
            if (pItem.unlimited == 1)
            {
                ISdanceImg[2].gameObject.SetActive(true);
                ISdanceImg[2].sprite = Resources.Load<Sprite>("UI/UIInvitation/13_wuxianwuhui_1");
                sInterview = Singleton<Language>.Instance.Get("21299");
            }
            else if (pItem.unlimited == -2)
            {
                ISdanceImg[2].gameObject.SetActive(true);
                ISdanceImg[2].sprite = Resources.Load<Sprite>("UI/UIInvitation/13_wuxianwuhui_2");
                sInterview = Singleton<Language>.Instance.Get("21300");
            }

            // Title uses the same lookup as faction. Several tags appear in two spellings that
            // share one sprite; for example, "dress" and the case just above "dress" both give
            // 11_biaoqian_50.
            ISdanceImg[3].sprite = Resources.Load<Sprite>(spritePath + SetSpritePath(pItem.Title));
            ISdanceImg[6].sprite = Resources.Load<Sprite>(spritePath + SetRandomScentencePath(pItem.RandomScentence));
            // Out-of-range random values fall back to the first sprite. For example, RandomImage
            // 12 loads 7_guaitu_1 and RandomScentence 9 loads 8_suijituya_1.
            ISdanceImg[8].sprite = Resources.Load<Sprite>(spritePath + SetRandomImagePath(pItem.RandomImage));
            int t_Level = pItem.Level;
            // Child 8 of the card holds the star objects and needs at least five children.
            Transform star = ISrect.GetChild(8);

            //设置请柬的星级
            for (int i = 0; i < 5; i++)
            {
                // Level 3 shows stars 0 to 2 and hides stars 3 and 4. Levels above 5 show all five
                // stars; zero or negative levels show none.
                if (i < t_Level)
                    star.GetChild(i).gameObject.SetActive(true);
                else
                    star.GetChild(i).gameObject.SetActive(false);
            }

            // "star1" to "star5" map to 2_dangci_3 to 2_dangci_7. Any other level, such as 0 or 6,
            // falls to the default 10_shuxing_11.
            ISdanceImg[9].sprite = Resources.Load<Sprite>(spritePath + SetSpritePath("star" + pItem.Level.ToString()));

            /*************************      如果能量的值是0,表示取   ****************************/
            string PowerCostStr = string.Empty;
            // A zero cost with a non-zero level reads the cost from ZhLanguage; for example, level
            // 2 looks up "party_power2". A non-zero cost, or a zero level, prints the cost number
            // itself.
            if (pItem.PowerCost == 0 && t_Level != 0)
            {
                PowerCostStr = ZhLanguage.GetVariable("party_power" + t_Level.ToString());
            }
            else
            {
                PowerCostStr = pItem.PowerCost.ToString();
            }

            // An empty or missing lookup result is drawn as "0".
            if (string.IsNullOrEmpty(PowerCostStr))
            {
                PowerCostStr = "0";
            }

            // Each character becomes one digit sprite. For example, "7" fills image 10 and hides
            // image 11, while "15" puts 1 in image 10 and 5 in image 11. A string of three or more
            // characters matches neither branch, so both digit images keep their previous sprites.
            if (PowerCostStr.Length == 1)
            {
                ISdanceImg[10].sprite = Resources.Load(spritePath + this.SetPowerPath(PowerCostStr[0]), typeof(Sprite)) as Sprite;
                ISdanceImg[11].gameObject.SetActive(false);
            }
            else if (PowerCostStr.Length == 2)
            {
                ISdanceImg[10].sprite = Resources.Load(spritePath + this.SetPowerPath(PowerCostStr[0]), typeof(Sprite)) as Sprite;
                ISdanceImg[11].gameObject.SetActive(true);
                ISdanceImg[11].sprite = Resources.Load(spritePath + this.SetPowerPath(PowerCostStr[1]), typeof(Sprite)) as Sprite;
            }
            /*************************      如果能量的值是0,表示取   ****************************/

        }

        /// <summary>
        /// 选择能量保证背景文件名设置正确和索引一致
        /// </summary>
        private string SetPowerPath(char name)
        {

            // Any character other than '0' to '9', such as '-', falls to the default and draws as
            // 0.
            string path = string.Empty;
            switch (name)
            {
                case '0':
                    path = "12_shuzi_0";
                    break;
                case '1':
                    path = "12_shuzi_1";
                    break;
                case '2':
                    path = "12_shuzi_2";
                    break;
                case '3':
                    path = "12_shuzi_3";
                    break;
                case '4':
                    path = "12_shuzi_4";
                    break;
                case '5':
                    path = "12_shuzi_5";
                    break;
                case '6':
                    path = "12_shuzi_6";
                    break;
                case '7':
                    path = "12_shuzi_7";
                    break;
                case '8':
                    path = "12_shuzi_8";
                    break;
                case '9':
                    path = "12_shuzi_9";
                    break;
                default:
                    path = "12_shuzi_0";
                    break;
            }

            return path;
        }

        /// <summary>
        /// 邀请函的背景图设置
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string SetSpritePath(string name)
        {
            // Every case, including the default, reassigns path, so the input name is never
            // returned as it is. A null name matches no case and gets the default 10_shuxing_11.
            string path = name;
            switch ((name))
            {
                case "1":
                    path = "9_shili_1";
                    break;
                case "2":
                    path = "9_shili_2";
                    break;
                case "3":
                    path = "9_shili_3";
                    break;
                case "4":
                    path = "9_shili_4";
                    break;
                case "5":
                    path = "9_shili_5";
                    break;
                case "6":
                    path = "9_shili_6";
                    break;
                case "7":
                    path = "9_shili_7";
                    break;
                case "8":
                    path = "9_shili_8";
                    break;
                case "9":
                    path = "9_shili_9";
                    break;
                case "10":
                    path = "9_shili_10";
                    break;
                case "11":
                    path = "9_shili_11";
                    break;
                case "12":
                    path = "9_shili_12";
                    break;
                case "13":
                    path = "9_shili_13";
                    break;
                case "14":
                    path = "9_shili_14";
                    break;
                case "15":
                    path = "9_shili_15";
                    break;
                case "16":
                    path = "9_shili_16";
                    break;
                case "17":
                    path = "9_shili_17";
                    break;
                case "性感":
                    path = "10_shuxing_1";
                    break;
                case "成熟":
                    path = "10_shuxing_2";
                    break;
                case "高贵":
                    path = "10_shuxing_3";
                    break;
                case "华丽":
                    path = "10_shuxing_4";
                    break;
                case "保暖":
                    path = "10_shuxing_5";
                    break;
                case "清纯":
                    path = "10_shuxing_6";
                    break;
                case "可爱":
                    path = "10_shuxing_7";
                    break;
                case "活泼":
                    path = "10_shuxing_8";
                    break;
                case "素雅":
                    path = "10_shuxing_9";
                    break;
                case "清凉":
                    path = "10_shuxing_10";
                    break;
                case "gold":
                    path = "11_biaoqian_1";
                    break;
                case "white":
                    path = "11_biaoqian_2";
                    break;
                case "black":
                    path = "11_biaoqian_3";
                    break;
                case "pink":
                    path = "11_biaoqian_4";
                    break;
                case "purple":
                    path = "11_biaoqian_5";
                    break;
                case "red":
                    path = "11_biaoqian_6";
                    break;
                case "green":
                    path = "11_biaoqian_7";
                    break;
                case "silver":
                    path = "11_biaoqian_8";
                    break;
                case "yellow":
                    path = "11_biaoqian_9";
                    break;
                case "blue":
                    path = "11_biaoqian_10";
                    break;
                case "fur":
                    path = "11_biaoqian_11";
                    break;
                case "leather":
                    path = "11_biaoqian_12";
                    break;
                case "transparent":
                    path = "11_biaoqian_13";
                    break;
                case "velvet":
                    path = "11_biaoqian_14";
                    break;
                case "silk":
                    path = "11_biaoqian_15";
                    break;
                case "cotton":
                    path = "11_biaoqian_16";
                    break;
                case "weave":
                    path = "11_biaoqian_17";
                    break;
                case "wool":
                    path = "11_biaoqian_18";
                    break;
                case "maillot":
                    path = "11_biaoqian_19";
                    break;
                case "Tights":
                    path = "11_biaoqian_20";
                    break;
                case "big":
                    path = "11_biaoqian_21";
                    break;
                case "long":
                    path = "11_biaoqian_22";
                    break;
                case "offshoulder":
                    path = "11_biaoqian_23";
                    break;
                case "openchest":
                    path = "11_biaoqian_24";
                    break;
                case "flowers":
                    path = "11_biaoqian_25";
                    break;
                case "lace":
                    path = "11_biaoqian_26";
                    break;
                case "metal":
                    path = "11_biaoqian_27";
                    break;
                case "embroidery":
                    path = "11_biaoqian_28";
                    break;
                case "hollow":
                    path = "11_biaoqian_29";
                    break;
                case "ribbon":
                    path = "11_biaoqian_30";
                    break;
                case "flounce":
                    path = "11_biaoqian_31";
                    break;
                case "gem":
                    path = "11_biaoqian_32";
                    break;
                case "3d":
                    path = "11_biaoqian_33";
                    break;
                case "classical":
                    path = "11_biaoqian_34";
                    break;
                case "china":
                    path = "11_biaoqian_35";
                    break;
                case "japan":
                    path = "11_biaoqian_36";
                    break;
                case "nature":
                    path = "11_biaoqian_37";
                    break;
                case "stripe":
                    path = "11_biaoqian_38";
                    break;
                case "pure":
                    path = "11_biaoqian_39";
                    break;
                case "colorful":
                    path = "11_biaoqian_40";
                    break;
                case "contrast":
                    path = "11_biaoqian_41";
                    break;
                case "brown":
                    path = "11_biaoqian_42";
                    break;
                case "mage":
                    path = "11_biaoqian_43";
                    break;
                case "lolita":
                    path = "11_biaoqian_44";
                    break;
                case "battle":
                    path = "11_biaoqian_45";
                    break;
                case "daylife":
                    path = "11_biaoqian_46";
                    break;
                case "modern":
                    path = "11_biaoqian_47";
                    break;
                case "royal":
                    path = "11_biaoqian_48";
                    break;
                case "regligio":
                    path = "11_biaoqian_49";
                    break;
                case "舞会":
                    path = "11_biaoqian_50";
                    break;
                case "女仆":
                    path = "11_biaoqian_51";
                    break;
                case "精灵":
                    path = "11_biaoqian_52";
                    break;
                case "坎吉拉":
                    path = "11_biaoqian_53";
                    break;
                case "面具":
                    path = "11_biaoqian_54";
                    break;
                case "翅膀":
                    path = "11_biaoqian_55";
                    break;
                case "蛇":
                    path = "11_biaoqian_56";
                    break;
                case "dress":
                    path = "11_biaoqian_50";
                    break;
                case "maid":
                    path = "11_biaoqian_51";
                    break;
                case "elf":
                    path = "11_biaoqian_52";
                    break;
                case "gipsy":
                    path = "11_biaoqian_53";
                    break;
                case "mask":
                    path = "11_biaoqian_54";
                    break;
                case "wing":
                    path = "11_biaoqian_55";
                    break;
                case "snake":
                    path = "11_biaoqian_56";
                    break;
                case "机械":
                    path = "11_biaoqian_57";
                    break;
                case "植物":
                    path = "11_biaoqian_58";
                    break;
                case "海洋":
                    path = "11_biaoqian_59";
                    break;
                case "音乐":
                    path = "11_biaoqian_60";
                    break;
                case "machine":
                    path = "11_biaoqian_57";
                    break;
                case "plant":
                    path = "11_biaoqian_58";
                    break;
                case "sea":
                    path = "11_biaoqian_59";
                    break;
                case "music":
                    path = "11_biaoqian_60";
                    break;
                case "star1":
                    path = "2_dangci_3";
                    break;
                case "star2":
                    path = "2_dangci_4";
                    break;
                case "star3":
                    path = "2_dangci_5";
                    break;
                case "star4":
                    path = "2_dangci_6";
                    break;
                case "star5":
                    path = "2_dangci_7";
                    break;
                default:
                    path = "10_shuxing_11";
                    break;
            }


            return path;
        }

        /// <summary>
        /// 设置随机图给予一个没有东东的值,但是有东东的图
        /// </summary>
        /// <param name="randomNum"></param>
        /// <returns></returns>
        private string SetRandomImagePath(int randomNum)
        {
            string path = string.Empty;
            // Values 0 to 9 map to 7_guaitu_1 to 7_guaitu_10, that is the value plus one. Anything
            // else gets 7_guaitu_1.
            switch (randomNum)
            {
                case 0:
                    path = "7_guaitu_1";
                    break;
                case 1:
                    path = "7_guaitu_2";
                    break;
                case 2:
                    path = "7_guaitu_3";
                    break;
                case 3:
                    path = "7_guaitu_4";
                    break;
                case 4:
                    path = "7_guaitu_5";
                    break;
                case 5:
                    path = "7_guaitu_6";
                    break;
                case 6:
                    path = "7_guaitu_7";
                    break;
                case 7:
                    path = "7_guaitu_8";
                    break;
                case 8:
                    path = "7_guaitu_9";
                    break;
                case 9:
                    path = "7_guaitu_10";
                    break;
                default:
                    path = "7_guaitu_1";
                    break;
            }
            return path;
        }

        private string SetRandomScentencePath(int randomNum)
        {
            string path = string.Empty;
            // Values 0 to 5 map to 8_suijituya_1 to 8_suijituya_6, and anything else gets
            // 8_suijituya_1.
            switch (randomNum)
            {
                case 0:
                    path = "8_suijituya_1";
                    break;
                case 1:
                    path = "8_suijituya_2";
                    break;
                case 2:
                    path = "8_suijituya_3";
                    break;
                case 3:
                    path = "8_suijituya_4";
                    break;
                case 4:
                    path = "8_suijituya_5";
                    break;
                case 5:
                    path = "8_suijituya_6";
                    break;
                default:
                    path = "8_suijituya_1";
                    break;
            }

            return path;
        }

        /// <summary>
        /// ISsetInvitation sets this text and LoadInvitation reads it at click time, so the popup
        /// shows the text from the card's most recent fill.
        /// </summary>
        string sInterview = string.Empty;
        private void LoadInvitation()
        {
            // Each click creates a new popup under the card's grandparent. Child 1's button
            // destroys that popup instance, and child 0's first child shows the text.
            GameObject obj = HttpInitCreat.InitHttpInitCreat("Prefab/InterviewParty", transform.parent.parent, Vector3.zero);
            obj.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() => { Destroyinvi(obj); });
            obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = sInterview;
        }

        private void Destroyinvi(GameObject obj)
        {
            Destroy(obj);
        }
    }
}
