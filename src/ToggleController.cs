/*
 * Keeps a row of dance toggles created from a list of dance ids and moves a highlight along it.
 * CreatContainer adds one container per id, sets all toggles to Normal and highlights the first.
 * Next presses the first toggle that is on and highlights the one after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleController : MonoBehaviour {
    private List<GameObject> containerList;
    private List<DanceToggle> toggleList;

    private static ToggleController instance;

    public static ToggleController Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }

        containerList = new List<GameObject>();
        toggleList = new List<DanceToggle>();
    }

    public void Next()
    {
        int i = 0;
        foreach (var toggle in toggleList)
        {
            if (toggle.IsOn)
            {
                break;
            }
            i++;
        }

        // With four toggles and index 1 on, toggle 1 is pressed and toggle 2 highlighted; if the
        // last toggle or none is on, nothing changes.
        if (i < toggleList.Count - 1)
        {
            toggleList[i].SendMessage("Pressed");
            toggleList[i + 1].SendMessage("Highlighted", true);
        }
    }

    public void AllNormal()
    {
        foreach (var item in toggleList)
        {
            item.SendMessage("Normal");
        }
    }

    public void FirstHighlighted()
    {
        toggleList[0].SendMessage("Highlighted", true);

        for (int i = 1; i < toggleList.Count; i++)
        {
            toggleList[i].SendMessage("Normal");
        }
    }

    /// <summary>
    /// The lists keep growing across calls, and an empty array makes the highlight on index 0
    /// throw.
    /// </summary>
    public void CreatContainer(int[] dance)
    {
        foreach (var item in dance)
        {
            string filePath;
            filePath = "Prefab/Debut/Container";

            var containerObj = Creat(filePath, transform);
            containerList.Add(containerObj);
            var danceToggle = containerObj.transform.GetChild(0).GetComponent<DanceToggle>();
            toggleList.Add(danceToggle);
        }

        AllNormal();
        toggleList[0].SendMessage("Highlighted", true);
    }

    /// <summary>
    /// Same prefab helper as PointCreat.Creat: it loads, instantiates and parents without changing
    /// local values.
    /// </summary>
    private GameObject Creat(string m_path, Transform m_parent)
    {
        GameObject prefab = Resources.Load(m_path) as GameObject;
        GameObject m_gameObj = GameObject.Instantiate(prefab) as GameObject;
        m_gameObj.transform.SetParent(m_parent, false);
        return m_gameObj;
    }
}
