/*
 * Renders renderCamera into an offscreen 1024x640 texture and saves the result as an image in the
 * persistent data folder. TakeScreenshot sets the name label and then starts SaveScreenshot, which
 * waits for the end of the frame, calls getScreenshot and encodes the pixels.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CodenamePanda.Api;
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotStager : Singleton<ScreenshotStager>
{
    public Camera renderCamera;
    public Text characterName;

    private int width = 1024;
    private int height = 640;
    private string saveToFileName = "screenshot.png";

    internal void TakeScreenshot(string drawnCharacter)
    {
        // Only the child at index 2 is removed, and only when more than two children exist.
        if (transform.childCount > 2)
        {
            Destroy(transform.GetChild(2).gameObject);
        }
        characterName.text = drawnCharacter;
        StartCoroutine(SaveScreenshot());
    }

    public IEnumerator SaveScreenshot()
    {
        yield return new WaitForEndOfFrame();
        Texture2D screenshot = getScreenshot();
        if(screenshot != null && saveToFileName != null)
        {
            byte[] bytes;
            // A name ending in .jpg, in any letter case, is encoded as JPEG; any other name,
            // including the default, is encoded as PNG.
            if (saveToFileName.ToLower().EndsWith(".jpg"))
            {
                bytes = screenshot.EncodeToJPG();
            }
            else
            {
                bytes = screenshot.EncodeToPNG();
            }

            // Textures are native objects that must be destroyed explicitly, so this one is
            // destroyed as soon as it has been encoded.
            Destroy(screenshot);
            // Create truncates an existing file, so no bytes of a longer earlier image remain.
            using (var stream = new FileStream(System.IO.Path.Combine(Application.persistentDataPath, saveToFileName), FileMode.Create))
            {

                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(bytes);
                }
            }
        }
    }

    public Texture2D getScreenshot()
    {
        RenderTexture renderTexture = new RenderTexture(width, height, 24);
        renderTexture.antiAliasing = 1;
        RenderTexture.active = renderTexture;

        renderCamera.targetTexture = renderTexture;
        renderCamera.Render();

        renderCamera.targetTexture = null;
        Texture2D screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
        // ReadPixels reads from the active RenderTexture, so the active target is cleared only
        // after this read.
        screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenshot.Apply(false);

        RenderTexture.active = null;

        Destroy(renderTexture);

        return screenshot;        
    } 
}
