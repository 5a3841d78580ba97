using System.Collections;
using System.IO;
using UnityEngine;

// The parsed ad list: the ads and where their buttons go on each screen (800x480 design size).
public class GameWLManager
{
    public ArrayList gameWLS = new ArrayList();
    public Vector2 menuShowPos, exitShowPos, playShowPos, storeShowPos;

    // Loads each ad's image if it has been downloaded.
    public void loadTextures()
    {
        FileManager fileManager = new FileManager();
        foreach (GameWL gamewl in gameWLS)
        {
            string path = fileManager.PathForFile(gamewl.filename);
            if (File.Exists(path))
            {
                gamewl.texture = new Texture2D(2, 2) { name = gamewl.filename };
                gamewl.texture.LoadImage(fileManager.ReadFile(path));
            }
        }
    }
}
