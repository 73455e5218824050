/*
 * Search filter panel that holds a text query, up to three nature picks and up to four tag picks,
 * shown through sprite swaps and enabled check images. Picks live in two FIFO queues of object
 * names. SourouOK writes them into a shared eight-slot array chosen by UIMenu (slots 0 to 3 tags,
 * 4 text, 5 to 7 natures) and asks the owner to refilter. OnEnable reloads the queues from that
 * array only after SourouClose has set isOk, so quitting without OK drops unconfirmed picks.
 * OnDestroy removes the listeners Reset added.
 */
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.UI;

namespace View.Party
{
    public class SearouUIPanle : MonoBehaviour
    {
        /// <summary>
        /// Both queues hold object names in pick order; the head is the oldest pick and is evicted
        /// first when the cap is reached.
        /// </summary>
        Queue<string> queueNatureSelect;
        Queue<string> queueTagSelect;
        string mSelectName;
        /// <summary>
        /// NatureSearou compares an image's sprite name with this to detect a selected nature; the
        /// unselected sprite path is mNatureSpriteName.
        /// </summary>
        string SelectOk = "1_sousuo_4";
        public readonly string mNatureSpriteName = "UI/Searou/1_sousuo_3";
        /// <summary>
        /// Set true only by SourouClose and false by SourouOK; it starts false, so the first enable
        /// reloads nothing.
        /// </summary>
        bool isOk;
        /// <summary>
        /// 0 selects IconManger's shared array and the party list; any other value selects the
        /// parent's LotteryGoodsLogic.
        /// </summary>
        public int UIMenu = 0;
        /// <summary>
        /// Awake runs before the first OnEnable, so the queues exist when OnOpen first runs.
        /// </summary>
        void Awake()
        {
            Reset();
        }

        private void OnEnable()
        {
            OnOpen();
        }

        private void OnDestroy()
        {
            OnFinily();
        }

        /// <summary>
        /// Builds the queues, fills the localised labels and adds every listener. OnFinily walks
        /// the same child layout to remove them, so both methods must change together.
        /// </summary>
        void Reset()
        {
            queueNatureSelect = new Queue<string>();
            queueTagSelect = new Queue<string>();
            //输入框
            Transform mInput = transform.GetChild(1);
            Text text = mInput.GetChild(0).GetChild(0).GetComponent<Text>();
            text.text = Singleton<Language>.Instance.Get("20159");
            mInput.GetChild(1).GetComponent<Button>().onClick.AddListener(InputSearouClear);

            //性格
            Transform mNatureSerach = transform.GetChild(2);
            text = mNatureSerach.GetChild(0).GetComponent<Text>();
            text.text = Singleton<Language>.Instance.Get("20156");
            // Children 1 to 10 are the nature buttons and child 0 is the title, which is why other
            // methods reach a nature's button at its enum value plus one.
            for (int i = 1; i < 11; i++)
            {
                Image mxingge = mNatureSerach.GetChild(i).GetComponent<Image>();
                // mxingge is declared inside the loop, so each lambda captures its own image and
                // every button passes the right one.
                mxingge.GetComponent<Button>().onClick.AddListener(() =>
                {
                    NatureSearou(mxingge);
                });
                mxingge.GetComponentInChildren<Text>().text = Game.Tool.FontTool.NatureTool(mxingge.name);
            }

            //标签
            Transform mTagSreach = transform.GetChild(3);
            text = mTagSreach.GetChild(0).GetComponent<Text>();
            text.text = Singleton<Language>.Instance.Get("20157");
            Transform mTagNow = mTagSreach.GetChild(1).GetChild(0);
            // Exactly the first 38 children are wired, and GetIndex maps tag IDs onto indices 0 to
            // 37.
            for (int i = 0; i < 38; i++)
            {
                Transform mtag = mTagNow.GetChild(i);
                // The check image takes the tag's name, which serves as its language key and as
                // the string queued and matched on later clicks. Its enabled flag is the selection
                // state.
                Image mi = mtag.GetChild(1).GetComponent<Image>();
                mi.enabled = false;
                mi.name = mtag.name;
                mtag.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get(mtag.name);
                mtag.GetComponent<Button>().onClick.AddListener(() =>
                {
                    TagSearouClick(mi);
                });
            }

            //按钮
            Button mButtonClear = transform.GetChild(4).GetComponent<Button>();
            mButtonClear.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20158");
            Button mButtonOk = transform.GetChild(5).GetComponent<Button>();
            mButtonOk.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20008");

            //关闭
            Button mButtonQuit = transform.GetChild(6).GetComponent<Button>();
            mButtonQuit.onClick.AddListener(SourouClose);

            mButtonClear.onClick.AddListener(SourouSelectClear);
            mButtonOk.onClick.AddListener(SourouOK);
        }

