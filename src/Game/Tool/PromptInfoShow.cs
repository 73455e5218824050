/*
 * Shows content in a prompt created under this object, then after two seconds destroys the prompt
 * and this component, not its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tool
{
    public class PromptInfoShow : MonoBehaviour
    {
        private GameObject gamePrompt;

        public PromptInfoShow()
        {

        }
        public void ShowPrompt(string content)
        {
            gamePrompt = HttpInitCreat.InitHttpInitCreat(HttpInitCreat.prefabPrompt, transform, Vector3.zero, 0);
            gamePrompt.GetComponentInChildren<Text>().text = content;
            // The method is invoked by name, so renaming PromptInfomation breaks the timer.
            Invoke("PromptInfomation", 2f);
        }
        void PromptInfomation()
        {
            Destroy(gamePrompt);
            Destroy(this);
        }
    }

}
