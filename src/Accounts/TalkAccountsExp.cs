/*
 * Drives the experience part of a results panel. Add_Exp_Bar first paints the bar and level label
 * from the player's old values. A coroutine then writes the new level and experience into
 * UserPlayer and animates the bar toward them, filling level by level and relabelling on each
 * wrap. It then steps the experience in 4% chunks and finally reveals the remaining-experience
 * label and the confirm button. Labels are addressed by their index in the child Text order found
 * in Awake, so reordering children changes which label each method writes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Accounts
{
    public class TalkAccountsExp : MonoBehaviour
    {
        Text[] exp;  //创建exp数组   
        Button su_confirm;
        /// <summary>
        /// Looked up on first use as the first Button among the children, then cached in
        /// su_confirm.
        /// </summary>
        public Button su_Confirm   //创建su_confirm 按钮并且赋值给su_confirm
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
        [SerializeField]
        Image exp_bar;  //创建exp_bar


        UserPlayer player;
        int curr_exp;
        int up_exp, level;   //创建三个变量

        private WaitForSeconds wait = new WaitForSeconds( 0.04f );

        void Awake()
        {
            player = UserPlayer.Instance;
            exp = GetComponentsInChildren<Text>();
        }

        void Set_La_zhCh()
        {
            exp[4].text = Language.Instance.Get( "21358" );   //开头给exp[4]赋值
            exp[5].text = Language.Instance.Get( "21359" );  //赋值等级
            exp[6].text = Language.Instance.Get( "21360" );  //赋值当前等级

        }

        void Reset_Exp_Bar( int up_exp )   //重置exp_bar
        {

            // When up_exp is zero or negative, the ratio computed above is replaced by an empty
            // bar.
            exp_bar.fillAmount = (float)player.Current_exp / (float)up_exp;
            if ( up_exp <= 0 )
            {
                exp_bar.fillAmount = 0f;
            }
        }

        void Level( int level )
        {
            exp[0].text = level.ToString();   //就是将level转换成字符串之后给exp ={0}// 
        }

        void Exp( int exps )   //给EXP界面创建一个exps参数
        {
            exp[1].text = Language.Instance.Get( "21187" ) + exps;  //给exp【1】做一个拼接
            // The label is hidden here and only shown again once the bar animation finishes.
            exp[1].gameObject.SetActive(false);
        }
        //设置EXP的界面状态
        public void Add_Exp_Bar( int current_exp, int upexp, int levels )  //创建一个新方法为EXP添加界面并且拥有三个参数
        {
            // Reset_Exp_Bar and Level read player.Current_exp and player.Level before the
            // coroutine overwrites them. StartCoroutine runs the coroutine up to its first yield
            // at once, so these calls must come first for the bar to start from the old values.
            Reset_Exp_Bar( upexp ); //重置exp_bar 
            Level( player.Level ); //用Level表现当前的等级
            Exp(upexp-current_exp);   //Exp界面显示的是 升级经验减去当前经验（下级经验）
            curr_exp = current_exp;
            up_exp = upexp;
            level = levels;
            StartCoroutine( Animtor_Exp_Bar() );//表现EXP 动画
        }


        IEnumerator Animtor_Exp_Bar()   //动态的Exp_bar
        {
            // The old level and experience are copied locally before the player is updated, and
            // the animation counts from them up to the new values.
            int levels = player.Level;
            int current_exp = player.Current_exp;


            player.Level = level;
            player.Current_exp = curr_exp;

            // Each frame is 4% of the level's requirement, so 500 gives 20 points per frame. If
            // up_exp is under 25, the step is kept at 1 point.
            int up = Mathf.Max( 1, (int)( up_exp * 0.04f ) );

            while ( true )
            {
                if ( levels != level )
                {
                    // While still below the target level, the bar fills by 0.04 per tick (about 25
                    // ticks per level), then wraps to empty with the level label advanced.
                    if ( exp_bar.fillAmount >= 1f )
                    {
                        exp_bar.fillAmount = 0f;
                        levels++;
                        Level( levels );
                    }
                    else
                    {
                        exp_bar.fillAmount += 0.04f;
                    }
                }
                else
                {
                    // Example with up_exp 500 (step 20), old 100 and target 300: experience climbs
                    // 120, 140 … 280, where the gap of 20 is within one step, so it snaps to 300
                    // and the bar to 0.6.
                    if ( curr_exp - current_exp <= up )
                    {
                        current_exp = curr_exp;
                        exp_bar.fillAmount = ( (float)current_exp / up_exp );
                        exp[1].gameObject.SetActive( true );
                        su_Confirm.gameObject.SetActive( true );
                        break;
                    }
                    else
                    {
                        current_exp += up;
                        exp_bar.fillAmount += 0.04f;
                    }
                }
                yield return wait;
            }
        }
        //这里是现实获取icon界面中关于经验值上升的部分和心情值的上升
        public void AddExp( int exps )
        {
            // Mathf.Abs makes a negative gain display with a plus sign too, so -5 shows as "+5".
            exp[2].text = "+" + Mathf.Abs( exps);   //这个大框是获得经验
        }

        public void Nood( int mood )
        {
            exp[3].text = "+" + mood;  //获得心情值
        }


    }
}