        /// <summary>
        /// Called from OnEnable. The two Dequeue loops first empty both queues while undoing the
        /// marks of the current picks, then the array is reloaded; Count is read once because each
        /// Dequeue shrinks the queue.
        /// </summary>
        void OnOpen()
        {
            if (!isOk) return;
            // This is the same array reference SourouOK writes into, so it holds the last
            // confirmed selection.
            string[] mCVSTag = UIMenu == 0 ? Logic.Party.IconManger.mTagNatureNameSelect : Lottery.LotteryGoodsLogic.mTagNatureNameSelect;
            var Count = queueNatureSelect.Count;
            for (int i = 0; i < Count; i++)
            {
                string mName = queueNatureSelect.Dequeue();
                int vamme = (int)Game.Tool.FontTool.NatureStringToEnum(mName);
                if (vamme != -1)
                {
                    transform.GetChild(2).GetChild(vamme + 1).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite(mNatureSpriteName);
                }
            }

            Count = queueTagSelect.Count;
            for (int i = 0; i < Count; i++)
            {
                string mTagStr = queueTagSelect.Dequeue();
                int mTagID = -1;
                if (int.TryParse(mTagStr, out mTagID))
                {
                    Transform mTagNow = transform.GetChild(3).GetChild(1).GetChild(0);
                    mTagNow.GetChild(GetIndex(mTagID)).GetChild(1).GetComponent<Image>().enabled = false;
                }
            }

            // Rebuilds state from the array. Slots 0 to 3 pass through TagToolLa_ID, and the
            // result is queued and, if numeric, ticked; slot 4 restores the search text; slots 5
            // to 7 are queued as natures and marked selected. Null or empty tag and nature slots
            // are skipped.
            for (int i = 0; i < 8; i++)
            {

                if (i < 4 && !string.IsNullOrEmpty(mCVSTag[i]))
                {
                    var value = Game.Tool.FontTool.TagToolLa_ID(mCVSTag[i]);
                    queueTagSelect.Enqueue(value);
                    int mTagID = -1;
                    if (int.TryParse(value, out mTagID))
                    {
                        Transform mTagNow = transform.GetChild(3).GetChild(1).GetChild(0);
                        mTagNow.GetChild(GetIndex(mTagID)).GetChild(1).GetComponent<Image>().enabled = true;
                    }
                }
                //性格
                if (i > 4 && !string.IsNullOrEmpty(mCVSTag[i]))
                {
                    var value = mCVSTag[i];
                    queueNatureSelect.Enqueue(value);
                    int vamme = (int)Game.Tool.FontTool.NatureStringToEnum(value);
                    if (vamme != -1)
                    {
                        transform.GetChild(2).GetChild(vamme + 1).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite(("UI/Searou/" + SelectOk));
                    }
                }
                else if (i == 4)
                {
                    mSelectName = mCVSTag[i];
                    transform.GetChild(1).GetComponentInChildren<InputField>().text = mSelectName;
                }
                Debug.Log(mCVSTag[i]);
            }
        }

        /// <summary>
        /// Runs on destroy. RemoveAllListeners affects only listeners added from script, not ones
        /// set in the Inspector.
        /// </summary>
        void OnFinily()
        {
            //UI关闭时
            //输入框
            Transform mInput = transform.GetChild(1);
            Button mbutton = mInput.GetChild(1).GetComponent<Button>();
            mbutton.onClick.RemoveAllListeners();
            //性格
            Transform mNatureSerach = transform.GetChild(2);
            for (int i = 1; i < 11; i++)
            {
                Button mbutton3 = mNatureSerach.GetChild(i).GetComponent<Button>();
                mbutton3.onClick.RemoveAllListeners();
            }

            //标签
            Transform mTagSreach = transform.GetChild(3);
            Transform mTagNow = mTagSreach.GetChild(1).GetChild(0);
            for (int i = 0; i < 38; i++)
            {
                Transform mtag = mTagNow.GetChild(i);
                Button button4 = mtag.GetComponent<Button>();
                button4.onClick.RemoveAllListeners();
            }

            //按钮
            Button mButtonClear = transform.GetChild(4).GetComponent<Button>();
            Button mButtonOk = transform.GetChild(5).GetComponent<Button>();

            //关闭
            Button mButtonQuit = transform.GetChild(6).GetComponent<Button>();
            // Only the SourouClose handler is removed from the quit button; the other buttons use
            // RemoveAllListeners.
            mButtonQuit.onClick.RemoveListener(SourouClose);

            mButtonClear.onClick.RemoveAllListeners();
            mButtonOk.onClick.RemoveAllListeners();
        }

