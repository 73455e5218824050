/*
 * While an object carrying this is enabled in the GameMain scene, PartyMainDown's effects are
 * switched off; they are switched back on when it is disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Game.Tool;
using Game.Logic;

public class TeachImageIsView : MonoBehaviour
{
    void OnEnable()
    {
        if (SceneManager.GetActiveScene().name == "GameMain")
            PartyMainDown.Instance.EffectAction(false);
    }

    void OnDisable()
    {
        if (SceneManager.GetActiveScene().name == "GameMain")
            PartyMainDown.Instance.EffectAction(true);
    }

    void OnDistroy()
    {
        if (SceneManager.GetActiveScene().name == "GameMain")
            PartyMainDown.Instance.EffectAction(true);
    }
}
