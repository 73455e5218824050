/*
 * Renders a camera into a temporary render texture and copies the pixels into a Texture2D. Any
 * pixel whose alpha is above 0.5 is made fully opaque. The result is written as Textur1.png under
 * the persistent data path.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 截图
/// </summary>
public class PartyScreenshot : MonoBehaviour
{
    [SerializeField]
    private Camera m_camera;
    public void ScreenShot()
    {
    }

    private void ScreenshotSave(Camera camera, Rect rect)
    {
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 1);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = rt;

        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        tex.filterMode = FilterMode.Bilinear;
        // ReadPixels copies from the active render texture, which is why rt is made active first.
        tex.ReadPixels(rect, 0, 0);

        for (int x = 0; x < tex.width; x++)
        {
            for (int y = 0; y < tex.height; y++)
            {
                Color curColor = tex.GetPixel(x, y);
                Color c = curColor;
                // An alpha of 0.6 becomes 1, while 0.4 stays 0.4.
                if (c.a > 0.5f)
                {
                    c.a = 1;
                }
                tex.SetPixel(x, y, c);
            }
        }
        tex.Apply();
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        // The PNG is encoded from tex, which still holds the pixels after the render texture has
        // been destroyed.
        byte[] imagesBytes = tex.EncodeToPNG();
        string NameResult = Application.persistentDataPath + "/Textur1.png";
        File.WriteAllBytes(NameResult, imagesBytes);
    }
}
