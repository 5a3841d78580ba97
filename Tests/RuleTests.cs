/*
 * Covers the game's limits: buying with too little gold, using items with none left, and selecting
 * or advancing to locked levels. Each check confirms that the failing call leaves gold, counts and
 * the loaded level as they were.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void BuyingWithTooLittleGoldChangesNothingAndExactGoldIsEnough()
    {
        var logic = GeneralLogic.Instance;
        // 149 gold is just short for each purchase here; 3 ZhaDan cost 150, as the exact buy below
        // shows.
        Data.Gold = 149;
        Assert.False(logic.BuyZhaDan(3));
        // 8 health kits at 20 each cost 160, and 5 DanJia at 30 each cost 150.
        Assert.False(logic.BuyHP(8));
        Assert.False(logic.BuyDanJia("M4", 5));
        Assert.Equal(149, Data.Gold);
        Assert.Equal(DataManager.DefaultZhaDanNum, Data.ZhaDanNum);
        Assert.Equal(DataManager.DefaultYiLiaoXiangNum, Data.YiLiaoXiangNum);
        Assert.Equal(DataManager.DefaultDanJiaNum, Data.GetDanJiaNum("M4"));
        Data.Gold = 150;
        Assert.True(logic.BuyZhaDan(3));
        Assert.Equal(0, Data.Gold);
    }

    [Fact]
    public void UsingWithNoneLeftFailsAndAHealthKitWithoutGoldSaysSo()
    {
        ToLevel();
        Data.ZhaDanNum = 0;
        Data.YiLiaoXiangNum = 0;
        Assert.False(GeneralLogic.Instance.UseZhaDan());
        Assert.False(GeneralLogic.Instance.UseHP());
        Assert.Equal(0, Data.ZhaDanNum);
        Data.Gold = 59;
        Panels.ControllerPanel.OnAddHPClick();
        // 59 gold is one short of the 60 the kits cost, so a tip says so and nothing changes.
        Assert.Equal("Gold Inadequate :60", Panels.TipPanel.TipInfoText.text);
        Assert.Equal(0, Data.YiLiaoXiangNum);
        Assert.Equal(59, Data.Gold);
    }

    [Fact]
    public void LockedLevelsCanNeitherBeSelectedNorReachedByTheNextLevelButton()
    {
        Find<MainPanel>().OnPlayClick();
        Find<ScenePanel>().OnSceneClick();
        var panel = MenuPanelManager.Instance.LevelPanel;
        // Items[1] is locked, so clicking it keeps level 0 selected.
        panel.Items[1].OnClick();
        Assert.Equal(0, Data.LastSelectLevel);
        Assert.True(panel.Items[0].SelectObj.activeSelf);
        Assert.False(panel.Items[1].SelectObj.activeSelf);

        panel.OnPlayClick();
        Host.Run(0.2f);
        var level = LevelManager.Instance;
        // Level 2 is still locked, so the next-level button only logs and the same LevelManager
        // stays.
        Panels.MissionWinPanel.OnNextLevelClick();
        Host.Run(0.2f);
        Assert.True(Logged("Fail Level Next!"));
        Assert.Same(level, LevelManager.Instance);
    }
}
