/*
 * Exercises the outside services the game reaches through the host: store, share and mail links
 * logged as opened URLs, and the free-gold reward. It also covers leaderboard and achievement
 * posts recorded in Social, in-house ads drawn from the file set up in Scenes.Start, the
 * full-screen ad's timing, the package check and the SDK object kept across scenes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void InGameButtonsReachTheStoreShareRewardAndLeaderboard()
    {
        ToLevel();
        Panels.OnClickRate();
        // The store link is built from Application.identifier, the package name set in
        // Scenes.Start.
        Assert.True(Logged("OpenURL: market://details?id=" + Scenes.PackageName));
        Panels.OnGameClick("com.example.other");
        Assert.True(Logged("OpenURL: market://details?id=com.example.other"));
        Panels.OnClickShare();
        // Share opens a mail link whose body is the percent-encoded store page address for the
        // package.
        Assert.True(Logged("OpenURL: mailto:?body=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3D" + Scenes.PackageName));
        Panels.OnClickFreeGold();
        Assert.Equal(DataManager.DefaultGold + AdsManager.FreeCoins, Data.Gold);
        Data.LastSelectScenePlayMaxLevel = 7;
        // The rank button posts LastSelectScenePlayMaxLevel, here 7, to the first leaderboard and
        // then opens its UI.
        Panels.OnClickRank();
        Assert.Equal(7, Social.scores["LEADERBOARD_ID_1"]);
        Assert.True(Logged("Social.ShowLeaderboardUI"));
    }

    [Fact]
    public void InHouseAdsDrawAtTheirPlacesAndOpenWhatTheyAdvertise()
    {
        Host.Run(0.2f);
        // The full-screen ad is centred: (1280 - 400) / 2 = 440 and (768 - 300) / 2 = 234. The
        // button ad sits at (32, 16).
        Assert.Contains("draw btn.png 96x96 at (32, 16, 96, 96)", Host.Show());
        Assert.Contains("draw full.png 400x300 at (440, 234, 400, 300)", Host.Show());
        // (50, 50) falls inside the button ad's 32..128 by 16..112 rect, and (500, 300) inside the
        // full-screen one.
        Host.Tap(50, 50);
        Host.Frame();
        Assert.True(Logged("OpenURL: market://details?id=com.example.othergame"));
        Host.Tap(500, 300);
        Host.Frame();
        Assert.True(Logged("OpenURL: https://example.com/othergame"));
        // Only the ad that was opened draws, not another full-screen one whose count is spent.
        AdsWL.gameWLManager.gameWLS.Add(new GameWL { adtype = 1, filename = "spent.png", texture = new Texture2D(2, 2) { name = "spent.png" } });
        Host.Frame();
        Assert.False(Drawn("spent.png"));
        // This tap closes the full-screen ad, after which only the button ad draws.
        Host.Tap(770, 240);
        Host.Run(0.2f);
        Assert.False(Drawn("full.png"));
        Assert.True(Drawn("btn.png"));
    }

    [Fact]
    public void FullScreenAdKeepsItsIntervalAndCountAndSkipsGameplay()
    {
        Host.Run(0.2f);
        // The full-screen ad is held back in GAMEPLAY and appears once the state is PAUSE.
        GameManager.SetGameState(GameStateRALMEVEL.GAMEPLAY);
        Host.Frame();
        Assert.False(Drawn("full.png"));
        GameManager.SetGameState(GameStateRALMEVEL.PAUSE);
        Host.Frame();
        Assert.True(Drawn("full.png"));
        Host.Tap(770, 240);
        // After closing, none shows for 29 s, but one is back by 31 s. After the second closing,
        // 40 s pass with none, its count being spent.
        Host.Run(29);
        Assert.False(Drawn("full.png"));
        Host.Run(2);
        Assert.True(Drawn("full.png"));
        Host.Tap(770, 240);
        Host.Run(40);
        Assert.False(Drawn("full.png"));
    }

    [Fact]
    public void GameManagerSetsTheStateAndRunsTheActionAfterTheAd()
    {
        var ran = 0;
        // Each action has run once by the time its call returns.
        GameManager.GamePause(() => ran++);
        Assert.Equal(GameStateRALMEVEL.PAUSE, GameR.gameState);
        GameManager.GameOver(() => ran++);
        Assert.Equal(GameStateRALMEVEL.GAMEOVER, GameR.gameState);
        Assert.Equal(2, ran);
        GameManager.ExitMenu(() => ran++);
        Assert.Equal(GameStateRALMEVEL.MENU, GameR.gameState);
        Assert.Equal(3, ran);
        // Free coins add AdsManager.FreeCoins and refresh the menu's gold text.
        GameManager.GetFreeCoins();
        Assert.Equal((DataManager.DefaultGold + AdsManager.FreeCoins).ToString(), MenuPanelManager.Instance.ScenePanel.txtGold.text);
    }

    [Fact]
    public void PackageCheckQuitsAGameWhosePackageDoesNotMatch()
    {
        Host.Frame();
        Assert.False(Host.QuitRequested);
        Assert.False(Logged("Package Name Not Set") || Logged("GameInterface Not Set"));
        // Once the identifier no longer matches AdsStart's package name, reloading Menu makes the
        // check ask the host to quit within 0.2 s.
        Application.identifier = "com.example.copy";
        SceneManager.LoadScene("Menu");
        Host.Run(0.2f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PlayGamesPostsTheLeaderboardOfItsTypeAndTheAchievementsPassed()
    {
        Host.Frame();
        // Type 3 posts to LEADERBOARD_ID_3, while type 5 posts nothing, leaving a single score.
        GameManager.ShowLeaderboardsRequested(12, 3);
        Assert.Equal(12, Social.scores["LEADERBOARD_ID_3"]);
        GameManager.ShowLeaderboardsRequested(13, 5);
        Assert.Single(Social.scores);
        // With 21, three achievements get progress, and the third records 21.
        GameManager.ShowAchievementsRequested(21);
        Assert.Equal(new[] { "ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3" }, Social.progress.Keys.OrderBy(k => k));
        Assert.Equal(21, Social.progress["ACHIEVEMENT_ID_3"]);
        Assert.True(Logged("Social.ShowAchievementsUI"));
    }

    [Fact]
    public void TheNewestKeptSdkObjectOutlivesScenesAndReplacesTheOlder()
    {
        var sdk = LoadLevelUnDestroyRALMEVEL.Instance;
        // The SDK object survives the load of Level unchanged.
        ToLevel();
        Assert.Same(sdk, LoadLevelUnDestroyRALMEVEL.Instance);
        Assert.NotNull(AdsStart.Instance);
        Panels.MissionWinPanel.OnMenuClick();
        Host.Run(0.2f);
        // Back in Menu, the old object is destroyed (Unity's == null) and the new scene's SDK
        // object is the one kept, with a single AdsStart.
        Assert.True(sdk == null);
        Assert.Single(All<AdsStart>());
        Assert.Same(LoadLevelUnDestroyRALMEVEL.Instance, All<AdsStart>()[0].gameObject);
    }
}
