using UnityEngine.UI;

namespace Game.ModleMate
{
    /// <summary>
    /// 语言文本: a Text whose Content is a language id (La_*.csv), shown as that id's text
    /// </summary>
    public class LangageText : Text
    {
        public string Content
        {
            set { text = Singleton<Language>.Instance.Get(value); }
        }
    }
}
