/*
 * Builds the game's two scenes in code and starts the game. Start sets the screen size, package
 * id, save folder and ads file, registers Menu and Level as scene builders with the host, loads
 * Menu and runs one frame. The builders create GameObjects and components, set the fields the
 * scripts expect, and then call Fill to give each remaining unset object field a child. The order
 * therefore matters: fields wired by hand before Fill keep their value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TacticalAI;
using UnityEngine;

/// <summary>
/// Builds the scenes "Menu" (build index 0) and "Level" (build index 1) in code, as their Unity scenes
/// would hold them, and starts the game the way the program does.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The same id goes to Application.identifier and to AdsStart.packageName. ServiceTests relies
    /// on this: changing only the identifier makes the package check quit.
    /// </summary>
    public const string PackageName = "com.example.shooter";

    public static void Start(string saveFolder)
    {
        // A 1280x768 screen puts its centre at (640, 384), where the health-bar test expects the
        // bar. It also centres a 400x300 full-screen ad at (440, 234).
        Screen.width = 1280;
        Screen.height = 768;
        Application.identifier = PackageName;
        // The save folder is made absolute against the current directory and created up front, so
        // the default "save" lands in the working directory.
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        // The ads list file is addressed as a file URI built from the program's base directory.
        AdsWL.url = new Uri(Path.Combine(AppContext.BaseDirectory, "ads", "WL.wat")).AbsoluteUri;
        Host.AddScene("Menu", Menu);
        Host.AddScene("Level", Level);
        Host.Load("Menu");
        // One frame runs after loading, so the menu has had its first update before any command is
        // read.
        Host.Frame();
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false for worldPositionStays keeps the new object's zero local position under
        // its parent.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    // Gives every public object field still unset a child of its own, as the scene's designer would:
    // texts, images and panels active, plain GameObjects (marks, effects) inactive until a script shows them.
    static T Fill<T>(T c) where T : Component
    {
        // Fields that are already set, static fields and FPSPlayer fields are left alone. Wiring
        // done before Fill survives, and no player component is ever added to a panel.
        foreach (var f in c.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(c) == null && f.FieldType != typeof(FPSPlayer)))
        {
            // A GameObject field gets an inactive child and a Transform field an active child's
            // transform. A component field gets a new active child holding that component, which
            // is then filled recursively. Array and list fields match none of these and stay
            // unset.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name, c.transform, false));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Make(f.Name, c.transform).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(c, Fill((Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(Make(f.Name, c.transform), null)));
        }
        return c;
    }

    /// <summary>
    /// xz holds x,z pairs. Points("PlayerPoint", t, 0, 0, 10, 0) makes PlayerPoint0 at (0, 0, 0)
    /// and PlayerPoint1 at (10, 0, 0) under a new PlayerPoint object.
    /// </summary>
    static Transform Points(string name, Transform parent, params float[] xz)
    {
        var t = Make(name, parent).transform;
        for (var i = 0; i < xz.Length; i += 2) Make(name + i / 2, t).transform.localPosition = new Vector3(xz[i], 0, xz[i + 1]);
        return t;
    }

    static void Menu()
    {
        // The SDK object is built only in Menu. ServiceTests shows it kept across the load of
        // Level and replaced on the return to Menu.
        var sdk = Make("SDK", null);
        sdk.AddComponent<LoadLevelUnDestroyRALMEVEL>();
        sdk.AddComponent<AdsStart>().packageName = PackageName;
        var ads = sdk.AddComponent<RALMEVELAds>();
        ads.gameImg = new Texture2D(60, 60) { name = "gameImg" };
        ads.gameClose = new Texture2D(45, 46) { name = "gameClose" };
        sdk.AddComponent<RALMEVELCheck>();
        sdk.AddComponent<SocialAndroid>();

        // The LevelItem template sits under an inactive Prefabs root, so it is not an active item
        // itself. LevelPanel gets it as LevelItemPrefab.
        var item = Fill(Add<LevelItem>("LevelItem", Make("Prefabs", null, false).transform));
        var canvas = Make("Canvas", null);
        var menu = canvas.AddComponent<MenuPanelManager>();
        menu.LevelPanel = Add<LevelPanel>("LevelPanel", canvas.transform);
        menu.LevelPanel.LevelItemPrefab = item.gameObject;
        menu.LevelPanel.NextPage = Make("NextPage", menu.LevelPanel.transform);
        menu.WeaponPanel = Add<WeaponPanel>("WeaponPanel", canvas.transform);
        // M4 and AK47 share weapon type 0 and AWP has type 1. Only M4 is free.
        Weapon(menu.WeaponPanel, "M4", 0, true, 0);
        Weapon(menu.WeaponPanel, "AK47", 0, false, 800);
        Weapon(menu.WeaponPanel, "AWP", 1, false, 1500);
        // Sub-panels are filled before the manager, so the fields set on them above count as set.
        // Filling menu last also covers panels not wired by hand, such as MainPanel.
        Fill(menu.LevelPanel);
        Fill(menu.WeaponPanel);
        Fill(menu);
        // Every menu panel starts hidden; MenuTests finds MainPanel active once the menu has run.
        new Component[] { menu.MainPanel, menu.LevelPanel, menu.WeaponPanel, menu.LoadingPanel, menu.ScenePanel, menu.SetPanel, menu.SharePanel, menu.ShopPanel }
            .ToList().ForEach(p => p.gameObject.SetActive(false));
    }

    static void Weapon(WeaponPanel panel, string name, int type, bool free, int price)
    {
        var w = Add<WeaponItem>(name, panel.transform);
        w.Name = name;
        w.WeaponType = type;
        w.Free = free;
        w.Price = price;
        Fill(w);
    }

    static void Level()
    {
        // The pickup template lives under its own inactive Prefabs root. The drop test finds the
        // clones that enemies drop by the name HPPickup(Clone).
        var hp = Make("HPPickup", Make("Prefabs", null, false).transform);
        var player = Make("FPS Main", null);
        player.AddComponent<FPSPlayer>();
        player.AddComponent<InputControl>();
        var eye = Make("Main Camera", player.transform);
        // The tag lets Camera.main find this camera, which sits 1.6 units above the player's
        // origin.
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        eye.transform.localPosition = new Vector3(0, 1.6f, 0);

        var enemies = new List<GameObject>();
        // Two inactive enemy templates, at (0, 0, 20) and (5, 0, 20), go to LevelManager.
        // LevelTests counts three active enemies in the first level.
        for (var i = 0; i < 2; i++)
        {
            var enemy = Make("Enemy" + i, null, false);
            enemy.AddComponent<BaseScript>();
            enemy.AddComponent<HealthScript>();
            enemy.AddComponent<DieDropObjects>().HPPrefabs = hp;
            enemy.transform.position = new Vector3(5 * i, 0, 20);
            enemies.Add(enemy);
        }

        var level = Add<LevelManager>("LevelManager", null);
        level.EnemyList = enemies;
        // The player must end up at one of these two points, as LevelTests checks against
        // PlayerPointList.
        level.PlayerPointParent = Points("PlayerPoint", level.transform, 0, 0, 10, 0);
        level.PatrolNodeParent = Make("PatrolNodes", level.transform).transform;
        // The two patrol routes have three and two nodes, so each patrolling enemy can get more
        // than one node.
        Points("Patrol", level.PatrolNodeParent, 20, 20, 30, 20, 30, 30);
        Points("Patrol", level.PatrolNodeParent, -20, 20, -30, 30);
        level.StandNodeParent = Points("Stand", level.transform, 0, 40, 15, 35, -15, 35);

        var canvas = Make("Canvas", null);
        var panels = canvas.AddComponent<GamePanelManager>();
        panels.MiniMapPanel = Add<MiniMapPanel>("MiniMapPanel", canvas.transform);
        var frame = Make("MiniMapFrame", panels.MiniMapPanel.transform);
        // The frame's 200-wide rect sets the minimap rim: dots stop at 80% of its half width, 80
        // units from the centre.
        frame.AddComponent<RectTransform>().rect = new Rect(0, 0, 200, 200);
        panels.MiniMapPanel.MiniMapFrame = frame.transform;
        panels.MiniMapPanel.PrefabPoint = Make("Dot", frame.transform, false).transform;
        panels.ControllerPanel = Add<ControllerPanel>("ControllerPanel", canvas.transform);
        // OperaTip and ZoomObjs are array and list fields, which Fill skips, so they are set here
        // by hand, all inactive.
        panels.ControllerPanel.OperaTip = new[] { Make("MoveTip", panels.ControllerPanel.transform, false), Make("FireTip", panels.ControllerPanel.transform, false) };
        panels.ControllerPanel.ZoomObjs = new List<GameObject> { Make("Scope", panels.ControllerPanel.transform, false) };
        panels.TipPanel = Add<TipPanel>("TipPanel", canvas.transform);
        panels.TipPanel.HitAnim = new[] { Make("HitAnim", panels.TipPanel.transform, false) };
        Fill(panels.MiniMapPanel);
        Fill(panels.ControllerPanel);
        Fill(panels.TipPanel);
        Fill(panels);
        // HpFollow starts out pointed at the first enemy template.
        panels.TipPanel.HpFollow.FollowTarget(enemies[0].transform);

        // The lose panel holds both lose views; they show the same texts.
        var lose = panels.MissionLosePanel.gameObject.AddComponent<ChallengeLosePanel>();
        lose.txtGetCoin = panels.MissionLosePanel.txtGetCoin;
        lose.txtHeadShots = panels.MissionLosePanel.txtHeadShots;
        lose.txtKilled = panels.MissionLosePanel.txtKilled;
        // The lose, win and pause panels start hidden until a run's outcome or a pause shows them.
        new Component[] { panels.MissionLosePanel, panels.MissionWinPanel, panels.PausePanel }.ToList().ForEach(p => p.gameObject.SetActive(false));

        // The propeller is a root object of the level; LevelTests checks its turning speed.
        Add<Propeller>("Propeller", null);
    }
}
