/*
 * Plays button click sounds from LoadSounds.audioClipList through one persistent player that is
 * created on first use. SetSounds walks a UI hierarchy and gives each Button a listener that plays
 * the clip whose index is the button's tag read as a number. Awake reads the volumes from
 * PlayerPrefs. The background music source is looked up by object name in Awake and again on every
 * play. Clips 11 and 12 mute that source until the coroutine lifts the mute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class PlaySounds : MonoBehaviour {
    /// <summary>
    /// 音效编号 (index into LoadSounds.audioClipList)
    /// </summary>
    public static class SoundsType
    {
        public const int Btn_outError = 0;
    }
    /// <summary>
    /// These are static, so the values Awake reads from bg_audio and m_audio are shared by every
    /// instance.
    /// </summary>
    public static float musicvol = 0.5f;
    public static float audiovol = 1;
    private List<Button> btnList = new List<Button>();
    private AudioSource m_audioSource;
    public AudioSource back_audioSource;
    private static PlaySounds instance = null;
    float f;
    int value;
    /// <summary>
    /// The first read creates a SoundPlayer object that survives scene loads. AddComponent runs
    /// Awake at once, so volumes and clips are loaded before this returns.
    /// </summary>
    public static PlaySounds Instance {
        get {
            if (instance == null)
            {
                GameObject go = new GameObject("SoundPlayer");
                instance = go.AddComponent<PlaySounds>();
                DontDestroyOnLoad(go);
            }
            return instance; 
        }
    }

    public AudioSource M_audioSource
    { get {  return m_audioSource; } }
    void Awake() {
        if (PlayerPrefs.HasKey("m_audio"))
        {
            audiovol = PlayerPrefs.GetFloat("m_audio");
        }
        if (PlayerPrefs.HasKey("bg_audio"))
        {
            musicvol = PlayerPrefs.GetFloat("bg_audio");
        }
        m_audioSource = this.gameObject.AddComponent<AudioSource>();
        m_audioSource.loop = false;
        m_audioSource.playOnAwake = false;
        m_audioSource.volume = audiovol;
        Singleton<LoadSounds>.Instance.LoadSd();
        // The MusicDance clone is checked before ISoundMusic, and its third child holds the
        // source. If neither object is found, back_audioSource stays null.
        if (GameObject.Find("ForeCanvas/MusicDance(Clone)") != null)
        {
            back_audioSource = GameObject.Find("ForeCanvas/MusicDance(Clone)").transform.GetChild(2).GetComponent<AudioSource>();
            back_audioSource.volume = musicvol;
        }
        else if(GameObject.Find("ISoundMusic")!=null)
        {
            back_audioSource = GameObject.Find("ISoundMusic").GetComponent<AudioSource>();
            back_audioSource.volume = musicvol;
        }
    }
   
    void Start() {
    }
    
    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="soundID"></param>
    public void PlayBtnSounds(int soundID ) {
        // soundID must be a valid index into the clip list, or this line throws.
        m_audioSource.clip = LoadSounds.audioClipList[soundID];
        m_audioSource.Play();
        // The source is found again on each play, so one from a later scene is picked up. The old
        // source's volume is copied onto a newly found MusicDance source, so 0.3 stays 0.3.
        if (GameObject.Find("ForeCanvas/MusicDance(Clone)") != null)
        {
            AudioSource back_audioSources = GameObject.Find("ForeCanvas/MusicDance(Clone)").transform.GetChild(2).GetComponent<AudioSource>();
            if (back_audioSource != null)
            {
                back_audioSources.volume = back_audioSource.volume;
            }
            back_audioSource = back_audioSources;
        }
        else if(GameObject.Find("ISoundMusic") != null)
        {
            back_audioSource = GameObject.Find("ISoundMusic").GetComponent<AudioSource>();
        }
        if (soundID == 11 || soundID == 12)
        {
            if (back_audioSource != null)
            {
                f = back_audioSource.volume;
                back_audioSource.mute = true;
                StartCoroutine(OnAudioEnd());
            }
        }
    }
    IEnumerator OnAudioEnd()
    {
        // Resumes 0.8 seconds before the clip ends, so after 2.2 seconds for a 3-second clip.
        yield return new WaitForSeconds(m_audioSource.clip.length - 0.8f);
        if (back_audioSource != null)
        {
            try
            {
                // With no dialog instance, the first check lifts the mute, and the empty catch
                // swallows any exception from the checks. Otherwise the mute is lifted only when
                // Is_finish is true, and the background stays muted if it is not.
                if (TaskDialog.PartyTaskDialog.Instance == null)
                {
                    back_audioSource.mute = false;
                }
                if (TaskDialog.PartyTaskDialog.Instance.Is_finish)
                {
                    back_audioSource.mute = false;
                }
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Only btnList is cleared; earlier listeners stay on the buttons. Calling this twice on the
    /// same root makes each button play twice.
    /// </summary>
    public void SetSounds(Transform root,bool isprefab)
    {
        btnList.Clear();
        if (!isprefab)
        {
            GetButtonGroup(root);
        }
        else
        {
            GetButtonGroupPrefab(root);
        }
        for (int i = 0; i < btnList.Count; i++)
        {
            // A non-numeric tag does not stop the loop; the TryParse below then falls back to 0.
            int ll = 0;
            int.TryParse(btnList[i].gameObject.tag, out ll);
            int groupId = 0;
            // groupId is declared inside the loop, so each lambda keeps its own value; a tag of
            // "17" plays clip 17.
            int.TryParse(btnList[i].gameObject.tag, out groupId);
            btnList[i].onClick.AddListener(() => { this.PlayBtnSounds(groupId); });
        }
    }
    /// <summary>
    /// 获取一个 Canvas下的所有Button并记录
    /// </summary>
    /// <param name="root"></param>
    public void GetButtonGroup(Transform root)
    {
        //3,4种情况：播剧情物体2D，剧情组物体2D,任务组预制体，材料组预制体取到Button的时候跳过
        if (root.gameObject.name == "Object_Talk_Plane" || root.gameObject.name == "Object_Talk_Plane(Clone)" || root.gameObject.name == "Dialogs_Task_Plane(Clone)"
            || root.gameObject.name == "Loots_Cloth(Clone)" || root.gameObject.name == "Loots_Materia(Clone)")
        {
            // Returning here skips the whole subtree, so buttons inside these panels get no sound
            // from this walk.
            return;
        }
        if (root.GetComponent<Button>() != null)
        {
            btnList.Add(root.GetComponent<Button>());
         
        }
        if (root.childCount != 0)
        {
            for (int i = 0; i < root.transform.childCount; i++)
            {
                GetButtonGroup(root.transform.GetChild(i));
            }
        }
    }
    /// <summary>
    /// 获取Canvas的预制体，给Button添加音效（防止限制获取,"Loots_Cloth(Clone)","Loots_Materia(Clone)",）
    /// </summary>
    /// <param name="root"></param>
    public void GetButtonGroupPrefab(Transform root)
    {
        //3,4种情况：播剧情物体2D，剧情组物体2D,任务组预制体，材料组预制体取到Button的时候跳过
        if (root.gameObject.name == "Object_Talk_Plane" || root.gameObject.name == "Object_Talk_Plane(Clone)" || root.gameObject.name == "Dialogs_Task_Plane(Clone)"
            || root.gameObject.name == "Loots_Materia(Clone)" || root.gameObject.name == "Loots_Cloth(Clone)")
        {
            return;
        }
        if (root.GetComponent<Button>() != null)
        {
            // The tag is overwritten before the button is collected, so each button here plays
            // clip 17, or clip 5 for ChangeMusic. Unity throws if a tag is not defined in the
            // project.
            root.gameObject.tag = "17";
            if (root.gameObject.name == "ChangeMusic")
            {
                root.gameObject.tag = "5";
            }
            btnList.Add(root.GetComponent<Button>());
        }
        if (root.childCount != 0)
        {
            for (int i = 0; i < root.transform.childCount; i++)
            {
                GetButtonGroupPrefab(root.transform.GetChild(i));
            }
        }
    }
}
