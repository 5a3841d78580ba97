using UnityEngine;

// On the kept SDK object: sets the game interface and package, and forwards the in-game buttons.
public class AdsStart : MonoBehaviour
{
    public static AdsStart Instance;
    public string packageName;

    void Awake()
    {
        Instance = this;
        GameInterface.gameInterface = new GameInterface();
        GameManager.SetPackage(packageName);
    }

    public void OnClickRate()
    {
        GameManager.RateGame();
    }

    public void OnGameClick(string package)
    {
        GameManager.OpenDownload(package);
    }

    public void OnClickShare()
    {
        GameManager.ShareOther();
    }

    public void OnFreeGold()
    {
        GameManager.GetFreeCoins();
    }

    public void OnClickRank()
    {
        GameManager.ShowLeaderboardsRequested(DataManager.Instance.LastSelectScenePlayMaxLevel, 1);
    }
}
