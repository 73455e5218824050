/*
 * Settings panel that builds its UI the first time PlayerInfoGet is called and sets it up from the
 * current audio volumes and UserPlayer state. One pair of buttons chooses which name is shown and
 * three buttons choose word speed; in each group the selected button is made non-interactable and
 * the choice is written back to UserPlayer. Slider changes are applied to the live audio sources
 * at once and also saved in PlayerPrefs.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 面板--设置
/// </summary>
public class PlayerOptionsPlane : PlayerInfoBase, IPlayerInfo
{
    private EplayerName ePlayerName;

    /// <summary>
    /// ePlayer corresponds to UserPlayer.playerName false and eRole to true.
    /// </summary>
    public enum EplayerName
    {
        /// <summary> 玩家名称 </summary>
        ePlayer = 0,
        /// <summary> 角色名称 </summary>
        eRole = 1,
    }


    private EspeedWord eSpeedWord;

    /// <summary>
    /// Values match the index stored in UserPlayer.wordSpeed.
    /// </summary>
    public enum EspeedWord
    {
        eLevel01 = 0,
        eLevel02 = 1,
        eLevel03 = 2
    }
    private Button[] bPalyerName;
    private Button[] bSpeedWord;

    public PlayerOptionsPlane()
    {
        // index, mTitle and mPath are base-class fields that identify this tab, its title sprite
        // and its prefab.
        index = 2;
        mTitle = "1_shezhi_4";
        mPath = InfoPath + "PalyerOptionsPlane";
    }
    #region IPlayerInfo 成员

    void IPlayerInfo.PlayerInfoGet(Transform parent)
    {
        // The panel is built only once, so the listeners below are never added twice.
        if (game == null)
        {
            game = HttpInitCreat.InitHttpInitCreat(mPath, parent, Vector3.zero);
            // Child indexes follow a fixed prefab layout: child 0 holds the rows, where row 1 is
            // the sound slider, row 0 music, row 2 the name buttons and row 3 the speed buttons.
            Slider audioslider = game.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<Slider>();
            audioslider.value = PlaySounds.Instance.gameObject.GetComponent<AudioSource>().volume;

            Slider musicslider = game.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Slider>();
            musicslider.value = PlaySounds.Instance.back_audioSource.volume;

            bPalyerName = game.transform.GetChild(0).GetChild(2).GetComponentsInChildren<Button>();
            // playerName true selects button 1 (role name), false selects button 0.
            ChangePalyerName(UserPlayer.Instance.playerName ? 1 : 0);
            bPalyerName[0].onClick.AddListener(() =>
            {
                ChangePalyerName(0);
            });
            bPalyerName[1].onClick.AddListener(() =>
            {
                ChangePalyerName(1);
            });
            bPalyerName[1].transform.GetChild(1).GetComponent<Text>().text = UserPlayer.Instance.Nick;
            bSpeedWord = game.transform.GetChild(0).GetChild(3).GetComponentsInChildren<Button>();
            ChangeSpeedWord(UserPlayer.Instance.wordSpeed);

            bSpeedWord[0].onClick.AddListener(() =>
            {
                ChangeSpeedWord(0);
            });
            bSpeedWord[1].onClick.AddListener(() =>
            {
                ChangeSpeedWord(1);
            });
            bSpeedWord[2].onClick.AddListener(() =>
            {
                ChangeSpeedWord(2);
            });

            // Listeners are attached after the sliders get their initial values, so that setup
            // does not trigger saving to PlayerPrefs.
            audioslider.onValueChanged.AddListener((float a) =>
            {
                ChangeAudioVolum(audioslider);
            });
            musicslider.onValueChanged.AddListener((float a) =>
            {
                ChangeMusicVolum(musicslider);
            });
           
        }
    }

    private void ChangePalyerName(int index)
    {
        // Works only for index 0 or 1: the chosen button is disabled and the other re-enabled.
        bPalyerName[index].interactable = false;
        bPalyerName[index == 0 ? 1 : 0].interactable = true;
        UserPlayer.Instance.playerName = index==0? false:true;
    }

    private void ChangeSpeedWord(int index)
    {
        // Every button except the chosen one is enabled; index 1 leaves buttons 0 and 2 clickable.
        for (int i = 0; i < 3; i++)
        {
            bSpeedWord[i].interactable =! (index ==i);
        }
        UserPlayer.Instance.wordSpeed = index;

    }

    private void ChangeAudioVolum(Slider sd)
    {
        PlaySounds.Instance.gameObject.GetComponent<AudioSource>().volume = sd.value;
        PlayerPrefs.SetFloat("m_audio", sd.value);
    }
    private void ChangeMusicVolum(Slider sd)
    {
        PlaySounds.Instance.back_audioSource.volume = sd.value;
        // Besides the live source and the "bg_audio" key, the volume is copied to the static
        // PlaySounds.musicvol.
        PlaySounds.musicvol = sd.value;
        PlayerPrefs.SetFloat("bg_audio", sd.value);
    }

    void IPlayerInfo.SetActive(bool isActive)
    {
        // Does nothing until the panel has been built.
        if (game != null)
        {
            game.SetActive(isActive);
        }
    }

    string IPlayerInfo.TitleName
    {
        get
        {
            return mTitle;
        }
    }
    #endregion

}
