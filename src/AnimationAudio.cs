/*
 * Plays the first or second countdown audio source held by the shared AudioController.
 */
using UnityEngine;

public class AnimationAudio : MonoBehaviour
{
    void countdown()
    {
        AudioController.Instance.CountDown[0].Play();
    }
    void startgame()
    {
        AudioController.Instance.CountDown[1].Play();
    }
}
