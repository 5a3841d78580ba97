using UnityEngine;

// One in-house ad from the ad list.
public class GameWL
{
    public int adtype; // 0: button, 1: full screen
    public bool bMenuShow, bExitShow, bPlayShow, bStoreShow;
    public string package;
    public string img;
    public string filename;
    public float showinterval;
    public int showcount;
    public int hasShowCount;
    public Texture2D texture;
}
