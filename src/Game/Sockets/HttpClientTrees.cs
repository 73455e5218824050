/*
 * Loads a fixed set of dialog JSON trees, one per fixed-update frame, and then removes itself.
 * Awake builds the names DT0 through DT3206 and keeps the object alive across scene loads. The
 * IReadJSON coroutine, started in Start, asks the dialog tree manager about each name and loads
 * those it accepts. It then clears the manager's tree dictionary and destroys its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Game.Sockets
{
    public class HttpClientTrees : MonoBehaviour
    {
        private Dictionary<string, JSONNode> m_tree;
        private string[] arrFileName;
        private DialogTreeModleMgr mTreesMgr;

        void Awake()
        {
            mTreesMgr = Singleton<DialogTreeModleMgr>.Instance;
            m_tree = mTreesMgr.mJsonTree;
            string dt = "DT";
            if (arrFileName == null)
            {
                arrFileName = new string[3207];

                for (int i = 0; i < 3207; i++)
                {
                    arrFileName[i] = dt + i;
                }
            }
            DontDestroyOnLoad(this.gameObject);
        }

        void Start()
        {
            StartCoroutine(IReadJSON());
        }
        // 读取 
        IEnumerator IReadJSON()
        {
            if (arrFileName == null || arrFileName.Length <= 0)
            {
                arrFileName = null;
                m_tree.Clear();
                Destroy(this.gameObject);
                yield return HttpLoop.waitFDS;
                StopCoroutine(IReadJSON());
                yield break;
            }

            int length = arrFileName.Length;
            string DTname = string.Empty;
            string lastName = string.Empty;

            string paths = Tool.StreamTool.VersiomPathWWW(string.Empty, "/AbundleCjson/JsonTrees/");

            for (int i = 0; i < length; i++)
            {
                // Rejected names are skipped without yielding, so only actual loads cost a frame.
                if (!mTreesMgr.ReadJsonTreeKey(arrFileName[i]))
                {
                    continue;
                }

                mTreesMgr.ReadJsonTree(arrFileName[i]);
                yield return HttpLoop.waitFDS;
            }
            arrFileName = null;
            // m_tree refers to the manager's own mJsonTree, so this empties the manager's
            // dictionary as well.
            m_tree.Clear();
            StopCoroutine(IReadJSON());
            Destroy(this.gameObject);
        }
    }
}
