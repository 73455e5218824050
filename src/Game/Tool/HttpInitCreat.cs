/*
 * Scene component that creates and destroys prefab instances on request through EventDispatch,
 * keeping at most one live instance per short path. It also offers static helpers for loading
 * prefabs under a parent, sprites and atlas pieces. The Hand_CreatInit handler builds the resource
 * path from a LoadEnumPath folder, and the Handle_Destroy handler destroys the instance stored for
 * that path. It also sets the frame rate and plays a click effect at each single touch that is not
 * moving.
 */
using Game.Sockets;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Tool
{
    public class HttpInitCreat : MonoBehaviour
    {
        /// <summary>
        /// Resource paths for Resources.Load, relative to a Resources folder.
        /// </summary>
        public static readonly string prefabMaterial_GetToDiamond = "Prefab/Shop/Material_GetToDiamond";

        public static readonly string prefabPrompt = "Prefab/Award/PromptInfomation";

        public static readonly string prefabLotteryGoods = "Prefab/MainMenu/LotteryGoods";

        public static readonly string prefabLoveMasonryLottery = "Prefab/MainMenu/LoveMasonryLottery";

        public static readonly string prefabFrameBack = "Prefab/MainMenu/FrameBackPlane";

        public static readonly string prefabLotteryCloth = "Prefab/Shop/LotteryCloth";

        public static readonly string TexturSuitTypeSelectPath = "UI/UIPartyMain/CreatMateria/5_xilie_5";
        public static readonly string TexturSuitTypeNorSelectPath = "UI/UIPartyMain/CreatMateria/5_xilie_4";

        public static readonly string TexturSuitTilte = "UI/UIPartyMain/SiutMateria/1_biaoti_1";

        public static readonly string TexturMateriaTilte = "UI/UIPartyMain/SiutMateria/2_di_5";

        public static readonly string TexturLotteryMasonry = "UI/UIPartyMain/Lottery/3_lihe_2";

        public static readonly string TexturLotteryCoin = "UI/UIPartyMain/Lottery/5_shuoming_2";

        public static readonly string TexturLotteryCoinOne = "UI/UIPartyMain/UITask/4_zuanshi_1";

        /// <summary>
        /// Keyed by the short path given to the event, such as "SocketLoad", not by the full
        /// resource path.
        /// </summary>
        Dictionary<string, GameObject> dicInitCreat;

        /// <summary>
        /// Static and created lazily in Update, so a destroyed effect is rebuilt on the next touch.
        /// </summary>
        private static Transform clickEffect;

        private Camera mainCamera;

        private string strPath = "Effect/Eft_Par/UI/Eft_UI_Click_01";

        /// <summary>
        /// Applied to Application.targetFrameRate in Start.
        /// </summary>
        int targetFrameRate = 45;

        private void Awake()
        {
            dicInitCreat = new Dictionary<string, GameObject>();

            EventDispatch.Instance.AddEvent<LoadEnumPath, Transform, string, Vector3>(HandlerID.Hand_CreatInit, InitCreat);
            // Both handlers are named InitCreat; the generic type arguments pick the overload.
            EventDispatch.Instance.AddEvent<string>(HandlerID.Handle_Destroy, InitCreat);
        }

        private void Start()
        {
            Application.targetFrameRate = targetFrameRate;
        }

        void ResetEffectClick()
        {
            // Takes whichever Camera FindObjectOfType returns first; Update converts touch points
            // with it.
            mainCamera = FindObjectOfType<Camera>();

            GameObject gameEffectClick = Resources.Load(strPath) as GameObject;

            clickEffect = Instantiate(gameEffectClick).transform;

            clickEffect.position = Vector3.one;

            Debug.Log("<color=#ff0000>ResetClickEffect:   " + mainCamera.gameObject.name + "</color>");
        }

        public static void EffectOnClick()
        {
            if (clickEffect != null)
            {
                clickEffect.gameObject.SetActive(false);
            }
        }

        private void Update()
        {
            if (Input.touchCount==1)
            {
                // Any phase but Moved passes, so a finger held still restarts the effect every
                // frame.
                if (Input.GetTouch(0).phase != TouchPhase.Moved)
                {
                    if (clickEffect == null)
                    {
                        ResetEffectClick();
                    }

                    // The screen point comes from Input.mousePosition, which Unity also updates
                    // from touches by default.
                    Vector3 mousePos = Input.mousePosition;

                    Vector3 worldMouse = mainCamera.ScreenToWorldPoint(mousePos);

                    // The depth is fixed rather than taken from the touch.
                    clickEffect.position = new Vector3(worldMouse.x, worldMouse.y, 90.3125f);

                    // Turning the object off and then on restarts the effect when it is tapped
                    // again while still showing.
                    clickEffect.gameObject.SetActive(false);
                    clickEffect.gameObject.SetActive(true);
                }
            }
        }

        private void InitCreat(string path)
        {
            GameObject game = null;
            // A missing key does nothing; the entry itself stays and is removed by the next create
            // request for that path.
            if (dicInitCreat.TryGetValue(path, out game))
            {
                Destroy(game);
            }
        }

        /// <summary>
        /// 取消注册
        /// </summary>
        private void OnDestroy()
        {
            // Removing with the same type arguments detaches the handlers added in Awake, so
            // events stop reaching a destroyed object.
            EventDispatch.Instance.RemoveEvent<LoadEnumPath, Transform, string, Vector3>(HandlerID.Hand_CreatInit, InitCreat);
            EventDispatch.Instance.RemoveEvent<string>(HandlerID.Handle_Destroy, InitCreat);
        }

        private void InitCreat(LoadEnumPath ePath, Transform parent, string path, Vector3 pos)
        {
            GameObject game = null;

            if (dicInitCreat.TryGetValue(path, out game))
            {
                // Unity's null check is true after Destroy, so a destroyed instance falls through
                // and its stale entry is dropped.
                if (game != null)
                {
                    // A live instance blocks a second one, which keeps the repeating loading tick
                    // from stacking copies.
                    return;
                }
                else
                {
                    dicInitCreat.Remove(path);
                }
            }

            string mpath = string.Empty;

            switch (ePath)
            {
                case LoadEnumPath.Prefabs:
                    mpath = "Prefab/";
                    break;
                case LoadEnumPath.Invitation:
                    mpath = "Prefab/Invitation/";
                    break;
                case LoadEnumPath.Loots:
                    mpath = "Prefab/Award/";
                    break;
                case LoadEnumPath.MainMenu:
                    mpath = "Prefab/MainMenu/";
                    break;
                case LoadEnumPath.Party:
                    mpath = "Prefab/Party/";
                    break;
                case LoadEnumPath.Rival:
                    mpath = "Prefab/Rival/";
                    break;
                case LoadEnumPath.ScenePath:
                    mpath = "Prefab/ScenePath/";
                    break;
                case LoadEnumPath.Shop:
                    mpath = "Prefab/Shop/";
                    break;
                case LoadEnumPath.Talk:
                    mpath = "Prefab/Talk/";
                    break;
                case LoadEnumPath.Systems:
                    mpath = "Prefab/System/";
                    break;
                // Values without a folder use the path as given.
                default:
                    mpath = string.Empty;
                    break;
            }

            // Example: ScenePath with "SocketLoad" loads "Prefab/ScenePath/SocketLoad" and stores
            // it under "SocketLoad".
            mpath = mpath + path;

            GameObject game_init = InitCreat(mpath, parent, pos);

            // A failed load stores nothing, so the next request tries again.
            if (game_init != null)
            {
                dicInitCreat.Add(path, game_init);
            }
        }

        /// <summary>
        /// 创建预设
        /// </summary>
        /// <param name="m_path">预制体加载路径</param>
        /// <param name="m_parent">父节点</param>
        /// <param name="rect_pos">需要更改的位置（本地）</param>
        /// <returns></returns>
        GameObject InitCreat(string m_path, Transform m_parent, Vector3 rect_pos)
        {
            // Returns null when no GameObject prefab exists at the path.
            GameObject game_prefabs = Resources.Load(m_path) as GameObject;

            if (game_prefabs == null)
            {
                return game_prefabs;
            }

            GameObject mform = Instantiate(game_prefabs);

            // SetParent keeps the world position, and the scale is then reset to 1; a null parent
            // leaves the object at the root.
            mform.transform.SetParent(m_parent);

            mform.transform.localScale = new Vector3(1, 1, 1);

            RectTransform rect_mform = mform.GetComponent<RectTransform>();

            if (rect_mform != null)
            {
                // Only UI objects get the local position; others keep where Instantiate put them.
                rect_mform.anchoredPosition3D = rect_pos;
            }

            return mform;
        }

        /// <summary>
        /// 弹出提示窗口
        /// </summary>
        /// <param name="m_path"></param>
        /// <param name="m_parent"></param>
        /// <param name="rect_pos"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static GameObject InitHttpInitCreat(string m_path, Transform m_parent, Vector3 rect_pos = default(Vector3), int index = 0)
        {
            GameObject game_prefabs = Resources.Load(m_path) as GameObject;

            if (game_prefabs==null)
            {
                return null;
            }

            GameObject head_img = Instantiate(game_prefabs);

            // A null parent goes to HttpLoop.Instance.mParent only when index is 0; any other
            // index leaves it at the root.
            if (m_parent == null && index == 0)
            {
                head_img.transform.SetParent(HttpLoop.Instance.mParent);
            }
            else
            {
                head_img.transform.SetParent(m_parent);
            }
            
            head_img.transform.localScale = new Vector3(1, 1, 1);

            RectTransform headImg = head_img.GetComponent<RectTransform>();

            if (headImg!=null)
            {
                headImg.anchoredPosition3D = rect_pos;
            }

            //声音系统
            PlaySounds.Instance.SetSounds(head_img.transform,true);

            return head_img;
        }

        public static Sprite LoadSprite(string path)
        {
            // Returns null when no sprite is found at the path.
            Sprite mSprite = Resources.Load<Sprite>(path);

            return mSprite;
        }

        /// <summary>
        /// 加载图集中的小块
        /// </summary>
        /// <param name="objArr"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Sprite LoadPackerSprite(Object[] objArr, string key)
        {
            int len = objArr.Length;

            for (int i = 0; i < len; i++)
            {
                // Matches by substring, so the first matching element wins: key "btn_1" also
                // matches "btn_10" if that comes first.
                if(objArr[i].GetType()== typeof(Sprite) && objArr[i].name.Contains(key))
                { 
                    return (Sprite)objArr[i];
                }
            }

            // No match gives null.
            return null;
        }

        public static void DestroyCreat(GameObject game)
        {
            // Null is ignored, so callers may pass an object that was never created.
            if (game != null)
            {
                Destroy(game);
            }
        }
    }
}
