/*
 * Builds a share message from the current world-level string and passes it to an Android Java
 * class through AndroidJavaClass, together with a PNG saved to persistent storage. Activate must
 * run first, because it sets the directory that Share and ShareAndroid combine with the file name.
 */
using UnityEngine;
using System.IO;

public class Sharing : MonoBehaviour
{
    private const string fileName = "share.png";
    public GameObject shareButton;
    public Texture2D shareImage;
    private string shareMessage;
    
    private string directoryName;

    private string sharingText = "I just made it to level {0}, world {1} of Hero Panda Bomber #HPB #game by https://www.dordario.com";

    public void Activate()
    {
        directoryName = Application.persistentDataPath;
        shareButton.SetActive(true);

    }

    public void Share()
    {
        // Determine the right level string

        string[] splittedWorlds = CodenamePanda.Api.GameWorldLevel.currentWorldLevel.Split(new char[] {'-'});
        // The string is split on '-' into world and then level, both zero-based. For example,
        // "1-4" produces level 5, world 2 in the message.
        shareMessage = string.Format(sharingText, int.Parse(splittedWorlds[1]) +1, int.Parse(splittedWorlds[0]) +1);

        string path = Path.Combine(directoryName, fileName);
        // The image is written only when the file does not exist yet, so an existing file is
        // reused on later shares.
        if (!File.Exists(path))
        {
            byte[] png = shareImage.EncodeToPNG();
            File.WriteAllBytes(path, png);
        }

        ShareAndroid();        
    }

    public void ShareAndroid()
    {
        string file = Path.Combine(directoryName, fileName);

        AndroidJavaClass intentClass = new AndroidJavaClass("net.agasper.unitysharingplugin.Sharing");
        intentClass.CallStatic("Share", "Check out Hero Panda!", shareMessage, file);
    }
}
