/*
 * Drives the VIP panel. It shows the benefits and spending progress for the level after a chosen
 * one, pages between levels with left and right arrow buttons, and can open a preview of the suit
 * tied to a level. Awake reads UserVip, wires the buttons, creates the preview button and renders
 * the current level through OnClickChange, which also stores currlevel for the preview. The
 * preview objects are built on first use under the panel's grandparent. They are hidden by moving
 * them to x = -4000 rather than destroyed, and OnDestroy removes them explicitly.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.UserData;
using Game.ModleMate;
using System.Collections.Generic;

public class VIPManage : MonoBehaviour
{
    /// <summary>
    /// Index use: 0 current level, 1 displayed level, 2 progress message, 3 exp ratio, 4 page
    /// title, 5 benefit lines, 6 left arrow label, 7 right arrow label. The arrows are the Buttons
    /// on the parents of 6 and 7.
    /// </summary>
    [SerializeField]
    private Text[] textArray;
    [SerializeField]
    private RectTransform bar;
    [SerializeField]
    private Button exit;
    private UserVip vip;
    /// <summary>
    /// Displayed level, which is the chosen level + 1 capped at 10; BtnSetShow uses it to find the
    /// suit.
    /// </summary>
    private int currlevel;
    [SerializeField]
    private Button goshop;
    private Button btnSet;	//测试快捷装扮按钮
    /// <summary>
    /// Full bar size, captured once; OnClickChange scales the bar width from it.
    /// </summary>
    private float barwidth;
    private float barheight;

    private LoadWaitAnim loadWaitAnim = null;
    private DancePvp dancePvp = null;
    void Awake()
    {
        // Must be read before OnClickChange resizes the bar, so the full width stays the
        // reference.
        barwidth = bar.sizeDelta.x;
        barheight = bar.sizeDelta.y;
        vip = UserVip.Instance;
        currlevel = vip.VipLevel;
        textArray[0].text = vip.VipLevel.ToString();
        exit.onClick.AddListener(OnClickDestroy);
        goshop.onClick.AddListener(OnClickGotoShop);
        // btnSet must exist before OnClickChange runs, because that method toggles its visibility.
        btnSet = InitImageBtnSet();
        btnSet.onClick.AddListener(BtnSetShow);
        OnClickChange(UserVip.Instance.VipLevel);
    }

    void BtnSetShow()
    {
        // Category 22 gives a suit id for the level. A value of 0, or an id missing from DicSuit,
        // leaves the preview closed.
        int setNum = UserVip.Instance.GetTotalCount(22, currlevel);
        Suit suitSet = null;
        if (setNum != 0 && SuitModleMgr.Instance.DicSuit.TryGetValue(setNum, out suitSet))
        {
            List<int> clothList = suitSet.suitPartModle;
            List<ClothModle> cmList = new List<ClothModle>();
            for (int i = 0; i < clothList.Count; i++)
            {
                ClothModle cm = ClothModleMgr.Instance.ClothIdToClothModleGet(clothList[i]);
                // Cloth ids without a model are skipped.
                if (cm != null)
                {
                    cmList.Add(cm);
                }
            }
            // The first use builds the preview objects; later uses only show them again.
            if (loadWaitAnim == null)
            {
                // Both prefabs go under the panel's grandparent, so they are not destroyed along
                // with this panel unless OnDestroy removes them.
                GameObject go = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/ScenePath/LoadWait", transform.parent.parent, Vector3.zero);
                go.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(78, -372, 0);
                go.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(58, 218, 0);
                loadWaitAnim = go.GetComponentInChildren<LoadWaitAnim>();
                GameObject dance = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/SuitShowBoby", transform.parent.parent, new Vector3(-4000, 0, 0));
                
                dancePvp = dance.AddComponent<DancePvp>();
                
                // A Button added on child 1 of the body closes the preview through ExitSetBtn. The
                // overlay and the VIP image are parented to it.
                Button closeBtn = dancePvp.transform.GetChild(1).gameObject.AddComponent<Button>();
                closeBtn.onClick.AddListener(ExitSetBtn);
                GameObject zhezhaoTest = new GameObject("zhezhaoSet");
                zhezhaoTest.transform.SetParent(closeBtn.transform);
                Image zhezhao = zhezhaoTest.AddComponent<Image>();
                Canvas renderZhezhao = zhezhaoTest.AddComponent<Canvas>();
                renderZhezhao.overrideSorting = true;
                // Override sorting at 1200 draws these canvases above others; ClothEnd raises
                // cloth orders into the same range.
                renderZhezhao.sortingOrder = 1200;
                zhezhaoTest.layer = LayerMask.NameToLayer("UI");
                zhezhao.material = Resources.Load<Material>("Material/zhezhao_1");
                zhezhao.raycastTarget = false;
                RectTransform rect = zhezhao.GetComponent<RectTransform>();
                rect.anchoredPosition3D = Vector3.zero;
                rect.sizeDelta = new Vector2(1191, 2063);
                rect.transform.localScale = Vector3.one;

                GameObject showTest = new GameObject("showSet");
                showTest.transform.SetParent(closeBtn.transform);
                Canvas renderShow = showTest.AddComponent<Canvas>();
                renderShow.overrideSorting = true;
                renderShow.sortingOrder = 1200;
                showTest.layer = LayerMask.NameToLayer("UI");
                Image showImg = showTest.AddComponent<Image>();
                showImg.sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/VIP/1_vip_10");
                showImg.SetNativeSize();
                showImg.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -872, 0);
                showImg.raycastTarget = false;
                showImg.transform.localScale = Vector3.one;
            }
            else
            {
                // On reuse, the wait animation's root is shown again and the body is parked at x =
                // -4000 until the clothes finish.
                loadWaitAnim.transform.parent.gameObject.SetActive(true);
                dancePvp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-4000, 0, 0);
            }
            
            // ClothEnd is passed as the completion callback, so the body is positioned only after
            // the clothes are applied.
            dancePvp.EnemyCloth(cmList, null, 1.0f,14, ClothEnd);
        }
    }

    void ClothEnd()
    {
        foreach (var body in dancePvp.GetComponentsInChildren<BodyCloth>())
        {
            // Adds 1200 once per cloth; the < 1200 test stops repeated previews from adding it
            // again. For example, order 5 becomes 1205 and stays 1205 on the next ClothEnd.
            if (body.order < 1200)
            {
                body.order = body.order + 1200;
                body.SetOrder();
            }
        }
        dancePvp.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(300, 0, 0);
        dancePvp.transform.GetChild(1).gameObject.SetActive(true);
        loadWaitAnim.LaodWaitRect(dancePvp.transform, new Vector3(-326, 120, 0),gameObject);
    }

    void ExitSetBtn()
    {
        // Moves the body back to x = -4000 instead of destroying it, so the next BtnSetShow reuses
        // it.
        dancePvp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-4000, 0, 0);
    }
    void OnDestroy()
    {
        // loadWaitAnim is set only on the first preview, so this test also tells whether dancePvp
        // exists.
        if(loadWaitAnim != null)
        {
            Destroy(dancePvp.gameObject);
            Destroy(loadWaitAnim.transform.parent.gameObject);
        }
    }
    private void OnClickDestroy()
    {
        Destroy(gameObject);
    }
    private void OnClickGotoShop()
    {
        // A 0 for the shop in the main menu table blocks the shop and shows a localized prompt
        // instead.
        if(MianMenu.mMainShow[(int)ModuleType.Shop] == 0)
        {
            Game.Sockets.HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Language.Instance.Get("21076"));
            return;
        }
        // Opens the shop only when the PartyMainDown instance exists; otherwise the click does
        // nothing.
        if (PartyMainDown.Instance != null)
        {
            PartyMainDown.Instance.LoadShopView(1);
        }
    }
    private void OnClickValue(int viplevel)
    {
        if (viplevel > 10)
        {
            viplevel = 10;
        }
        if (viplevel < 0)
        {
            viplevel = 0;
        }
    }
    private void OnClickChange(int viplevel)
    {
        // viplevel is clamped to 0..10, and the page then shows level viplevel + 1, capped at 10.
        if (viplevel > 10)
        {
            viplevel = 10;
        }
        if (viplevel < 0)
        {
            viplevel = 0;
        }
        if (viplevel + 1 > 10)
        {
            textArray[1].text = "10";
        }
        else
        {
            textArray[1].text = (viplevel + 1).ToString();
        }
        Debug.Log(viplevel);
        // Stored so that BtnSetShow previews the suit for the displayed level.
        currlevel = viplevel + 1 > 10 ? 10 : viplevel + 1;
        int setNum = UserVip.Instance.GetTotalCount(22, currlevel);

        // The preview button appears only for levels with a non-zero suit entry.
        btnSet.gameObject.SetActive(setNum != 0);

        // Below 9, the target is category 1 at viplevel + 1 and the right arrow leads to viplevel
        // + 2. At 9 and 10, the target level is capped at 10 and the right arrow is hidden.
        if (viplevel < 9)
        {
            if (vip.RMBexp >= vip.GetTotalCount(1, viplevel + 1))
            {
                textArray[2].text = Language.Instance.Get("21077");//完成提升所需数量
                textArray[3].text = vip.RMBexp.ToString() + "/" + vip.GetTotalCount(1, viplevel + 1 > 10 ? 10 : viplevel + 1).ToString();
                bar.sizeDelta = new Vector2(barwidth, barheight);
            }
            else
            {
                textArray[2].text = string.Format(Language.Instance.Get("21078"), (vip.GetTotalCount(1, viplevel + 1) - vip.RMBexp).ToString());//还需提升经验
                textArray[3].text = vip.RMBexp.ToString() + "/" + vip.GetTotalCount(1, viplevel + 1 > 10 ? 10 : viplevel + 1).ToString();
                // Bar width is proportional to exp: with a full width of 400, exp 150 and a target
                // of 600, the width is 400 * 150 / 600 = 100. Reaching the target fills the bar to
                // its captured full width.
                bar.sizeDelta = new Vector2(barwidth * vip.RMBexp / vip.GetTotalCount(1, viplevel + 1), barheight);
            }
            textArray[7].transform.parent.gameObject.SetActive(true);
            textArray[7].text = Language.Instance.Get("20217")+(viplevel + 2).ToString();//vip
        }
        else
        {
            if (vip.RMBexp >= vip.GetTotalCount(1, viplevel + 1 > 10 ? 10 : viplevel + 1))
            {
                textArray[2].text = Language.Instance.Get("21077");
                textArray[3].text = vip.RMBexp.ToString() + "/" + vip.GetTotalCount(1, viplevel + 1 > 10 ? 10 : viplevel + 1).ToString();
                bar.sizeDelta = new Vector2(barwidth, barheight);
            }
            else
            {
                textArray[2].text = string.Format(Language.Instance.Get("21078"), (vip.GetTotalCount(1, viplevel + 1 > 10 ? 10 : viplevel + 1) - vip.RMBexp).ToString());
                textArray[3].text = vip.RMBexp.ToString() + "/" + vip.GetTotalCount(1, viplevel + 1 > 10 ? 10 : viplevel + 1).ToString();
                bar.sizeDelta = new Vector2(barwidth * vip.RMBexp / vip.GetTotalCount(1, viplevel + 1 > 10 ? 10 : viplevel + 1), barheight);
            }
            textArray[7].transform.parent.gameObject.SetActive(false);
        }
        // After clamping, only viplevel 10 reaches the else branch.
        if (viplevel + 1 <= 10)
        {
            textArray[4].text = Language.Instance.Get("20217")+" " + (viplevel + 1).ToString() + " "+ Language.Instance.Get("21080");
        }
        else
        {
            textArray[4].text = Language.Instance.Get("21081");
        }
        textArray[5].text = string.Empty;
        // The benefit text is split on '$' and each part is written on its own line.
        string[] curstrs = UserVip.Instance.GetShowString(viplevel + 1 > 10 ? 10 : viplevel + 1).Split('$');
        for (int i = 0; i < curstrs.Length; i++)
        {
            textArray[5].text += curstrs[i] + "\n";
        }
        // From viplevel 1 the left arrow shows, labelled with viplevel, which is the level its
        // page displays when pressed.
        if (viplevel >= 1)
        {
            textArray[6].transform.parent.gameObject.SetActive(true);
            textArray[6].text = Language.Instance.Get("20217") + viplevel.ToString();//vip
        }		
        else
        {
            textArray[6].transform.parent.gameObject.SetActive(false);
        }
        Button left = textArray[6].transform.parent.GetComponent<Button>();
        Button right = textArray[7].transform.parent.GetComponent<Button>();
        // Listeners are replaced on each call so the arrows do not pile up handlers. The lambdas
        // capture the clamped viplevel, so at viplevel 3 the arrows call OnClickChange(2) and
        // OnClickChange(4).
        left.onClick.RemoveAllListeners();
        right.onClick.RemoveAllListeners();
        left.onClick.AddListener(() => OnClickChange(viplevel - 1));
        right.onClick.AddListener(() => OnClickChange(viplevel + 1));
    }

    private Button InitImageBtnSet()
    {
        // Built in code as a child of the panel at (390, -280), with its sprite at native size;
        // Awake attaches the click handler to the returned Button.
        GameObject go = new GameObject("btnSet");
        go.transform.SetParent(transform);
        Image rawImage = go.AddComponent<Image>();
        rawImage.sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/VIP/1_vip_9");
        rawImage.SetNativeSize();
        rawImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(390, -280, 0);
        return go.AddComponent<Button>();
    }
}
