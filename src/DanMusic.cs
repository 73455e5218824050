/*
 * Plays dance music through one AudioSource that is created lazily. The clip is reloaded from the
 * dance folder only when the requested name changes or no clip is loaded. It also offers pause and
 * resume through IPauseMusic, and reports the current name as a numeric id.
 */
using UnityEngine;

public class DanMusic : BaseMusic, ISoundMusic, IPauseMusic
{
    private AudioSource mAduioDance;

    private string currMusicId = string.Empty;

    public AudioSource AduioDance => mAduioDance;

    /// <summary>
    /// Returns 0 when the stored name is empty or not numeric, because TryParse sets result to 0 on
    /// failure.
    /// </summary>
    public int MusicId
    {
        get
        {
            int result = 0;
            int.TryParse(currMusicId, out result);
            return result;
        }
    }

    public void Play(string path)
    {
        if (mAduioDance == null)
        {
            mAduioDance = Creat();
        }
        // The clip == null check retries the load when an earlier Resources.Load returned no clip
        // for the same name.
        if (currMusicId != path || mAduioDance.clip == null)
        {
            currMusicId = path;
            mAduioDance.clip = Resources.Load("AbundleSound/DanceMusic/" + currMusicId) as AudioClip;
        }
        // Play restarts from the start even if this clip is already playing.
        mAduioDance.Play();
        mAduioDance.volume = PlaySounds.musicvol;
    }

    public void Stop()
    {
        if (mAduioDance != null)
        {
            mAduioDance.Stop();
        }
    }

    void IPauseMusic.Pause()
    {
        if (mAduioDance != null)
        {
            mAduioDance.Pause();
        }
    }

    void IPauseMusic.PlayPause()
    {
        if (mAduioDance != null)
        {
            // After Pause, AudioSource.Play resumes from the paused position.
            mAduioDance.Play();
        }
    }
}
