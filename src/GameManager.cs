/*
 * Static entry points the game calls at screen changes and for platform features. Platform
 * requests go straight to U3dCall. Each screen change first writes the new state to
 * GameR.gameState and logs it, then usually asks AdsManager for a full-screen ad, passing the
 * caller's action along. Setting the state before the ad call means the ad layer already sees the
 * new screen.
 */
using UnityEngine;
using System;

public class GameManager
{
    public GameManager()
    {
    }


    /// <summary>
    /// GameR.gameState drives where RALMEVELAds places its ads and whether full-screen ads may
    /// show.
    /// </summary>
    public static void SetGameState(GameStateRALMEVEL gs)
    {
        GameR.gameState = gs;
    }

    /// <summary>
    /// Replaces the placeholder package name that RALMEVELCheck looks for at start.
    /// </summary>
    public static void SetPackage(string pn)
    {
        GameR.packageName = pn;
    }

    public static bool CheckPackage()
    {
        return U3dCall.CheckPackage();
    }

    public static void RateGame()
    {
        U3dCall.RateGame();
    }

    public static void ShareOther()
    {
        U3dCall.ShareOther();
    }

    public static void  OpenDownload(string pName)
    {
        U3dCall.OpenDownload(pName);
    }

    public static void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        U3dCall.ShowLeaderboardsRequested(maxlevel, type);
    }

    public static void ShowAchievementsRequested(int maxlevel)
    {
        U3dCall.ShowAchievementsRequested(maxlevel);
    }

    // 游戏初始化
    public static void GameStart()
    {
        SetGameState(GameStateRALMEVEL.MENU);
        Debug.Log("RALMEVEL++GameStart");
    }

    // 加载游戏，游戏界面
    public static void LoadGame(Action action)
    {
        SetGameState(GameStateRALMEVEL.GAMEPLAY);
        Debug.Log("RALMEVEL++LoadGame");

		// The callback goes to AdsManager, so the caller's next step runs through the ad layer
		// rather than here.
		AdsManager.ShowFullAds (action);

        AdsManager.HideBanner();

    }

    // 游戏暂停
    public static void GamePause(Action action)
    {
        // PAUSE still allows in-house full-screen ads in RALMEVELAds; only GAMEPLAY suppresses
        // them.
        SetGameState(GameStateRALMEVEL.PAUSE);
        Debug.Log("RALMEVEL++GamePause");

        AdsManager.ShowFullAds (action);

    }

    // 游戏结束
    public static void GameOver(Action action)
    {
        SetGameState(GameStateRALMEVEL.GAMEOVER);
        Debug.Log("RALMEVEL++GameOver");

        AdsManager.ShowFullAds (action);
       
    }

    // 游戏菜单界面
    public static void ExitMenu(Action action)
    {
        SetGameState(GameStateRALMEVEL.MENU);
        Debug.Log("RALMEVEL++ExitMenu");
        // Returning to the menu shows no full-screen ad; the action runs at once, and a null
        // action is allowed.
        if (action != null) action();
    }

    // 退出游戏
    public static void ExitGame(Action action)
    {
        SetGameState(GameStateRALMEVEL.EXIT);
        Debug.Log("RALMEVEL++ExitGame");

        // As with the other transitions, the state is set to EXIT first, so exit-screen ad
        // positions and flags apply.
        AdsManager.ShowFullAds (action);
    }

    // 免费金币
    public static void GetFreeCoins()
    {
        Debug.Log("RALMEVEL++GetFreeCoint");

        AdsManager.GetFreeCoins ();

    }
    
    public static void GamePrivacy()
    {
        Debug.Log("RALMEVEL++GetFreeCoint");
        Application.OpenURL("https://privacy.example/policy");

    }

}
