/*
 * Fetches the player's skill summary from the server and builds a scrollable list of the nonzero
 * percentage bonuses, grouped into four sections. When the panel is first shown, PlayerInfoGet
 * creates the panel prefab and sends the request. The response arrives in PlayerNatureSmg. That
 * method copies each JSON group into an int array in a fixed slot order and hands it to
 * PlayerNatureInit. PlayerNatureInit adds one header and one row per nonzero value, and it returns
 * the running content height. The total height then sizes the layout container.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Sockets;
using SimpleJSON;

public class PlayerNaturePlane : PlayerInfoBase, IPlayerInfo
{
    int Spacing = 21;

    /// <summary>
    /// Sets the tab index, the localized title key and the prefab path that PlayerInfoGet loads.
    /// </summary>
    public PlayerNaturePlane()
    {
        index = 1;
        mTitle = "2_zi_1";
        mPath = InfoPath + "PalyerNaturePlan";
    }

    /// <summary>
    /// Server callback for the skill summary request. It runs after PlayerInfoGet has created the
    /// panel in the shared game field, so it can look up its layout children there.
    /// </summary>
    private void PlayerNatureSmg(string content, int error)
    {
        Debug.Log(content);
        // A nonzero error code shows the error prompt under the panel's parent and returns before
        // any parsing.
        if (error != 0)
        {
            Game.Sockets.HttpLoop.Instance.ErrorSmgPrompt(error,game.transform.parent);
            return;
        }

        JSONNode jSONNode = JSONNode.Parse(content)[HttpKeys.Key_data];
        // Each slot index maps to a localized label: slot i of a section reads key base+i+1. Slots
        // 11 to 13 are filled out of order, but each still lands at its fixed index.
        int[] nGet = new int[14];
        nGet[0] = jSONNode["all"]["all"].AsInt;
        nGet[1] = jSONNode["attribute_skill"]["sexy"].AsInt;
        nGet[2] = jSONNode["attribute_skill"]["pure"].AsInt;
        nGet[3] = jSONNode["attribute_skill"]["mature"].AsInt;
        nGet[4] = jSONNode["attribute_skill"]["lovely"].AsInt;
        nGet[5] = jSONNode["attribute_skill"]["gorgeous"].AsInt;
        nGet[6] = jSONNode["attribute_skill"]["simple"].AsInt;
        nGet[7] = jSONNode["attribute_skill"]["grace"].AsInt;
        nGet[8] = jSONNode["attribute_skill"]["lively"].AsInt;
        nGet[9] = jSONNode["attribute_skill"]["cool"].AsInt;
        nGet[10] = jSONNode["attribute_skill"]["warm"].AsInt;
        nGet[13] = jSONNode["party_action"]["dance"].AsInt;
        nGet[11] = jSONNode["party_action"]["begin"].AsInt;
        nGet[12] = jSONNode["party_action"]["fight"].AsInt;
        // Any exception while building the rows is caught and ignored. Whatever rows were already
        // added stay in place.
        try
        {
            Transform mParent = game.GetComponentInChildren<VerticalLayoutGroup>().transform;
            RectTransform mVectRect = mParent.GetComponent<RectTransform>();
            Image image = game.GetComponentInChildren<Image>();
            // The running height starts at 17. Each section that has at least one nonzero value
            // adds 116 for its header, 99 per row and 21 after. For example, two nonzero values in
            // one section give 17+116+2*99+21=352.
            int nResult = 17;

            // The first section's header uses key 20031, and its rows use 20032 onward.
            nResult = PlayerNatureInit(20031, nGet, mParent, nResult);

            nGet = new int[15];
            // Faction slots do not follow key order. Slot 0 reads "1", slots 1 to 3 read "4", "2"
            // and "3", and slot i for i≥4 reads i+1, so slot 14 reads "15".
            for (int i = 0; i < 15; i++)
            {
                if (i == 1)
                {
                    nGet[i] = jSONNode["faction"]["4"].AsInt;
                }
                else if (i == 2)
                {
                    nGet[i] = jSONNode["faction"]["2"].AsInt;
                }
                else if (i == 3)
                {
                    nGet[i] = jSONNode["faction"]["3"].AsInt;
                }
                else
                {
                    nGet[i] = jSONNode["faction"][(i + 1).ToString()].AsInt;
                }
            }

            nResult = PlayerNatureInit(20046, nGet, mParent, nResult);

            // Location values are stored by slot, not by JSON order. For example, "party" goes to
            // slot 0 and so uses label 20063.
            nGet = new int[7];
            nGet[6] = jSONNode["location"]["arena"].AsInt;
            nGet[3] = jSONNode["location"]["bar"].AsInt;
            nGet[1] = jSONNode["location"]["slum"].AsInt;
            nGet[4] = jSONNode["location"]["maid"].AsInt;
            nGet[5] = jSONNode["location"]["church"].AsInt;
            nGet[0] = jSONNode["location"]["party"].AsInt;
            nGet[2] = jSONNode["location"]["tower"].AsInt;

            nResult = PlayerNatureInit(20062, nGet, mParent, nResult);

            nGet = new int[33];
            nGet[0] = jSONNode["cloth_part"]["hair"].AsInt;
            nGet[1] = jSONNode["cloth_part"]["face"].AsInt;
            nGet[2] = jSONNode["cloth_part"]["dress"].AsInt;
            nGet[3] = jSONNode["cloth_part"]["coat"].AsInt;
            nGet[4] = jSONNode["cloth_part"]["shirt"].AsInt;
            nGet[5] = jSONNode["cloth_part"]["trousers"].AsInt;
            nGet[6] = jSONNode["cloth_part"]["socks"].AsInt;
            nGet[7] = jSONNode["cloth_part"]["shoes"].AsInt;
            nGet[8] = jSONNode["cloth_part"]["hat"].AsInt;
            nGet[9] = jSONNode["cloth_part"]["tattoo"].AsInt;
            nGet[10] = jSONNode["cloth_part"]["hairpin"].AsInt;
            nGet[11] = jSONNode["cloth_part"]["earrings"].AsInt;
            nGet[12] = jSONNode["cloth_part"]["scarf"].AsInt;
            nGet[13] = jSONNode["cloth_part"]["necklace"].AsInt;
            nGet[14] = jSONNode["cloth_part"]["leftglove"].AsInt;
            nGet[15] = jSONNode["cloth_part"]["rightglove"].AsInt;
            nGet[16] = jSONNode["cloth_part"]["bothhand"].AsInt;
            nGet[17] = jSONNode["cloth_part"]["lefthold"].AsInt;
            nGet[18] = jSONNode["cloth_part"]["righthold"].AsInt;
            nGet[19] = jSONNode["cloth_part"]["bothhold"].AsInt;
            nGet[20] = jSONNode["cloth_part"]["belt"].AsInt;
            nGet[21] = jSONNode["cloth_part"]["glass"].AsInt;
            nGet[22] = jSONNode["cloth_part"]["bag"].AsInt;
            nGet[23] = jSONNode["cloth_part"]["mask"].AsInt;
            nGet[24] = jSONNode["cloth_part"]["perfume"].AsInt;
            nGet[25] = jSONNode["cloth_part"]["back"].AsInt;
            nGet[26] = jSONNode["cloth_part"]["front"].AsInt;
            nGet[27] = jSONNode["cloth_part"]["ass"].AsInt;
            nGet[28] = jSONNode["cloth_part"]["bra"].AsInt;
            nGet[29] = jSONNode["cloth_part"]["underpants"].AsInt;
            nGet[30] = jSONNode["cloth_part"]["underdress"].AsInt;
            nGet[31] = jSONNode["cloth_part"]["pet_front"].AsInt;
            nGet[32] = jSONNode["cloth_part"]["pet_back"].AsInt;
            nResult = PlayerNatureInit(20070, nGet, mParent, nResult);

            // Sets the container to a width of 1080 and to the accumulated height, so the scroll
            // area fits the added rows.
            mVectRect.sizeDelta = new Vector2(1080, nResult);

            // A height still at 17 means no section added anything. In that case the panel's first
            // Image is shown instead of an empty list.
            if (nResult == 17)
            {
                image.gameObject.SetActive(true);
            }
            else
            {
                image.gameObject.SetActive(false);
            }
        }
        catch { }

    }

    /// <summary>
    /// Adds one section under mParent and returns the updated height. The lanuage argument is the
    /// base localization id: the header uses it directly and row i uses lanuage+i+1.
    /// </summary>
    private int PlayerNatureInit(int lanuage, int[] nGet, Transform mParent, int nHight)
    {
        var nLength = nGet.Length;
        Transform mChild = null;
        Language language = Singleton<Language>.Instance;
        for (int i = 0; i < nLength; i++)
        {
            // Zero values produce no row. Their slot is still counted, so the label ids of later
            // slots are unchanged.
            if (nGet[i] != 0)
            {
                // The header is created only when the first nonzero value is found. A section
                // whose values are all zero adds no objects and no height.
                if (mChild == null)
                {
                    mChild = Game.Tool.HttpInitCreat.InitHttpInitCreat(InfoPath + "NatureValueItem",  mParent,Vector3.zero).transform;
                    nHight += 116;
                    mChild.GetChild(0).GetComponentInChildren<Text>().text = language.Get(lanuage.ToString());
                }

                var v = lanuage + i + 1;
                nHight += 99;
                // Rows are parented to the section header object, not to the list container.
                Transform mTemp = Game.Tool.HttpInitCreat.InitHttpInitCreat(InfoPath + "PlayerNatureItem",  mChild,Vector3.zero).transform;
                mTemp.GetChild(0).GetComponent<Text>().text = language.Get(v.ToString());
                // The value is shown with a leading plus and a percent sign, for example "+5%".
                mTemp.GetChild(1).GetComponent<Text>().text = "+" + nGet[i] + "%";
            }
        }
        // The trailing 21 of padding is added only when the section exists.
        if (mChild != null)
        {
            nHight += 21;
        }
        return nHight;
    }

    void IPlayerInfo.PlayerInfoGet(Transform parent)
    {
        // The null check makes the prefab load and the request happen once per instance. Later
        // calls do nothing, and visibility is handled by SetActive.
        if (game == null)
        {
            game = Game.Tool.HttpInitCreat.InitHttpInitCreat(mPath, parent, Vector3.zero);
            SerializeMode mValue = new SerializeMode();
            mValue.Set();
            // PlayerNatureSmg is passed as the completion callback, so the rows are built only
            // after the response arrives.
            new HttpPublishClient(JsonUtility.ToJson(mValue), "get_skill_summary_info", PlayerNatureSmg);
        }
    }

    void IPlayerInfo.SetActive(bool isActive)
    {
        // Before PlayerInfoGet has created the panel, this call does nothing.
        if (game != null)
        {
            game.SetActive(isActive);
        }
    }
    string IPlayerInfo.TitleName { get { return mTitle; } }
}
