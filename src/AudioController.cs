/*
 * Holds the game's sound-effect audio sources behind a static instance so other scripts can reach
 * them through read-only properties. Awake registers the first instance and looks up each source
 * on a named child object. Start then copies the volume of the PlaySounds audio source onto every
 * source under this object, so PlaySounds.Instance must exist by the time Start runs.
 */
using UnityEngine;

//负责播放各种音效
public class AudioController : MonoBehaviour
{
    private AudioSource lightUp;
    private AudioSource prefect;
    private AudioSource error;
    private AudioSource result;
    private AudioSource scoring;
    private AudioSource[] countDown;
    private AudioSource[] audioArray;
    private int count = 0;

    #region
    private static AudioController instance;
    public static AudioController Instance
    {
        get { return instance; }
    }

    #endregion
    //返回这个流程演出的音源
    #region
    public AudioSource LightUp
    {
        get { return lightUp; }

    }
    public AudioSource Prefect
    {
        get { return prefect; }

    }
    public AudioSource Error
    {

        get { return error; }

    }
    public AudioSource Scoring
    {
        get { return scoring; }
    }
    public AudioSource Result
    {
        get { return result; }

    }
    public AudioSource[] CountDown
    {
        get { return countDown; }
    }
    #endregion

    private void Awake()
    {
        // A second copy destroys only this component, not its GameObject, and the static instance
        // keeps pointing at the first one.
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }

        lightUp = transform.Find("LightUp").GetComponent<AudioSource>();
        prefect = transform.Find("Prefect").GetComponent<AudioSource>();
        error = transform.Find("Error").GetComponent<AudioSource>();
        result = transform.Find("Result").GetComponent<AudioSource>();
        scoring = transform.Find("Scoring").GetComponent<AudioSource>();
        // Takes every AudioSource component on the CountDown child in component order;
        // AnimationAudio plays index 0 for the countdown and index 1 for the start.
        countDown = transform.Find("CountDown").GetComponents<AudioSource>();
        // Collects sources on this object and all active descendants, so the volume loop in Start
        // also reaches the named sources above.
        audioArray = GetComponentsInChildren<AudioSource>();
    }

    /// <summary>
    /// 初始化音源音量
    /// </summary>
    private void Start()
    {
        foreach (var audio in audioArray)
        {
            audio.volume = PlaySounds.Instance.M_audioSource.volume;
        }
    }
}
