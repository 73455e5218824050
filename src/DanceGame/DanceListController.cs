/*
 * Opens the dance detail panel for a chosen dance id through one scene-wide instance. Awake keeps
 * the first instance and reads the CSV table once. CreatDanceInf builds the panel on first use,
 * and on every call it shows the panel, draws that dance's points and sets the title from the same
 * table.
 */
using UnityEngine;
using RCSV;
using Game.Tool;
namespace DanceGame
{
    public class DanceListController : MonoBehaviour
    {
        private ReadCsvPoint readCsvP;

        private DanceInf danceInf;

        private PointInf pointInf;

        private static DanceListController instance;
        public static DanceListController Instance
        {
            get
            {
                // This stays null until the first DanceListController has run Awake.
                return instance;
            }
        }

        private void Awake()
        {//单例类的保证
            if (instance != null && instance != this)
            {
                // Destroy(this) removes only the duplicate component, and its GameObject stays.
                Destroy(this);
            }
            else
            {
                readCsvP = new ReadCsvPoint();
                readCsvP.ReadCsvP();
                instance = this;
            }
        }

        public void CreatDanceInf(int id)
        {
            // The panel and its PointInf are built once and cached here, so later calls only reuse
            // them.
            if (danceInf == null)
            {
                string danceInfPath = "Prefab/MainMenu/Dance_Infomation";
                GameObject danceInfObj = HttpInitCreat.InitHttpInitCreat(danceInfPath, this.transform.parent, Vector3.zero, 0);
                danceInf = danceInfObj.GetComponent<DanceInf>();
                pointInf = danceInf.transform.Find("Dance_Main").Find("Point_Infomation").GetComponent<PointInf>();
            }
            danceInf.gameObject.SetActive(true);
            pointInf.SetPoint(id);
            // The title is the section_name of the table row keyed by this id.
            danceInf.SetTitle(readCsvP.Section[id].section_name);

        }

        private GameObject Creat(string m_path, Transform m_parent)
        {
            GameObject m_prefab = Resources.Load(m_path) as GameObject;
            GameObject obj = Object.Instantiate(m_prefab) as GameObject;
            obj.transform.SetParent(m_parent, false);
            return obj;
        }
    }

}