        void InputSearouClear()
        {
            transform.GetChild(1).GetComponentInChildren<InputField>().text = null;
        }

        void InputSearou()
        {
            // The text is lowercased here, so the query SourouOK writes to slot 4 is in lower
            // case.
            mSelectName = transform.GetChild(1).GetComponentInChildren<InputField>().text.ToLower();
        }

        /// <summary>
        /// Toggles a nature. A selected image is removed from the queue by one full rotation that
        /// keeps the other picks in order. An unselected one is added, and if three are already
        /// held, the oldest is dequeued and its sprite reset. Example: picking A, B, C and then D
        /// leaves B, C and D selected.
        /// </summary>
        void NatureSearou(Image mIamge)
        {
            //选择与性格搜索
            if (mIamge.sprite.name == SelectOk)
            {
                var count = queueNatureSelect.Count;
                for (int i = 0; i < count; i++)
                {
                    string mCV = queueNatureSelect.Dequeue();
                    if (mCV != mIamge.name)
                        queueNatureSelect.Enqueue(mCV);
                }
                mIamge.sprite = Game.Tool.HttpInitCreat.LoadSprite(mNatureSpriteName);
                return;
            }

            if (queueNatureSelect.Count >= 3)
            {
                string mName = queueNatureSelect.Dequeue();
                int vamme = (int)Game.Tool.FontTool.NatureStringToEnum(mName);
                if (vamme != -1)
                {
                    transform.GetChild(2).GetChild(vamme + 1).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite(mNatureSpriteName);
                }
            }
            queueNatureSelect.Enqueue(mIamge.name);
            mIamge.sprite = Game.Tool.HttpInitCreat.LoadSprite(("UI/Searou/" + SelectOk));
        }

        void TagSearouClick(Image mIamge)
        {
            //选择与标签搜索
            if (mIamge.enabled)
            {
                var count = queueTagSelect.Count;
                for (int i = 0; i < count; i++)
                {
                    string mCV = queueTagSelect.Dequeue();
                    if (mCV != mIamge.name)
                        queueTagSelect.Enqueue(mCV);
                }
                mIamge.enabled = false;
                return;
            }

            // Tags are capped at four. For example, picking T1 to T5 leaves T2 to T5 queued, and
            // T1's check image is hidden through its mapped child index.
            if (queueTagSelect.Count >= 4)
            {
                string mTagStr = queueTagSelect.Dequeue();
                int mTagID = -1;
                if (int.TryParse(mTagStr, out mTagID))
                {
                    Transform mTagNow = transform.GetChild(3).GetChild(1).GetChild(0);
                    mTagNow.GetChild(GetIndex(mTagID)).GetChild(1).GetComponent<Image>().enabled = false;
                }
            }
            queueTagSelect.Enqueue(mIamge.name);
            mIamge.enabled = true;
        }

        /// <summary>
        /// Resets only the visuals and the queues; the shared array keeps its values until
        /// SourouOK.
        /// </summary>
        void SourouSelectClear()
        {
            InputSearouClear();
            //性格清理
            Transform mNatureSerach = transform.GetChild(2);
            for (int i = 1; i < 11; i++)
            {
                Image mxingge = mNatureSerach.GetChild(i).GetComponent<Image>();
                // Same path as mNatureSpriteName.
                mxingge.sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/Searou/1_sousuo_3");
            }
            queueNatureSelect.Clear();
            //标签清理
            var count = queueTagSelect.Count;
            for (int i = 0; i < count; i++)
            {
                string mTagStr = queueTagSelect.Dequeue();
                int mTagID = -1;
                if (int.TryParse(mTagStr, out mTagID))
                {
                    Transform mTagNow = transform.GetChild(3).GetChild(1).GetChild(0);
                    mTagNow.GetChild(GetIndex(mTagID)).GetChild(1).GetComponent<Image>().enabled = false;
                }
            }
        }

