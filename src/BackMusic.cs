/*
 * Plays background music through one AudioSource that is created lazily and held in mBackQueue.
 * BaseMusic.Creat supplies a new GameObject carrying a non-looping source. Only SetParent turns
 * looping on.
 */
using UnityEngine;

public class BaseMusic
{
    /// <summary>
    /// Each call spawns a separate GameObject. The caller sets looping and parent on it.
    /// </summary>
    protected AudioSource Creat()
    {
        AudioSource audioSource = new GameObject
        {
            name = "ISoundMusic"
        }.AddComponent<AudioSource>();
        audioSource.loop = false;
        return audioSource;
    }
}
public class BackMusic : BaseMusic, ISoundMusic
{
    private string mCurrMusic;

    private AudioSource mBackQueue;

    public void SetParent(Transform mParent)
    {
        // Only the first creation sets looping and the parent. After that, later calls change
        // nothing.
        if (mBackQueue == null)
        {
            mBackQueue = Creat();
            mBackQueue.loop = true;
            mBackQueue.transform.SetParent(mParent);
        }
    }

    public void Play(string path)
    {
        if (mBackQueue == null)
        {
            mBackQueue = Creat();
            mBackQueue.clip = Resources.Load("AbundleSound/BackMusic/" + path) as AudioClip;
        }
        else if (mCurrMusic != path && !string.IsNullOrEmpty(path))
        {
            mBackQueue.clip = Resources.Load("AbundleSound/BackMusic/" + path) as AudioClip;
            mCurrMusic = path;
            mBackQueue.Play();
        }
        // This restarts a stopped source when the same clip is requested again, because the branch
        // above skips an unchanged name.
        if (!mBackQueue.isPlaying)
        {
            mBackQueue.Play();
        }
        // Volume is reapplied on every call, so a changed PlaySounds.musicvol takes effect at the
        // next Play.
        mBackQueue.volume = PlaySounds.musicvol;
    }

    public void Stop()
    {
        if (mBackQueue == null)
        {
            mBackQueue = Creat();
        }
        mBackQueue.Stop();
    }
}
