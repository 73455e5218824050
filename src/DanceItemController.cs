/*
 * Builds a scrolling grid of dance icons from CSV sections and recycles a fixed pool of icons as
 * the grid scrolls. Awake reads the CSV and creates one container per section, but only sections
 * with keys up to 24 get an icon. Scrolling converts the content offset into a row index, and
 * SetiCon moves whole rows of four pooled icons into the containers that come into view,
 * relabelling each one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using RCSV;

public class DanceItemController : MonoBehaviour
{
    private ReadCsvPoint readCsvP;

    private ScrollRect scrollRect;

    private List<GameObject> containerList;
    private GameObject container;

    private List<DanceItem> itemList;
    private GameObject item;

    [SerializeField]
    private RectTransform handRect;
    /// <summary>
    /// Index of the grid row the pooled icons currently start at; SetiCon moves it one step at a
    /// time.
    /// </summary>
    private int count;

    private void Awake()
    {
        scrollRect = this.GetComponent<ScrollRect>();
        containerList = new List<GameObject>();
        itemList = new List<DanceItem>();
        readCsvP = new ReadCsvPoint();
        readCsvP.ReadCsvP();

        handRect = this.transform.GetChild(0).GetComponent<RectTransform>();

        // Needs scrollRect and handRect already set, because StartCreat registers the scroll
        // listener and adjusts the content rect.
        StartCreat();
    }

    private void StartCreat()
    {
        foreach (var item in readCsvP.Section)
        {
            if (item.Key <= 24)
            {
                CreatContainer(item.Key);
            }
            else
            {
                CreatContainer();
            }
        }
        TestList();
        scrollRect.onValueChanged.AddListener((data) =>
        {
            UpdateiCon(data);
        });
    }

    /// <summary>
    /// 创建一个容器
    /// </summary>
    /// <param name="id"></param>
    void CreatContainer(int id = -1)
    {
        string _path = "Prefab/MainMenu/Dance_Container";
        container = Creat(_path, this.transform.GetChild(0));
        containerList.Add(container);

        // Only containers with a given id get an icon, so the icon pool stays small.
        if (id != -1)
        {
            CreatiCon(id);
        }
    }

    /// <summary>
    /// 创建一个icon
    /// </summary>
    /// <param name="id"></param>
    void CreatiCon(int id)
    {
        string _path = "Prefab/MainMenu/Dance_Item";
        // Parents under the container field, so it must run right after CreatContainer has set it.
        item = Creat(_path, container.transform);
        DanceItem danceItem = item.transform.GetComponent<DanceItem>();
        danceItem.ReadCsvP = readCsvP;
        danceItem.Set(id);
        itemList.Add(danceItem);
    }

    /// <summary>
    /// 节流器
    /// </summary>
    /// <param name="date"></param>
    void UpdateiCon(Vector2 date)
    {
        // Each row is 268 pixels high; for example, an offset of 600 gives row 2.
        int x = (int)handRect.offsetMax.y / 268;//每268个像素更新一次
        // (Count + 3) / 4 is the number of rows rounded up; with 40 containers that is 10 rows, so
        // x is capped at 4.
        if (x > (containerList.Count + 3) / 4 - 6)//6是总显示数
        {
            x = (containerList.Count + 3) / 4 - 6;
        }
        if (x < 0)
        {
            x = 0;
        }
        SetiCon(x);
    }

    /// <summary>
    /// 把后面的添加到前面或者把前面的添加到后面的方式来处理，不需要先清除再添加（会很费性能）,经我测试，当一次只添加一个或
    /// 删除一个时，如果是在for循环当中，每次都调用transform.SetParent方法，循环次数太多的话性能消耗特别厉害. 不过
    /// 我发现一个方法可以避免这个问题，那就是在for循环当中只添加和删除数据，然后for循环结束之后，再遍历一遍每个对象并为其
    /// 再次赋值transform.SetParent，这样就可以解决很多消耗问题
    /// </summary>
    /// <param name="_count"></param>
    void SetiCon(int _count)
    {
        while (count != _count)
        {
            if (_count > count)
            {
                // The 24 pooled icons form 6 rows of 4; the row holding the top of the view is
                // moved below the last visible row.
                int hideCount = count % 6;//删除的数量
                try
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // Row count + 6 starts at container count * 4 + 24; the Set value is one
                        // higher than the container index.
                        itemList[hideCount * 4 + i].transform.SetParent(containerList[count * 4 + i + 24].transform, false);
                        itemList[hideCount * 4 + i].Set(count * 4 + i + 24 +  1);
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogWarning("索引超出范围:" + e.Message);
                }
                count++;
            }
            else if (_count < count)
            {
                // Scrolling up moves the pooled row that belongs to row count - 1 back above the
                // view.
                int hideCount = (count - 1) % 6;//删除的数量
                for (int i = 0; i < 4; i++)
                {
                    itemList[hideCount * 4 + i].transform.SetParent(containerList[(count - 1) * 4 + i].transform, false);
                    itemList[hideCount * 4 + i].Set((count - 1) * 4 + i + 1);
                }
                count--;
            }
        }
    }

    /// <summary>
    /// 解决顶部对不齐问题，原因貌似是y轴的点太多所导致的结果？？
    /// </summary>
    private void TestList()
    {
        // For example, 40 containers give num 6, so offsetMin.y becomes -1608.
        int num = (int)((containerList.Count - 13) / 4);

        if (containerList.Count > 16)
        {
            handRect.offsetMin = new Vector2(handRect.offsetMin.x, -(float)(num * 268f));
        }
    }

    private GameObject Creat(string m_path, Transform m_parent)
    {
        GameObject m_prefab = Resources.Load(m_path) as GameObject;
        GameObject obj = Object.Instantiate(m_prefab) as GameObject;
        // Passing false keeps the prefab's local layout under the new parent.
        obj.transform.SetParent(m_parent, false);
        return obj;
    }
}