        /// <summary>
        /// Maps a tag ID to its child index. Unknown IDs return 0 and so affect the first tag.
        /// </summary>
        int GetIndex(int value)
        {
            int index = 0;
            switch (value)
            {
                case 20160:
                    index = 0;
                    break;
                case 20161:
                    index = 1;
                    break;
                case 20162:
                    index = 2;
                    break;
                case 20163:
                    index = 3;
                    break;
                case 20164:
                    index = 4;
                    break;
                case 20165:
                    index = 5;
                    break;
                case 20166:
                    index = 6;
                    break;
                case 20167:
                    index = 7;
                    break;
                case 20168:
                    index = 8;
                    break;
                case 20169:
                    index = 9;
                    break;
                case 20184:
                    index = 10;
                    break;
                case 20191:
                    index = 11;
                    break;
                case 20194:
                    index = 12;
                    break;
                case 20195:
                    index = 13;
                    break;
                case 20201:
                    index = 14;
                    break;
                case 20202:
                    index = 15;
                    break;
                case 20203:
                    index = 16;
                    break;
                case 20204:
                    index = 17;
                    break;
                case 20205:
                    index = 18;
                    break;
                case 20206:
                    index = 19;
                    break;
                case 20207:
                    index = 20;
                    break;
                case 20208:
                    index = 21;
                    break;
                case 20209:
                    index = 22;
                    break;
                case 20210:
                    index = 23;
                    break;
                case 20212:
                    index = 24;
                    break;
                case 20213:
                    index = 25;
                    break;
                case 20214:
                    index = 26;
                    break;
                case 20215:
                    index = 27;
                    break;
                case 20247:
                    index = 28;
                    break;
                case 20250:
                    index = 29;
                    break;
                case 60013:
                    index = 30;
                    break;
                case 60015:
                    index = 31;
                    break;
                case 60208:
                    index = 33;
                    break;
                case 60209:
                    index = 34;
                    break;
                case 60210:
                    index = 35;
                    break;
                case 60211:
                    index = 36;
                    break;
                case 60212:
                    index = 37;
                    break;
                case 60014:
                    index = 32;
                    break;
                default:

                    break;
            }
            return index;
        }

        /// <summary>
        /// Commits the panel state. It reads the input, wipes all eight slots, then copies the
        /// text, natures and tags, rotating each queue once so the queues stay unchanged.
        /// </summary>
        void SourouOK()
        {
            //输入框检索
            InputSearou();
            string[] mCVSTag = UIMenu == 0 ? Logic.Party.IconManger.mTagNatureNameSelect : Lottery.LotteryGoodsLogic.mTagNatureNameSelect;
            for (int i = 0; i < 8; i++)
            {
                mCVSTag[i] = null;
            }
            mCVSTag[4] = mSelectName;
            // Natures go into slots from 5 upward, and the three-nature cap keeps them within slot
            // 7. Example: two natures fill slots 5 and 6 and leave slot 7 null.
            int mcount = queueNatureSelect.Count + 5;
            for (int i = 5; i < mcount; i++)
            {
                mCVSTag[i] = queueNatureSelect.Dequeue();
                queueNatureSelect.Enqueue(mCVSTag[i]);
            }
            // Tags fill slots from 0 in queue order, at most four, so slot 3 is the last. An empty
            // TagValueTool result leaves that slot null but still uses up its index.
            mcount = queueTagSelect.Count;
            for (int i = 0; i < mcount; i++)
            {
                string mTag = queueTagSelect.Dequeue();
                string value = Game.Tool.FontTool.TagValueTool(mTag);
                if (!string.IsNullOrEmpty(value))
                {
                    mCVSTag[i] = value;
                }
                queueTagSelect.Enqueue(mTag);
            }
            // Cleared so the next enable keeps the current queues, which now match the array.
            isOk = false;
            //保存与刷新精灵列表
            Transform mAPP = transform.GetChild(7);
            // The coroutine shows child 7 for one second, then hides it and this panel; the
            // refilter below runs at once, not after the delay.
            StartCoroutine(SourouApp(mAPP));
            if (UIMenu == 0)
            {
                // UIMenu must match the owner: a nonzero value needs a LotteryGoodsLogic on the
                // parent, or GetComponent returns null.
                Logic.Party.IconManger.instance.SourouSelectIconManger();
            }
            else
            {
                transform.parent.GetComponent<Lottery.LotteryGoodsLogic>().SourouSelectIconManger();
            }

        }

        IEnumerator SourouApp(Transform trans)
        {
            trans.gameObject.SetActive(true);
            // WaitForSeconds uses scaled time, so this wait stalls while Time.timeScale is 0.
            yield return new WaitForSeconds(1f);
            trans.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Closing without OK sets isOk, so reopening discards unconfirmed picks and reloads the
        /// confirmed ones from the array.
        /// </summary>
        void SourouClose()
        {
            isOk = true;
            gameObject.SetActive(false);
        }
    }
}
