/*
 * Keeps the first awakened instance reachable through Instance and writes the section name into
 * the first Text on this object or its children.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Logic.Formula
{
    /// <summary>
    /// 舞段特效: shows the name of the section now danced.
    /// </summary>
    public class DanceEffectController : MonoBehaviour
    {
        private Text sectionText;

        private static DanceEffectController instance;

        public static DanceEffectController Instance
        {
            get { return instance; }
        }

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                // A later copy removes only this component, not its GameObject, and Instance keeps
                // pointing at the first copy.
                Destroy(this);
            }
            else
            {
                instance = this;
            }

            sectionText = GetComponentInChildren<Text>();
        }

        public void SetText(string text)
        {
            sectionText.text = text;
        }
    }
}
