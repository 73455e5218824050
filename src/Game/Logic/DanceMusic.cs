/*
 * Drives the background music panel of the dance screen. It plays the next track from DanceLogic
 * and shows its name, two attributes, elapsed and total time, and a progress bar. A long track
 * name scrolls. Awake wires the panel by child index and starts the first track through PlayMusic.
 * After that, a repeating UpdataMusicTime call tracks progress and, at the end of a track,
 * schedules InvokeUnpase, which moves to the next one. The "PauseBackMusic" event pauses or
 * resumes playback. The random button changes track by hand: the first change is free, and later
 * ones need PlayerMainUI to be active and also call Net_change_share.TimerSend.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using static Game.Sockets.NetChangeShare;
using Game.Sockets;
using Game.ModleMate;
using Game.UIView.Dances;

namespace Game.Logic
{
    /// <summary>
    /// 跳舞界面背景音乐类
    /// </summary>
    public class DanceMusic : MonoBehaviour
    {
        /// <summary>
        /// 当前背景音乐名字
        /// </summary>
        private Text nameMusic;
        /// <summary>
        /// 当前背景音乐属性1
        /// </summary>
        private Text natureMusic1;
        /// <summary>
        /// 当前背景音乐属性2
        /// </summary>
        private Text natureMusic2;
        /// <summary>
        /// 音乐跳动时间
        /// </summary>
        private Text timeMusicPlay;
        /// <summary>
        /// 音乐总时间
        /// </summary>
        private Text timeMusicTotal;
        /// <summary>
        /// 随机背景按钮
        /// </summary>
        private Button rangeMusic;
        /// <summary>
        /// 随机背景音乐界面隐藏
        /// </summary>
        private GameObject timeDance;
        /// <summary>
        /// 随机背景音乐界面
        /// </summary>
        private Image timeBar;
        /// <summary>
        /// 当前舞曲的id
        /// </summary>
        public int NusicID
        {
            // danceMusicMeta stays null until ChangeMusic loads a track, so this should not be
            // read before then.
            get { return danceMusicMeta.Id; }
        }
        /// <summary>
        /// 下一个背景音曲管理类
        /// </summary>
        private ISoundMusic mISoundDance;
        /// <summary>
        /// 音乐播放器播放音乐
        /// </summary>
        private AudioSource audio;
        /// <summary>
        /// 播放的背景音乐
        /// </summary>
        private AudioClip currentPlay;
        /// <summary>
        /// 背景音乐管理器
        /// </summary>
        private DanceLogic danceManage;
        /// <summary>
        /// 播放的背景音乐数据
        /// </summary>
        private DanceMusicMeta danceMusicMeta;
        /// <summary>
        /// 初始的字体
        /// </summary>
        private Font font;
        /// <summary>
        /// 播放音乐名称的RectTransform
        /// </summary>
        RectTransform musicRect;
        /// <summary>
        /// 点击隐藏显示gameObject
        /// </summary>
        private GameObject gMusicActive;
        /// <summary>
        /// 播放音乐名称的动态结束坐标
        /// </summary>
        private float endDir;
        /// <summary>
        /// 动态改变坐标
        /// </summary>
        private float moveDir;
        /// <summary>
        /// 设置用来控制播放音乐名称Vect3
        /// </summary>
        private Vector3 vPos = Vector3.zero;
        /// <summary>
        /// 当前游戏内的倒计时
        /// </summary>
        private int currentTime;
        /// <summary>
        /// 当前游戏内的倒计时上限
        /// </summary>
        private int totalTime;
        /// <summary>
        /// 当前存在的时间
        /// </summary>
        private float timerTime;
        /// <summary>
        /// 判定播放音乐是否是动态
        /// </summary>
        private bool isMove;
        /// <summary>
        /// 判定是不是第一次玩
        /// </summary>
        private bool isFirstPlay;
        /// <summary>
        /// 判断隐藏与显示
        /// </summary>
        private bool isActive = true;
        /// <summary>
        /// 用于辨别暂停处于isInvoke还是isInvokeRepeating
        /// </summary>
        private string Call = "UpdataMusicTime";
        /// <summary>
        /// 未购物提示字符
        /// </summary>
        private string mPrompt1 = Singleton<Language>.Instance.Get("21352");
        /// <summary>
        /// 选择效果提示字符
        /// </summary>
        private string mPrompt2 = Singleton<Language>.Instance.Get("21353");
        
        
        /// <summary>
        /// 初始化所有控件  
        /// </summary>
        void Awake()
        {
            // The panel layout is fixed by child index. Child 0 holds the panel: 1 name, 2 random
            // button, 3 and 4 attributes, 5 time group, 6 prompt. Child 1 is the show/hide button.
            danceManage = Singleton<DanceLogic>.Instance;
            mISoundDance = SoundMusic.Get(eSoundMusic.DanceMusic);
            danceManage.damceMusic = gameObject.GetComponent<RectTransform>();

            Transform btnPre = this.transform.GetChild(0);
            gMusicActive = btnPre.gameObject;
            nameMusic = btnPre.GetChild(1).GetComponentInChildren<Text>();
            // The name label's font is kept for measuring text width in GetWidthContent.
            font = nameMusic.font;
            musicRect = nameMusic.GetComponent<RectTransform>();
            rangeMusic = btnPre.GetChild(2).GetComponent<Button>();
            timeDance = btnPre.GetChild(6).gameObject;
            timeDance.SetActive(false);
            natureMusic1 = btnPre.GetChild(3).GetComponentInChildren<Text>();
            natureMusic2 = btnPre.GetChild(4).GetComponentInChildren<Text>();
            Transform tf = btnPre.GetChild(5);
            timeMusicPlay = tf.GetChild(0).GetComponent<Text>();
            timeMusicTotal = tf.GetChild(1).GetComponent<Text>();
            timeBar = tf.GetChild(3).GetComponent<Image>();
            Transform tfShowOrHide = this.transform.GetChild(1);
            tfShowOrHide.GetComponent<Button>().onClick.AddListener(OnActiveClick);
            OnClickCall.AddOnClick(rangeMusic, PlayerChangeMusic);

            // In "tower" dances the track cannot be changed by hand.
            if (danceManage.CurrDance.Type == "tower")
            {
                rangeMusic.interactable = false;
            }

            // Removed again in OnDestroy.
            Singleton<EventDispatch>.Instance.AddEvent<int>("PauseBackMusic", UnPause);
            PlayMusic();
            // isActive starts true, so this first toggle leaves the panel hidden until the
            // show/hide button is pressed.
            OnActiveClick();
        }
        /// <summary>
        /// 移除监听
        /// </summary>
        private void OnDestroy()
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<int>("PauseBackMusic", UnPause);
        }
        /// <summary>
        /// 点击判断当前是隐藏或显示
        /// </summary>
        private void OnActiveClick()
        {
            isActive = !isActive;
            gMusicActive.SetActive(isActive);
        }
        
        #region 获取当前需要播放的音乐
        /// <summary>
        /// 获取文字长度
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private float GetWidthContent(string content)
        {
            // Measures at a fixed font size of 50. RequestCharactersInTexture has to come first,
            // so that GetCharacterInfo can return each glyph's advance, which are then summed.
            int size = 50;
            font.RequestCharactersInTexture(content, size, FontStyle.Normal);
            CharacterInfo info;
            float width = 0;
            for (int i = 0, max = content.Length; i < max; i++)
            {
                font.GetCharacterInfo(content[i], out info, size);
                width += info.advance;
            }
            return width;
        }
        /// <summary>
        /// 玩家手动更换音乐
        /// </summary>
        private void PlayerChangeMusic()
        {
            // After the first, automatic track, a manual change while PlayerMainUI is not active
            // only shows the mPrompt1 prompt. Update hides that prompt 2 seconds later.
            if(isFirstPlay && !PlayerMainUI.IsActive)
            {
                timeDance.GetComponentInChildren<Text>().text = mPrompt1;
                timeDance.SetActive(true);
                timerTime = Time.time;
                return;
            }
            // When DanceTime has run out, the button is disabled, but this change still goes
            // ahead.
            if (danceManage.DanceTime <= 0)
            {   
                rangeMusic.interactable = false;
            }
            timeMusicPlay.text = "00:00";
            timeMusicTotal.text = "00:00";
            ChangeMusic();

            // The first call, which comes from Awake through PlayMusic, only marks the first play.
            // Each later manual change calls TimerSend and shows mPrompt2 for 2 seconds.
            if(!isFirstPlay)
            {
                isFirstPlay = true;
            }
            else
            {
                Net_change_share.TimerSend(-1, 1, true);
                timeDance.GetComponentInChildren<Text>().text = mPrompt2;
                timeDance.SetActive(true);
                timerTime = Time.time;
            }
        }
        /// <summary>
        /// 换音乐
        /// </summary>
        private void ChangeMusic()
        {
            timeBar.fillAmount = 0;
            currentTime = 0;
            vPos.x = -308;
            musicRect.anchoredPosition3D = Vector3.zero;

            // Resets the bar, the counter and the name position before asking for the next track.
            // If none is left, the panel stays reset and nothing new plays.
            danceMusicMeta = danceManage.GetNextMusicToSort();
            if (null == danceMusicMeta)
            {
                //如果这个队列已经被清空，直接返回
                return;
            }
            natureMusic1.text = FontTool.NatureTool(danceMusicMeta.Attribute_1);
            natureMusic2.text = FontTool.NatureTool(danceMusicMeta.Attribute_2);
            string str = danceMusicMeta.Name;
            // Width = text width + 638. Up to 944, meaning a text width of 306 or less, the label
            // is fixed at 308 and does not scroll. Example: a text width of 500 gives len 1138,
            // endDir -830 and moveDir -2.075 per frame.
            float len = GetWidthContent(str) + 638;
            if (len <= 944)
            {
                len = 308;
                isMove = false;
            }
            else
            {
                endDir = 308 - len;
                moveDir = endDir / 400;
                isMove = true;
            }

            musicRect.sizeDelta = new Vector2(len, 68);
            nameMusic.text = str;

            mISoundDance.Play(danceMusicMeta.Id.ToString());
            if (null == audio)
            {
                audio = ((DanMusic)mISoundDance).AduioDance;
                audio.transform.SetParent(this.transform);
            }
            currentPlay = audio.clip;
            // Total length is cut to whole seconds. Example: 185.7 s gives 185 and shows "03:05".
            totalTime = (int)currentPlay.length;
            timeMusicTotal.text = string.Format("{0:00}:{1:00}", totalTime / 60, totalTime % 60);
            InvokeRepeating(Call, 0, 0.1f);
        }
        /// <summary>
        /// 跳动判定
        /// </summary>
        private void Update()
        {
            if (isMove)
            {
                // The label moves by moveDir each frame. Once it passes endDir it jumps back to x
                // 0 and scrolls again.
                vPos.x += moveDir;
                if (vPos.x < endDir)
                {
                    vPos.x = 0;
                }
                musicRect.anchoredPosition3D = vPos;
            }

            // A timerTime of 0 means no prompt is showing.
            if (timerTime != 0)
            {
                if (timerTime + 2 <= Time.time)
                {
                    timeDance.SetActive(false);
                    timerTime = 0;
                }
            }
        }
        /// <summary>
        /// 间隔0.5秒调用换歌
        /// </summary>
        void InvokeUnpase()
        {
            // Called 0.5 s after a track ends. It clears the time display and bar, then loads the
            // next track.
            timeMusicPlay.text = "00:00";
            timeMusicTotal.text = "00:00";
            timeBar.fillAmount = 0;
            ChangeMusic();
        }
        /// <summary>
        /// 播放进度显示
        /// </summary>
        private void UpdataMusicTime()
        {
            // A stopped source is ignored until the counter is within a second of the end. This
            // keeps a pause or a late start from counting as the end of the track.
            if (audio.isPlaying == false && currentTime < totalTime - 1) return;
            //时间到后调换
            if (audio.time >= totalTime || audio.isPlaying == false)
            {

                // Stops the repeating check, so the track-end change is scheduled only once.
                CancelInvoke(Call);
                Invoke("InvokeUnpase", 0.5f);
            }
            int now = (int)audio.time;
            // The elapsed label updates only when a new whole second is reached.
            if (currentTime < now)
            {
                currentTime = now;
                timeMusicPlay.text = string.Format("{0:00}:{1:00}", currentTime / 60, currentTime % 60);
            }
            // Guards the division when the track length is under one second.
            if (totalTime != 0)
            {
                timeBar.fillAmount = audio.time / totalTime;
            }
        }
        #endregion
        /// <summary>
        /// 暂停 非暂停
        /// </summary>
        /// <param name="nPause"></param>
        private void UnPause(int nPause)
        {
            // 0 resumes playback, polling every 0.05 s. 1 pauses it and stops the polling. Other
            // values do nothing.
            if (0 == nPause)
            {
                audio.UnPause();
                InvokeRepeating(Call, 0, 0.05f);
            }
            else if (1 == nPause)
            {
                CancelInvoke(Call);
                audio.Pause();
            }
        }
        /// <summary>
        /// 继续播放
        /// </summary>
        private void Play()
        {
            // Restarts from the last whole second counted, not from the exact position.
            audio.time = currentTime;
            audio.Play();
        }
        /// <summary>
        /// 自动播放背景音乐
        /// </summary>
        public void PlayMusic()
        {
            PlayerChangeMusic();
        }
    }
}
