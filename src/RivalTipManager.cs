/*
 * Shows an NPC's ten nature scores as rows of flowers. The strongest and weakest natures get a
 * mark. SetTips reads the scores in a fixed order that must match the order of the natures array,
 * finds the highest and lowest, and lays out each row through FlowerShow. The mark's original
 * sprite is cached per Image, so refreshing the view for another NPC restores it before the weak
 * sprite may replace it.
 */
using System.Collections.Generic;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class RivalTipManager : MonoBehaviour
{
    [SerializeField]
    private Transform[] natures;

    public NpcModle npcTip;

    public Button btnclose;

    /// <summary>
    /// The first sprite seen on each mark Image is treated as the default strong-mark sprite.
    /// </summary>
    private readonly Dictionary<Image, Sprite> markDefaultSprites = new Dictionary<Image, Sprite>();

    void Awake()
    {
        btnclose.onClick.AddListener(CloseTipView);
    }

    void CloseTipView()
    {
        // Closing hides the button's grandparent, which is the whole tip panel.
        btnclose.transform.parent.parent.gameObject.SetActive(false);
    }

    public void SetTips()
    {

        transform.GetChild(0).GetChild(0).GetComponent<Text>().text = npcTip.npc_true_name;

        int[] arrday = new int[10];


        //最强性格
        int max = 0;
        //最弱性格
        int min = 0;

        arrday[0] = npcTip.Npc_DicNature[NatureEnum.cNEsexy];
        arrday[1] = npcTip.Npc_DicNature[NatureEnum.cNEpure];
        arrday[2] = npcTip.Npc_DicNature[NatureEnum.cNElively];
        arrday[3] = npcTip.Npc_DicNature[NatureEnum.cNEgrace];
        arrday[4] = npcTip.Npc_DicNature[NatureEnum.cNEgorgeous];
        arrday[5] = npcTip.Npc_DicNature[NatureEnum.cNEsimple];
        arrday[6] = npcTip.Npc_DicNature[NatureEnum.cNEmature];
        arrday[7] = npcTip.Npc_DicNature[NatureEnum.cNElovely];
        arrday[8] = npcTip.Npc_DicNature[NatureEnum.cNEwarm];
        arrday[9] = npcTip.Npc_DicNature[NatureEnum.cNEcool];
        min = arrday[0];
        // max starts at 0 and min at the first score, and ties all count. For scores 3, 5, 1, 5
        // and so on, max is 5 and min is 1, and both rows with 5 get the strong mark.
        for (int j = 0; j < 10; j++)
        {
            if (arrday[j] >= max)
            {
                max = arrday[j];
            }
            if (arrday[j] <= min)
            {
                min = arrday[j];
            }
        }

        //性格花朵展示
        for (int i = 0; i < 10; i++)
        {
            // natures needs at least ten entries, in the same order as arrday.
            FlowerShow(natures[i], arrday[i], max, min);
        }

    }

    //性格展示
    void FlowerShow(Transform nature, int flowernum, int strong, int weak)
    {
        // Shows the first flowernum flowers of the row. A score of 3 shows children 0 to 2 and
        // hides the rest; scores beyond the child count just show all.
        for (int i = 0; i < nature.GetChild(1).childCount; i++)
        {
            nature.GetChild(1).GetChild(i).gameObject.SetActive(i < flowernum);
        }
        Image mark = nature.GetChild(2).GetComponent<Image>();
        if (!markDefaultSprites.ContainsKey(mark))
        {
            markDefaultSprites[mark] = mark.sprite;
        }
        // The default sprite is restored on every call, so a weak sprite from an earlier NPC does
        // not linger.
        mark.sprite = markDefaultSprites[mark];
        nature.GetChild(2).gameObject.SetActive(false);
        if (flowernum == strong)
        {
            nature.GetChild(2).gameObject.SetActive(true);
        }
        // Checked after the strong case, so when every score is equal the row shows the weak
        // sprite.
        if (flowernum == weak)
        {
            nature.GetChild(2).gameObject.SetActive(true);
            nature.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/RivalTip/1_bimeigonglve_2");
        }
    }
}
