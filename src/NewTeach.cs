/*
 * Runs a scene-specific tutorial hook that survives scene loads. Start marks the object persistent
 * and requests the saved tutorial state. It then either destroys the object when all_finish is 1
 * or calls CheckStep, which branches on the active scene name. In GameMain it adds a shortcut
 * button that forwards clicks to the friend button. In GameCloth, during the first outfit change,
 * it shows a tutorial image and makes Exit save step1 = 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;

/// <summary>
/// 新手教学
/// 是存第几步
/// </summary>
public class NewTeach : MonoBehaviour
{
    /// <summary>
    /// Parent for the GameMain shortcut button, found by name in Start; if the panel is absent or
    /// inactive, Find returns null and the .transform access throws.
    /// </summary>
    private Transform panle;

    private string Path = "UI/Teach/";

    // Use this for initialization
    void Start()
    {
        //切scene不被摧毁
        DontDestroyOnLoad(this.gameObject);
        //赋值
        new HttpTeachInfoGet(UserPlayer.Instance.uid);
        //赋值
        panle = GameObject.Find("MainMenu_Panle").transform;
        // Destroy takes effect at the end of the frame, so return here to skip CheckStep.
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1)
        {
            //这个类需要手动销毁
            Destroy(this.gameObject);
            return;
        }
        CheckStep();
    }

    /// <summary>
    /// 检查step值
    /// </summary>
    private void CheckStep()
    {
        // CheckStep is private and called only from Start, which runs once per object, so it
        // reacts only to the scene active when this object started.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameMain")
        {
            //添加一个按钮 跳转到相应界面
            var btnTeach = GameObject.Instantiate(Resources.Load("Prefab/NewPlayerTeach/btnTeach") as GameObject, panle);
            btnTeach.GetComponent<RectTransform>().localPosition = Vector3.zero;
            btnTeach.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            var btn = btnTeach.GetComponent<Button>();
            btn.onClick.AddListener(() =>
            {
                // The friend button is looked up at click time, so it must exist and be active
                // then.
                OnClickLinkBtn(GameObject.Find("MainMenu_12_Friend").GetComponent<Button>());
            });
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameCloth")
        {
            if (SituationSave.situation == "FirstChangeCloth")
            {
                Button exitbtn = GameObject.Find("Exit").GetComponent<Button>();
                exitbtn.onClick.AddListener(BackToSceneNew);
                // With btn null, the image's own button forwards nothing; only the Exit hook moves
                // the tutorial on. The sprite comes from Path + "111".
                LoadTeachImage
                ("111", new Vector3(1f, 1f, 1f), null, true);

            }
         }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameInvi") 
        {
        
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameAddr")
        {

        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameDance")
        {

        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameDebut")
        {

        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameEnchant")
        {

        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameRivalOrDance")
        {
        }
    }

    /// <summary>
    /// 通过step加载图片（关闭当前，打开下一个界面）
    /// </summary>
    /// <param name="spritePath"></param>
    private void LoadTeachImage(string spritePath, Vector3 btnPosition, Button btn, bool isChangeOrDestroy)
    {
        //加载prefab
        var teachImage = GameObject.Instantiate(Resources.Load("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject,GameObject.Find("ForeCanvas").transform);
        teachImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        teachImage.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        //加载图片
        teachImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(Path + spritePath);
        //加载btn位置（按下那个按钮）
        var btnTeach = teachImage.transform.GetChild(0).gameObject;
        btnTeach.GetComponent<RectTransform>().localPosition = btnPosition;

        // Only with a target button does the child button act: clicking it invokes btn's listeners
        // and destroys the image.
        if (btn != null)
        {
            btnTeach.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClickLinkBtn(btn, teachImage);
            });
        }
    }

    /// <summary>
    /// button监听下一个界面
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="teachimage"></param>
    private void OnClickLinkBtn(Button btn, GameObject teachimage)
    {
        // Invoking onClick directly runs the target's listeners as if it were clicked, without the
        // button's interactable check.
        btn.onClick.Invoke();
        Destroy(teachimage);
    }

    /// <summary>
    /// 无图片加载监听button监听
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickLinkBtn(Button btn)
    {
        btn.onClick.Invoke();
    }

    private void OnClickLinkBtnChange(Button btn,Button nextbtn, GameObject teachimage,string spritePath)
    {
        teachimage.GetComponent<Image>().sprite = Resources.Load<Sprite>(Path + spritePath);
        // Clears the image button's listeners before forwarding, so the swapped image starts with
        // no handler.
        teachimage.transform.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        btn.onClick.Invoke();
    }

    /// <summary>
    /// 返回主界面
    /// </summary>
    private void BackToSceneNew()
    {
        // Changing the flag means the GameCloth branch no longer matches "FirstChangeCloth"; the
        // next scene name is only stored here, not loaded.
        SituationSave.situation = "FinishedChange";
        //传值
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step1", 1);
        PartyScreenLoad.senceName = "GameNewName";
    }
}
