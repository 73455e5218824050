/*
 * A static registry mapping each eSoundMusic kind to one shared player instance, built lazily on
 * the first Get. Because callers share these instances, state such as the background source
 * persists between calls.
 */
using System.Collections.Generic;

public class SoundMusic
{
    private static Dictionary<eSoundMusic, ISoundMusic> dicMusic;

    /// <summary>
    /// Calling this again replaces all players. The old players' AudioSource objects remain in the
    /// scene.
    /// </summary>
    public static void Creat()
    {
        dicMusic = new Dictionary<eSoundMusic, ISoundMusic>();
        dicMusic.Add(eSoundMusic.BackMusic, new BackMusic());
        dicMusic.Add(eSoundMusic.EftMusic, new EftMusic());
        dicMusic.Add(eSoundMusic.DanceMusic, new DanMusic());
        dicMusic.Add(eSoundMusic.DialogMusic, new DiaMusic());
    }

    public static ISoundMusic Get(eSoundMusic eTypeSound)
    {
        ISoundMusic value = null;
        if (dicMusic == null)
        {
            Creat();
        }
        // Returns null for any kind not registered in Creat.
        dicMusic.TryGetValue(eTypeSound, out value);
        return value;
    }
}
