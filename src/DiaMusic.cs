/*
 * Plays a dance clip loaded from Resources under AbundleSound/DanceMusic, and pauses the
 * DanceMusic player first. Stop halts the clip, destroys its GameObject and resumes that paused
 * player. A later Play then gets a new source from Creat.
 */
using UnityEngine;

public class DiaMusic : BaseMusic,ISoundMusic {
    private AudioSource mAduioDance;

    public DiaMusic(){}

    public void Play(string path)
    {
        (SoundMusic.Get(eSoundMusic.DanceMusic) as IPauseMusic).Pause();

        if (mAduioDance == null)
        {
            mAduioDance = Creat();
        }

        mAduioDance.clip=Resources.Load("AbundleSound/DanceMusic/" + path) as AudioClip;
        mAduioDance.Play();
    }

    public void Stop()
    {
        if (mAduioDance != null)
        {
            mAduioDance.Stop();
            GameObject.Destroy(mAduioDance.gameObject);
            (SoundMusic.Get(eSoundMusic.DanceMusic) as IPauseMusic).PlayPause();
        }
    }
}
