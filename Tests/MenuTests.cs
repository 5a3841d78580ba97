/*
 * Checks the main menu as Scenes.Start loads it: the panel shown first, its keys, the main panel's
 * buttons, level-select paging and locks, the weapon panel on first entry, and the switch into
 * Level. Each test gets a fresh save folder and reset game statics from GameTest, so a new save's
 * defaults hold at the start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartsOnMainPanelAndAnswersItsKeys()
    {
        var menu = MenuPanelManager.Instance;
        Assert.True(menu.MainPanel.gameObject.activeSelf);
        Assert.False(menu.ScenePanel.gameObject.activeSelf);
        Assert.True(menu.MenuBG.isPlaying);
        Assert.Equal(GameStateRALMEVEL.MENU, GameR.gameState);

        // Escape opens SharePanel and Home returns to MainPanel; then C sets gold back to
        // DataManager.DefaultGold.
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(menu.SharePanel.gameObject.activeSelf);
        Host.Key(KeyCode.Home);
        Host.Frame();
        Assert.False(menu.SharePanel.gameObject.activeSelf);
        Assert.True(menu.MainPanel.gameObject.activeSelf);

        Data.Gold = 1;
        Host.Key(KeyCode.C);
        Host.Frame();
        Assert.Equal(DataManager.DefaultGold, Data.Gold);
    }

    [Fact]
    public void MainPanelPlaysSetsAndExitsThroughTheFullScreenAdToTheSharePanel()
    {
        var menu = MenuPanelManager.Instance;
        menu.MainPanel.OnSetClick();
        Assert.True(menu.SetPanel.gameObject.activeSelf);
        // MainPanel is switched back on before its exit button is pressed.
        menu.MainPanel.gameObject.SetActive(true);
        // Exit sets the EXIT state, shows the full-screen ad (logged as "Ad shown") and then opens
        // SharePanel.
        menu.MainPanel.OnExitClick();
        Assert.Equal(GameStateRALMEVEL.EXIT, GameR.gameState);
        Assert.True(Logged("Ad shown"));
        Assert.True(menu.SharePanel.gameObject.activeSelf);
        menu.MainPanel.OnPlayClick();
        Assert.True(menu.ScenePanel.gameObject.activeSelf);
        Assert.False(menu.MainPanel.gameObject.activeSelf);
    }

    [Fact]
    public void LevelSelectPagesShowsLocksAndSelects()
    {
        Find<MainPanel>().OnPlayClick();
        Find<ScenePanel>().OnSceneClick();
        var panel = MenuPanelManager.Instance.LevelPanel;
        // On a new save, only the first of these levels is unlocked.
        Assert.Equal(new[] { false, true, true }, panel.Items.Take(3).Select(i => i.Lock));
        Assert.False(panel.PrePage.activeSelf);

        // Page two starts at index 10, shown as "11", so Items[2] is index 12, the level unlocked
        // here.
        Data.SetLastSceneLevelLockState(12, false);
        panel.OnNextPageClick();
        Assert.Equal("11", panel.Items[0].txtLevel.text);
        Assert.True(panel.PrePage.activeSelf);
        panel.Items[2].OnClick();
        Assert.Equal(12, Data.LastSelectLevel);
        Assert.True(panel.Items[2].SelectObj.activeSelf);

        panel.OnPrePageClick();
        // Back on page one no item is marked, because the selected level 12 is on page two.
        Assert.True(panel.Items.All(i => !i.SelectObj.activeSelf));
    }

    [Fact]
    public void FirstMenuEntryUnlocksTheFreeWeaponAndEquipsOneOfEachType()
    {
        MenuPanelManager.Instance.MainPanel.OnPlayClick();
        Find<ScenePanel>().OnSceneClick();
        Find<LevelPanel>().OnWeaponsClick();
        // A frame runs so the weapon panel's first-entry setup has taken effect before the items
        // are read.
        Host.Frame();
        var items = All<WeaponItem>().ToDictionary(w => w.Name);
        Assert.False(items["M4"].Lock.gameObject.activeSelf);
        Assert.True(items["M4"].Equiped.gameObject.activeSelf);
        Assert.True(items["AK47"].Lock.gameObject.activeSelf);
        Assert.False(items["AK47"].Equiped.gameObject.activeSelf);
        // AWP, the only type-1 weapon, is equipped although it is not free.
        Assert.True(items["AWP"].Equiped.gameObject.activeSelf);
    }

    [Fact]
    public void PlayLoadsTheLevelSceneThroughGameplayState()
    {
        Find<MainPanel>().OnPlayClick();
        Find<ScenePanel>().OnSceneClick();
        Find<LevelPanel>().OnPlayClick();
        // Play shows the loading panel and sets GAMEPLAY at once; the switch to the Level scene
        // happens on the next frame.
        Assert.True(MenuPanelManager.Instance.LoadingPanel.gameObject.activeSelf);
        Assert.Equal(GameStateRALMEVEL.GAMEPLAY, GameR.gameState);
        Host.Frame();
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(LevelManager.Instance);
    }
}
