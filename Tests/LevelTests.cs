/*
 * Plays the first level. Each test starts from a fresh run, goes through the menu into Level past
 * the briefing delay, then calls scripts directly or advances the host clock. It checks texts,
 * panel visibility, saved data and game state. Costs and rewards are compared against
 * DataManager's defaults, so the asserts hold whatever those defaults are.
 */
using System.Linq;
using TacticalAI;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// ToLevel runs 2.5 s, so each test begins with the level loaded and its briefing up.
    /// </summary>
    public LevelTests() { ToLevel(); }

    [Fact]
    public void LevelPlacesThePlayerAndSpawnsTheSelectedLevelsEnemies()
    {
        var level = LevelManager.Instance;
        var player = GameObject.Find("FPS Main").transform.position;
        // Only x and z are compared, so the player's height may differ from the spawn point's.
        Assert.Contains(level.PlayerPointList, p => p.position.x == player.x && p.position.z == player.z);
        Assert.Equal(3, level.TotalEnemyNum);
        var enemies = All<BaseScript>();
        // Three active enemies, though Scenes built two templates, and each is placed under the
        // LevelManager.
        Assert.Equal(3, enemies.Count);
        Assert.All(enemies, e => Assert.Same(level.transform, e.transform.parent));
        // Each patrolling enemy got more than one node, and each other enemy got a key transform.
        Assert.All(enemies, e => Assert.True(e.myIdleBehaviour == BaseScript.IdleBehaviour.Patrol ? e.patrolNodes.Length > 1 : e.keyTransform != null));
        Assert.Equal("0 / 3", Panels.MissionStatePanel.KillText.text);
    }

    [Fact]
    public void BriefingShowsTheLevelAndHoldsInputUntilStarted()
    {
        var info = Panels.LevelInfoPanel;
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal("Level 1", info.txtLevel.text);
        Assert.Equal("3", info.txtTarget.text);
        Assert.Equal("60 SECOND", info.txtTime.text);
        // pausePress stays set while the briefing is up, and OnStart clears it.
        Assert.True(Find<InputControl>().pausePress);
        info.OnStart();
        Assert.False(info.gameObject.activeSelf);
        Assert.False(Find<InputControl>().pausePress);
    }

    [Fact]
    public void KillingEveryEnemyPaysCoinsAndWinsTheLevel()
    {
        var enemies = All<HealthScript>();
        // 60 damage does not kill, so the count stays at 0. The next 60 with a head shot kills and
        // counts one head shot.
        enemies[0].Damage(60, false);
        Assert.Equal("0 / 3", Panels.MissionStatePanel.KillText.text);
        enemies[0].Damage(60, true);
        Assert.Equal("1", Panels.MissionStatePanel.HeadShotsText.text);
        Assert.True(Panels.TipPanel.HeadKillAnim.activeSelf);
        // After all three die, 350 coins have been added in total, level index 1 is unlocked and
        // the state is GAMEOVER.
        KillAll();
        Assert.Equal("3 / 3", Panels.MissionStatePanel.KillText.text);
        Assert.Equal(DataManager.DefaultGold + 350, Data.Gold);
        Assert.Equal((DataManager.DefaultGold + 350).ToString(), Panels.MissionStatePanel.CoinsText.text);
        Assert.True(Panels.MissionWinPanel.gameObject.activeSelf);
        Assert.False(Data.GetLastSceneLevelLockState(1));
        Assert.Equal(1, Data.LastSelectScenePlayMaxLevel);
        Assert.Equal(GameStateRALMEVEL.GAMEOVER, GameR.gameState);
    }

    [Fact]
    public void CountdownRunsOutIntoTheLosePanelAndAWinStopsIt()
    {
        // ToLevel already ran 2.5 s, so 56 more makes 58.5 s and 2 more makes 60.5 s. These fall
        // on either side of the 60-second limit the briefing shows.
        Host.Run(56);
        Assert.False(Panels.MissionLosePanel.gameObject.activeSelf);
        Host.Run(2);
        Assert.Equal("00:00", Panels.MissionStatePanel.TimeText.text);
        Assert.True(Panels.MissionLosePanel.gameObject.activeSelf);
        Assert.Equal(GameStateRALMEVEL.GAMEOVER, GameR.gameState);

        // Restart reloads the level, and every enemy is killed after the briefing delay. 61 s
        // later the win panel is still up and the lose panel is not, so the countdown no longer
        // ends the run.
        Panels.MissionLosePanel.OnRestartClick();
        Host.Run(2.5f);
        KillAll();
        Host.Run(61);
        Assert.True(Panels.MissionWinPanel.gameObject.activeSelf);
        Assert.False(Panels.MissionLosePanel.gameObject.activeSelf);
    }

    [Fact]
    public void WinPanelCountsTheLevelAndGoesOnToTheNextOne()
    {
        // After one head-shot kill and the rest, the win panel reports 350 coins, 1 head shot and
        // 3 kills once a frame has run.
        All<HealthScript>()[0].Damage(100, true);
        KillAll();
        Host.Frame();
        var win = Panels.MissionWinPanel;
        Assert.Equal("350", win.txtGetCoin.text);
        Assert.Equal("1", win.txtHeadShots.text);
        Assert.Equal("3", win.txtKilled.text);

        // Level indices are zero-based: the next level sets LastSelectLevel to 1, shown as "Level
        // 2", and that level has four enemies.
        win.OnNextLevelClick();
        Host.Run(2.5f);
        Assert.Equal(1, Data.LastSelectLevel);
        Assert.Equal(4, LevelManager.Instance.TotalEnemyNum);
        Assert.Equal("Level 2", Panels.LevelInfoPanel.txtLevel.text);

        KillAll();
        Host.Frame();
        // The win panel's menu button brings back the menu on its ScenePanel within 0.2 s.
        Panels.MissionWinPanel.OnMenuClick();
        Host.Run(0.2f);
        Assert.True(MenuPanelManager.Instance.ScenePanel.gameObject.activeSelf);
    }

    [Fact]
    public void LosePanelsShowTheRunAndLeadToARestartOrTheMenu()
    {
        // After one plain kill and a timeout, the lose panel shows level 1, one kill and 100
        // coins.
        All<HealthScript>()[0].Damage(100, false);
        Host.Run(61);
        var lose = Panels.MissionLosePanel;
        Assert.Equal("1", lose.txtLevel.text);
        Assert.Equal("1", lose.txtKilled.text);
        Assert.Equal("100", lose.txtGetCoin.text);

        // ChallengeLosePanel sits on MissionLosePanel's object, so its buttons act on the same
        // run. After one frame, a restart has reset the dead count.
        Find<ChallengeLosePanel>().OnRestartClick();
        Host.Frame();
        Assert.Equal(0, LevelManager.Instance.DeadEnemyNum);
        Host.Run(61);
        Find<ChallengeLosePanel>().OnMenuClick();
        Host.Run(0.2f);
        Assert.True(MenuPanelManager.Instance.ScenePanel.gameObject.activeSelf);
    }

    [Fact]
    public void HealthKitHealsOrIsBoughtWhenNoneIsLeft()
    {
        var player = Find<FPSPlayer>();
        // From 20 hit points one kit gives 70, so it heals 50, and the kit count shown drops to 2.
        player.hitPoints = 20;
        Panels.ControllerPanel.OnAddHPClick();
        Assert.Equal(70, player.hitPoints);
        Assert.Equal("70 / 100", Panels.MissionStatePanel.HpText.text);
        Assert.Equal("2", Panels.ControllerPanel.HpNumText.text);
        Assert.False(Panels.ControllerPanel.HPAnim.activeSelf);

        // With no kits left, the click buys 3 for 60 gold instead of healing, so health stays at
        // 70.
        Data.YiLiaoXiangNum = 0;
        Panels.ControllerPanel.OnAddHPClick();
        Assert.Equal(3, Data.YiLiaoXiangNum);
        Assert.Equal(DataManager.DefaultGold - 60, Data.Gold);
        Assert.Equal("Get : 3  UseGold :60", Panels.TipPanel.TipInfoText.text);
        Assert.Equal(70, player.hitPoints);
    }

    [Fact]
    public void BombsAndClipsAreBoughtUsedAndShown()
    {
        var logic = GeneralLogic.Instance;
        // Buying 2 and using 1 leaves 4 shown, so the count began at 3. By the gold assert, the 2
        // ZhaDan cost 100 and the 2 M4 DanJia cost 60.
        Assert.True(logic.BuyZhaDan(2));
        Assert.True(logic.UseZhaDan());
        logic.UpdateZhaDanUINum();
        Assert.Equal("4", Panels.ControllerPanel.ZhaDanNumText.text);
        Assert.True(logic.BuyDanJia("M4", 2));
        Assert.Equal(DataManager.DefaultDanJiaNum + 2, Data.GetDanJiaNum("M4"));
        Assert.Equal(DataManager.DefaultGold - 100 - 60, Data.Gold);

        // With 0 clips objBullNum is shown; with 2 it is hidden again.
        logic.UpdateBullAndClip(12, 0);
        Assert.Equal("12 / 0", Panels.MissionStatePanel.txtBullNum.text);
        Assert.True(Panels.MissionStatePanel.objBullNum.activeSelf);
        logic.UpdateBullAndClip(30, 2);
        Assert.False(Panels.MissionStatePanel.objBullNum.activeSelf);
    }

    [Fact]
    public void ControlsFollowTheSettingsAndShowTipsOnTheFirstPlayOnly()
    {
        var controls = Panels.ControllerPanel;
        // With default settings the joystick is Static and the operation tips show, this being the
        // first play.
        Assert.Equal(ETCJoystick.JoystickType.Static, controls.Joystick.joystickType);
        Assert.True(controls.OperaTip.All(t => t.activeSelf));
        controls.SetUIZoomState(true);
        Assert.True(controls.ZoomObjs[0].activeSelf);

        // With FollowControl on, the restart reloads the level, so the panel is looked up again.
        // Its joystick is Dynamic and hidden, and the tips stay off on this second play.
        Data.FollowControl = true;
        Panels.MissionWinPanel.OnRestartClick();
        Host.Run(0.2f);
        controls = Panels.ControllerPanel;
        Assert.Equal(ETCJoystick.JoystickType.Dynamic, controls.Joystick.joystickType);
        Assert.False(controls.Joystick.visible);
        Assert.True(controls.OperaTip.All(t => !t.activeSelf));
    }

    [Fact]
    public void StatusBarShowsHealthClampedToItsRange()
    {
        var state = Panels.MissionStatePanel;
        // 25 of 100 gives the text "25 / 100" and a fill of 0.25. -5 is clamped up to 0, and 150
        // down to a full bar of 1.
        state.UpdateHP(25, 100);
        Assert.Equal("25 / 100", state.HpText.text);
        Assert.Equal(0.25f, state.HpImage.fillAmount);
        state.UpdateHP(-5, 100);
        Assert.Equal("0 / 100", state.HpText.text);
        state.UpdateHP(150, 100);
        Assert.Equal(1f, state.HpImage.fillAmount);
    }

    [Fact]
    public void MiniMapPlacesADotPerLivingEnemyAroundThePlayer()
    {
        var map = Panels.MiniMapPanel;
        Assert.Equal(3, map.EnemyMiniList.Count);
        var player = GameObject.Find("FPS Main").transform;
        // The player turns 90 degrees, and the frame follows with a z rotation of 90. The dots
        // keep the world x,z direction of each offset.
        player.eulerAngles = new Vector3(0, 90, 0);
        var enemy = map.EnemyList[0];
        enemy.position = player.position + new Vector3(300, 0, 400);
        Host.Frame();
        // 500 units away, scaled by 0.1, is 50 from centre.
        Assert.Equal(30f, map.EnemyMiniList[0].localPosition.x, 3);
        Assert.Equal(40f, map.EnemyMiniList[0].localPosition.y, 3);
        // 5000 units away is past the rim, 80% of half the 200-wide frame.
        enemy.position = player.position + new Vector3(3000, 0, 4000);
        Host.Frame();
        // 80 units along the 3-4-5 direction of the offset gives (48, 64).
        Assert.Equal(48f, map.EnemyMiniList[0].localPosition.x, 3);
        Assert.Equal(64f, map.EnemyMiniList[0].localPosition.y, 3);
        Assert.Equal(90, map.MiniMapFrame.localEulerAngles.z);

        // Within one frame the dead enemy's dot is removed, leaving two, and the enemy leaves
        // EnemyList.
        enemy.GetComponent<HealthScript>().Damage(100, false);
        Host.Frame();
        Assert.Equal(2, map.EnemyMiniList.Count);
        Assert.DoesNotContain(enemy, map.EnemyList);
    }

    [Fact]
    public void TipPanelShowsHitsHealthAndRewards()
    {
        var tip = Panels.TipPanel;
        // A hit from 90 degrees turns the HitPoint marker to z 90 and shows the hit animation.
        tip.DamageHand(90);
        Assert.Equal(90, tip.HitPoint.transform.localEulerAngles.z);
        Assert.True(tip.HitAnim[0].activeSelf);
        tip.ShowHpTip(0.4f);
        Assert.Equal(0.4f, tip.HpTip.value);
        All<HealthScript>()[0].Damage(100, false);
        // A plain kill shows "+ 100" and starts the coin animation.
        Assert.Equal("+ 100", tip.GetCoinText.text);
        Assert.True(tip.GetCoinAnim.activeSelf);
    }

    [Fact]
    public void DeadEnemyDropsAHealthKitNearbyAsItsChanceSays()
    {
        var enemies = All<DieDropObjects>();
        // With RandomDrop 0 the first kill drops nothing; with 1 the second kill leaves a clone.
        enemies[0].RandomDrop = 0;
        enemies[1].RandomDrop = 1;
        enemies[0].GetComponent<HealthScript>().Damage(100, false);
        Assert.Null(GameObject.Find("HPPickup(Clone)"));
        enemies[1].GetComponent<HealthScript>().Damage(100, false);
        var drop = GameObject.Find("HPPickup(Clone)").transform.position;
        var at = enemies[1].transform.position;
        // The drop lands within 5 units of the enemy in both x and z.
        Assert.InRange(drop.x - at.x, -5, 5);
        Assert.InRange(drop.z - at.z, -5, 5);
    }

    [Fact]
    public void HealthBarFollowsItsTargetOnScreen()
    {
        var bar = Panels.TipPanel.HpFollow;
        var target = new GameObject("Target").transform;
        bar.FollowTarget(target);
        // A point 10 units straight ahead of the camera projects to the screen centre, (640, 384)
        // on the 1280x768 screen.
        target.position = Camera.main.transform.position + new Vector3(0, 0, 10);
        Host.Frame();
        Assert.Equal(640, bar.transform.position.x, 3);
        Assert.Equal(384, bar.transform.position.y, 3);
        // Once the target is destroyed, moving it no longer moves the bar, which keeps its last x.
        UnityEngine.Object.Destroy(target.gameObject);
        target.position = new Vector3(0, 0, 0);
        Host.Frame();
        Assert.Equal(640, bar.transform.position.x, 3);
    }

    [Fact]
    public void PropellerTurnsAtItsBoostedSpeed()
    {
        var propeller = Find<Propeller>();
        // RotationSpeed lies between 101 and 109 inclusive. One second of turning adds that many
        // degrees, wrapped at 360.
        Assert.InRange(propeller.RotationSpeed, 101, 109);
        var before = propeller.transform.localEulerAngles.z;
        Host.Run(1);
        Assert.Equal((before + propeller.RotationSpeed) % 360, propeller.transform.localEulerAngles.z, 2);
    }
}
