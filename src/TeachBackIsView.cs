/*
 * Keeps the tutorial overlay in step with its content. On Start it moves four nested children to
 * layer 14 and caches the tip Text. While enabled in the GameMain scene it calls
 * PartyMainDown.Instance.EffectAction(false), and it calls EffectAction(true) when disabled;
 * failures are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TeachBackIsView : MonoBehaviour
{
    private Text text;

    // Use this for initialization
    private void Start()
    {
        transform.GetChild(0).GetChild(0).gameObject.layer          = 14;
        transform.GetChild(0).GetChild(0).GetChild(0).gameObject.layer = 14;
        transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.layer = 14;
        transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 14;
        text                                                    =  transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {
        // TeachAddrTask passes string.Empty for its later steps, so the tip panel is hidden for
        // them.
        if (string.IsNullOrEmpty(text.text))
            transform.GetChild(1).gameObject.SetActive(false);
        else
            transform.GetChild(1).gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        try
        {
            if (SceneManager.GetActiveScene().name == "GameMain") PartyMainDown.Instance.EffectAction(false);
        }
        catch
        {
        }
    }

    private void OnDisable()
    {
        try
        {
            if (SceneManager.GetActiveScene().name == "GameMain") PartyMainDown.Instance.EffectAction(true);
        }
        catch
        {
        }
    }

    private void OnDistroy()
    {
        try
        {
            if (SceneManager.GetActiveScene().name == "GameMain") PartyMainDown.Instance.EffectAction(true);
        }
        catch
        {
        }
    }
}
