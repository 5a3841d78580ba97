/*
 * Resolves file names under Application.persistentDataPath and reads files there. A successful
 * DownloadFile coroutine writes the bytes and sets AdsWL.bUpdateImageToBtn, so other code can tell
 * that an image changed.
 */
using System.Collections;
using System.IO;
using UnityEngine;

// Files of the in-house ads, kept under persistentDataPath.
public class FileManager
{
    public string PathForFile(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    public byte[] ReadFile(string path)
    {
        return File.ReadAllBytes(path);
    }

    public IEnumerator DownloadFile(string url, string path)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            File.WriteAllBytes(path, www.bytes);
            AdsWL.bUpdateImageToBtn = true;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
}
