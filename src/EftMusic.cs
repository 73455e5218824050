/*
 * Plays sound effects from a queue-based pool of up to nEftNum AudioSources. Until the pool is
 * full, every Play creates a new source. After that, Play rotates the queue to find a source whose
 * clip name matches. If none matches, it loads the clip onto the source at the front and moves
 * that source to the back.
 */
using System.Collections.Generic;
using UnityEngine;

public class EftMusic : BaseMusic, ISoundMusic
{
    private Queue<AudioSource> mQueueEft;

    private int nEftNum = 5;

    public EftMusic()
    {
        mQueueEft = new Queue<AudioSource>();
    }

    public void Play(string path)
    {
        AudioSource audioSource = null;
        // Below the limit a new source is created even when an existing one already holds the same
        // clip.
        if (mQueueEft.Count < nEftNum)
        {
            audioSource = Creat();
            audioSource.clip = Resources.Load("AbundleSound/EftMusic/" + path) as AudioClip;
            mQueueEft.Enqueue(audioSource);
        }
        else
        {
            int num = 0;
            // Each step moves the front source to the back, so five full steps restore the
            // original order. For example, a match on the second source stops the loop with num 1.
            for (; num < nEftNum; num++)
            {
                audioSource = mQueueEft.Dequeue();
                mQueueEft.Enqueue(audioSource);
                if (audioSource.clip.name == path)
                {
                    break;
                }
            }
            // num reaches 5 only when no clip name matched during the rotation.
            if (num == 5)
            {
                audioSource = mQueueEft.Dequeue();
                mQueueEft.Enqueue(audioSource);
                audioSource.clip = Resources.Load("AbundleSound/EftMusic/" + path) as AudioClip;
            }
        }
        audioSource.Play();
    }

    public void Stop()
    {
        if (mQueueEft.Count > 0)
        {
            // Stops only the front source and removes it from the queue. Its GameObject stays in
            // the scene.
            mQueueEft.Dequeue().Stop();
        }
    }
}
