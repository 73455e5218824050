/*
 * Shows the player's level, experience and affinity gains on an experience bar and animates the
 * bar after new values arrive. Add_Exp_Bar draws the bar from the player's old state, saves the
 * old level and experience in fields, writes the new values into UserPlayer, and starts
 * Animtor_Exp_Bar, which steps the bar every 0.02 s. While the saved level trails the new one, the
 * bar fills to full, the level rises by one and a level-up panel is spawned. The coroutine then
 * stops, and closing that panel restarts it. Setting isJump makes the coroutine finish at once
 * through JumpUpExpAnim.
 */
using System.Collections;
using Game.ModleMate;
using Game.Tool;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Loot
{
	/// <summary>
	/// 经验条
	/// </summary>
	public class ExpBar : MonoBehaviour
	{

		UserPlayer player;
		int curr_exp;
		int up_exp;
		int level;
		Button su_confirm;
		
		[SerializeField]
		Image exp_bar;
		Text[] exp;
		GameObject game;     //实例化得到的升级面板
		public GameObject su_Confirm;//祝贺页面背景面板
		WaitForSeconds wait = new WaitForSeconds(0.02f);//每0.02秒更新一次数据。
		public GameObject taskFinish;

		public bool isJump;
		public Button Confirm
		{
			get
			{
				if (su_confirm != null)
				{
					return su_confirm;
				}
				su_confirm = GetComponentInChildren<Button>();
				return su_confirm;
			}
		}

		void Awake()
		{
			player = UserPlayer.Instance;
			// The indexes used below follow the hierarchy order of child Text components: 0 is the
			// level, 1 the remaining experience, 2 the gain, and 3 and 9 the affinity gains.
			exp = GetComponentsInChildren<Text>();
		}

		void Reset_Exp_Bar(int up_exp)
		{
			// The division runs before the check, so a zero up_exp gives infinity or NaN, which
			// the check then replaces with 0.
			exp_bar.fillAmount = (float)(player.Current_exp) / up_exp;
			if (up_exp <= 0)
			{
				exp_bar.fillAmount = 0;
			}
		}
		///更新等级
		void Level(int level)
		{
			exp[0].text = string.Format(Language.Instance.Get("20223"), level);
		}

		///经验的变化(升级中的经验变化)
		void Exp(int exps)
		{
			
			exp[1].text = Language.Instance.Get("21187") + exps;
			// The remaining-experience text stays hidden until the animation ends or is skipped.
			exp[1].gameObject.SetActive(false);
		}
		//客户端增加经验
		public void AddExp(int exps)
		{
			exp[2].text ="+"+ exps;
		}
        //服务器下发经验结算
		public void Add_Exp(string exps)
		{
			exp[2].text = Language.Instance.Get("21333") + exps;
		}
		//好感度
        public void Nood(int mood)
        {
			exp[3].text = "+"+mood;
        }

		//好感度
		public void NoodHeat(int mood)
		{
			exp[9].text = "+" + mood;
		}


		///快速增加经验条
		void JumpUpExpAnim()
		{
			su_Confirm.SetActive(false);
			Reset_Exp_Bar(up_exp);
			Level(player.Level);
			exp[1].gameObject.SetActive(true);
			// Spawns the panel with isShow true, so closing it does not restart the animation.
			if (level<player.Level)
			{
				level = player.Level;
				Instantiate(true);
			}
		}
			
		/// <summary>
		/// 更新玩家经验和等级并播放经验条动画。
		/// </summary>
		/// <param name="current_exp">新的经验值</param>
		/// <param name="upexp">升级所需要的经验值</param>
		/// <param name="levels">玩家等级</param>
		public void Add_Exp_Bar(int current_exp, int upexp, int levels )
		{
			//v2.2升级音效
			Scene curScene = SceneManager.GetActiveScene();
			if (curScene.name != "GameDance")
			{
				PlaySounds.Instance.PlayBtnSounds(6);
			}

			// These calls run before the player fields are overwritten, so the bar starts from the
			// old experience and old level.
			Reset_Exp_Bar(upexp);
			Level(player.Level);
			Exp(upexp - current_exp);

			curr_exp = player.Current_exp;
			level = player.Level;
			up_exp = upexp;
			// The coroutine compares these new player values against the saved curr_exp and level.
			player.Level = levels;
			player.Current_exp = current_exp;
			isJump = false;
			StartCoroutine (Animtor_Exp_Bar());
		}
		/// <summary>
        /// 经验条动画
        /// </summary>
		IEnumerator Animtor_Exp_Bar()
		{
			//在未播放动画之前就更新成功了玩家新的数据
			int levels = player.Level;
			int current_exp = player.Current_exp;

			// Step per tick is 4% of up_exp and at least 1. For example, 500 gives 20, and 10
			// gives 0.4, which truncates to 0 and is raised to 1.
			int up = Mathf.Max(1, (int)(up_exp * 0.04f));
			while (true)
			{ 
				if (isJump)
				{
					JumpUpExpAnim();
					break;
				}
				if (levels !=level)
				{ 

					// The fill grows by 0.04 per tick, so from empty it reaches full in about 25
					// ticks. The loop stops at one level per run, and the panel's close button
					// restarts it.
					if (exp_bar.fillAmount >= 1)
					{
						exp_bar.fillAmount = 0;
						level++;
						Level(level);
						Instantiate(false);
						break;
					}
					exp_bar.fillAmount += 0.04f;
				}					
				else
				{
					Debug.Log(current_exp + ":" + curr_exp);
					// Once the gap is within one step, the bar snaps to the exact value. For
					// example, with old 100, new 130 and step 20, the first tick gives 120 and the
					// second snaps to 130.
					if (current_exp - curr_exp <= up)
					{
						curr_exp = current_exp;
						exp_bar.fillAmount = (float)(curr_exp) / up_exp;
						exp[1].gameObject.SetActive(true);
						break;
					}
					curr_exp += up;
					exp_bar.fillAmount += 0.04f;
				}
				yield return wait;
			}
			su_Confirm.SetActive(false);
			// Setting isJump marks the animation as finished; it is cleared before the next run.
			isJump =true;
			// The confirm panel reappears one second after the loop ends, including after a
			// level-up break.
			yield return new WaitForSeconds(1);
			su_Confirm.SetActive(true);
		}
				
		void Instantiate(bool  isShow=false)
		{
			string path="Prefab/Award/Level_Up";
			// With a task panel present, the level-up panel is parented two levels up, and the
			// task panel is hidden until the level-up panel is closed.
			if (taskFinish!=null)
			{
				taskFinish.SetActive(false);
				game = HttpInitCreat.InitHttpInitCreat(path,this.transform.parent.parent,Vector3.zero);
			}
			else
			{
				game = HttpInitCreat.InitHttpInitCreat(path,this.transform.parent,Vector3.zero);
			}		
			LevelUp levelup = game.GetComponent<LevelUp>();
			levelup.Set_Level_Power(level, player.PowerMax);
			// Each spawned panel shows the current cap and the cap plus one, then raises the
			// player's PowerMax by one.
			player.PowerMax++;
			levelup.exit_level.onClick.AddListener(() =>
			{
				// The listener removes itself, so a repeated click cannot run it twice.
				levelup.exit_level.onClick.RemoveAllListeners();
				Destroy(game);
				if(taskFinish!=null)
                {
					taskFinish.SetActive(true);
				}
				if (!isShow)
				{						
				isJump = false;
				StartCoroutine(Animtor_Exp_Bar());
				}
					
			});
		}

	}
}
