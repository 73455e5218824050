using System.Collections.Generic;
using UnityEngine;
using Game.ModleMate;

public class LoadSounds : Singleton<LoadSounds> {
    public LoadSounds() { }

    public static List<AudioClip> audioClipList = new List<AudioClip>();
	
	   /// <summary>
	   /// Loads the 32 button clips in order, so index 0 is suffix 01 and index 31 is suffix 32.
	   /// </summary>
	   public void LoadSd()
    {
        audioClipList.Clear();
        for (int i = 1; i <= 32; i++)
        {
            string B = string.Empty;
            if (i < 10)
            {
                // Pads to two digits, e.g. i = 5 gives "2100005" and i = 12 gives "2100012".
                B = "0" + i;
            }
            else
            {
                B = i.ToString();
            }

            AudioClip sound_clip = Resources.Load<AudioClip>("AbundleSound/ButtonMusic/21000" + B);
            // A missing resource is still added as null so list positions stay aligned with clip
            // numbers.
            audioClipList.Add(sound_clip);
        }
        
    }
}
