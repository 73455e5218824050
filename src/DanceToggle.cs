using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 舞段图标: one dance section in a row of icons (Prefab/Debut/Container, Prefab/Debut/iConContainer),
/// told its state by SendMessage: Normal, Highlighted(isOn) or Pressed. The highlighted one that
/// is on is the section now danced.
/// </summary>
public class DanceToggle : MonoBehaviour
{
    private const string iConPath = "UI/Dance/Dances/DanceiCon/DanceiCon";

    private Image icon;
    private GameObject normal;
    private GameObject highlighted;
    private GameObject pressed;
    private bool isOn;

    private void Awake()
    {
        icon = transform.Find("iCon").GetComponent<Image>();
        normal = transform.Find("Normal").gameObject;
        highlighted = transform.Find("Highlighted").gameObject;
        pressed = transform.Find("Pressed").gameObject;
    }

    private void Normal()
    {
        isOn = false;
        ShowState(normal);
    }

    private void Highlighted(bool on)
    {
        isOn = on;
        ShowState(highlighted);
    }

    private void Pressed()
    {
        isOn = false;
        ShowState(pressed);
    }

    private void ShowState(GameObject state)
    {
        normal.SetActive(state == normal);
        highlighted.SetActive(state == highlighted);
        pressed.SetActive(state == pressed);
    }

    //舞段id (DanceSection.csv)
    public int IconId
    {
        set { icon.sprite = Resources.Load(iConPath + value, typeof(Sprite)) as Sprite; }
    }

    public bool IsOn
    {
        get { return isOn; }
    }
}
