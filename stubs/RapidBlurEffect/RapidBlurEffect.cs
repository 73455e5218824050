// Stand-in for the RapidBlurEffect camera image effect, not the real one: nothing is drawn here, so it
// only keeps whether the game has turned the blur on (BlurIs). Compiled into the game's assembly.
using UnityEngine;

public class RapidBlurEffect : MonoBehaviour
{
    public bool BlurIs;
}
