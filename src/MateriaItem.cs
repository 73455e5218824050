/*
 * Fills one inventory cell with a name, a count and an icon texture loaded from Resources under
 * creatPath plus the icon number.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;

public class MateriaItem : MonoBehaviour
{
    protected RawImage rawMateriaIcon;
    protected Text texName;
    protected Text texNum;
    protected string creatPath = "UI/UIPartyMain/Materia/";

    protected virtual void Awake()
    {
        // The icon is the second RawImage; texts run count first, then name.
        rawMateriaIcon = this.gameObject.GetComponentsInChildren<RawImage>()[1];
        Text[] texs = this.gameObject.GetComponentsInChildren<Text>();
        this.texNum = texs[0];
        this.texName = texs[1];
    }

    public void SetMateriaItem(int mIcon, string name, int num)
    {
        gameObject.SetActive(true);

        // A num of -1 keeps the old count, and a missing texture keeps the old icon.
        if (num != -1)
        {
            texNum.text = num.ToString();
        }
        texName.text = name;

        Texture2D tex = Resources.Load(creatPath + mIcon, typeof (Texture2D)) as Texture2D;
        if (tex != null)
        {
            rawMateriaIcon.texture = tex;
        }
    }
}
