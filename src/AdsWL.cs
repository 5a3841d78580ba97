/*
 * Downloads the XML ad list from url, caches the raw bytes as WL.wat, parses it and then has
 * RALMEVELAds download the images. getAds is a coroutine and runs only when driven, as by
 * StartCoroutine. Parsing fills a new GameWLManager and swaps it into the static gameWLManager
 * only after every ad element has been read, so a parse that throws leaves the previous list in
 * place. url must be set first, since image addresses are resolved against it.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

// Fetches and parses the in-house ad list.
public class AdsWL
{
    // The ad list's address, set by the program.
    public static string url;
    public static GameWLManager gameWLManager = new GameWLManager();
    public static bool bUpdateImageToBtn;

    public void ParseAdsXml(string text)
    {
        XElement root = XElement.Parse(text);
        GameWLManager manager = new GameWLManager();
        manager.menuShowPos = Pos(root, "menuShowPos");
        manager.exitShowPos = Pos(root, "exitShowPos");
        manager.playShowPos = Pos(root, "playShowPos");
        manager.storeShowPos = Pos(root, "storeShowPos");
        foreach (XElement e in root.Elements("ad"))
        {
            GameWL gamewl = new GameWL();
            // A missing attribute makes the int, bool and float casts throw, failing the whole
            // parse; the string casts give null instead.
            gamewl.adtype = (int)e.Attribute("adtype");
            gamewl.bMenuShow = (bool)e.Attribute("bMenuShow");
            gamewl.bExitShow = (bool)e.Attribute("bExitShow");
            gamewl.bPlayShow = (bool)e.Attribute("bPlayShow");
            gamewl.bStoreShow = (bool)e.Attribute("bStoreShow");
            gamewl.package = (string)e.Attribute("package");
            gamewl.img = (string)e.Attribute("img");
            // Image addresses are relative to the list's own address.
            gamewl.img = new Uri(new Uri(url), gamewl.img).AbsoluteUri;
            gamewl.filename = (string)e.Attribute("filename");
            gamewl.showinterval = (float)e.Attribute("showinterval");
            gamewl.showcount = (int)e.Attribute("showcount");
            manager.gameWLS.Add(gamewl);
        }
        gameWLManager = manager;
    }

    private static Vector2 Pos(XElement root, string name)
    {
        XElement e = root.Element(name);
        return new Vector2((float)e.Attribute("x"), (float)e.Attribute("y"));
    }

    // Caches the list as WL.wat, parses it and downloads its images.
    public IEnumerator getAds()
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            // The cache is written before parsing, so a list that fails to parse still replaces
            // WL.wat.
            File.WriteAllBytes(new FileManager().PathForFile("WL.wat"), www.bytes);
            ParseAdsXml(www.text);
            RALMEVELAds.ralmevelAds.DownloadImg();
        }
        else
        {
            Debug.Log(www.error);
        }
    }
}
