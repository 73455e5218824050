/*
 * Shows one NPC line through a Test component added in Awake, which handles the printing speed,
 * paging and the advance button. SetWord substitutes the player's nickname, starts a 0.5 s wait
 * and hides the next indicator WordNext. That indicator is shown by WordWaitNext or by NextPage's
 * finish callback, and only for jump types 0, 2, 4 and -1.
 */
using UnityEngine;

using UnityEngine.UI;

using System.Collections;

using System.Text;

using Game.Manage;



namespace Game.UIView.Dances
{
	public class TalkWord : MonoBehaviour
	{
        public static readonly char chColor = '<';

		public static readonly string stCallPrinter = "NpcWordPrinter";
        public static readonly string m_Builder = "<color=#";
        public static readonly string strTagColor = "</color>";


		public Text NpcWord;

		public GameObject WordNext;

		public Button Wordword;

		public GameObject Active;

		public float mSpeedWord = 0.05f;

		private bool isWordWait;

		private bool isNextActive;

		private int length;

		private string wordStr;

		private DanceManage dance_manage;

		private StringBuilder strBuilder;

		private Test NextPage;

		private Coroutine wordWaitRoutine;
         
		void Awake()
		{
			WordNext.SetActive(false) ;
			NextPage = gameObject.AddComponent<Test>();
			
			NextPage.NpcWord = NpcWord;
			
			NextPage.nextButton = Wordword;
			
			NextPage.ActiveFinish = NextWordDialog;
			
			Wordword.onClick.AddListener (AllShowWordPage);
		}

        void AllShowWordPage()
        {
            NextPage.ShowAllOrNextPageOrNextContent();
        }



		void OnDisable()
		{
			if (wordWaitRoutine != null)
			{
				StopCoroutine (wordWaitRoutine);
				wordWaitRoutine = null;
			}
		}

		private void NextWordDialog(bool isFinish)
		{
			// This callback shows the indicator only after the 0.5 s wait; before that,
			// WordWaitNext decides.
			if(isWordWait)
			{
				WordNext.SetActive(isNextActive);
			}
		}

		public void SetWord (string word, int jumpType)
		{
            // When playerName is set, a fixed character name is replaced by the player's nickname
            // in its Chinese, English and Korean spellings.
            if (UserPlayer.Instance.playerName)
            {

                word = word.Replace("玛格达", UserPlayer.Instance.Nick).Replace("Magda", UserPlayer.Instance.Nick).Replace("마그다", UserPlayer.Instance.Nick);
            }

			gameObject.SetActive(true);

            wordWaitRoutine = StartCoroutine (WordWaitNext());

			isWordWait = false;

			WordNext.SetActive(false);
			isNextActive = jumpType == 0 || jumpType == 2 || jumpType == 4 || jumpType == -1;


			// NextPage.mSpeedWord is 0.06 minus 0.02 per wordSpeed step: wordSpeed 1 gives 0.04,
			// and 2 gives 0.02.
			NextPage.mSpeedWord = 0.06f - UserPlayer.Instance.wordSpeed * 0.02f;

			NextPage.SetWord (word);


		}

		private IEnumerator WordWaitNext()
		{

			yield return new WaitForSeconds (0.5f);

			isWordWait = true;

			// The indicator is shown here only if NextPage has not finished by the 0.5 s mark.
			if(!NextPage.IsFinish)
			{
				WordNext.SetActive(isNextActive);
			}

		}

		public DanceManage danceManage 
		{ 
			private get
			{
				return dance_manage;
			}
			set
			{
				dance_manage = value;
			}
		}
	}
}
