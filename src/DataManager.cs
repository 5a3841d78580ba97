/*
 * Keeps game progress, items and settings in PlayerPrefs behind one lazily created instance. Every
 * getter reads and every setter writes its key directly, with no copy held in memory. Booleans are
 * stored as 1 or 0, and any nonzero value reads back as true. Per-weapon and per-level values each
 * get their own key, made by appending the weapon name or level number to a fixed prefix. Prices
 * are constants and are never saved.
 */
using UnityEngine;

// Saved game data; every value is read from and written to PlayerPrefs on each access.
public class DataManager
{
    public const int DefaultGold = 500;
    public const int DefaultZhaDanNum = 3;
    public const int DefaultYiLiaoXiangNum = 3;
    public const int DefaultDanJiaNum = 3;

    private static DataManager instance;

    private DataManager() { }

    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }
    }

    private static int Get(string key, int def) { return PlayerPrefs.GetInt(key, def); }
    private static void Set(string key, int v) { PlayerPrefs.SetInt(key, v); }
    private static bool GetB(string key, bool def) { return Get(key, def ? 1 : 0) != 0; }
    private static void SetB(string key, bool v) { Set(key, v ? 1 : 0); }

    public int Gold { get { return Get("Gold", DefaultGold); } set { Set("Gold", value); } }
    public int ZhaDanPrice { get { return 50; } }
    public int ZhaDanNum { get { return Get("ZhaDanNum", DefaultZhaDanNum); } set { Set("ZhaDanNum", value); } }
    public int YiLiaoXiangPrice { get { return 20; } }
    public int YiLiaoXiangNum { get { return Get("YiLiaoXiangNum", DefaultYiLiaoXiangNum); } set { Set("YiLiaoXiangNum", value); } }
    public int DanJiaPrice { get { return 30; } }
    /// <summary>
    /// Each weapon keeps its own count under "DanJiaNum" plus its name, and reads as 3 until first
    /// set.
    /// </summary>
    public int GetDanJiaNum(string weapon) { return Get("DanJiaNum" + weapon, DefaultDanJiaNum); }
    public void SetDanJiaNum(string weapon, int n) { Set("DanJiaNum" + weapon, n); }

    // Levels are zero-based; each stays locked (true) until unlocked.
    public int LastSelectLevel { get { return Get("LastSelectLevel", 0); } set { Set("LastSelectLevel", value); } }
    public int LastSelectScenePlayMaxLevel { get { return Get("LastSelectScenePlayMaxLevel", 0); } set { Set("LastSelectScenePlayMaxLevel", value); } }
    /// <summary>
    /// Level 4 uses the key "LastSceneLevelLockState4"; a level that was never set reads as locked,
    /// level 0 included.
    /// </summary>
    public bool GetLastSceneLevelLockState(int level) { return GetB("LastSceneLevelLockState" + level, true); }
    public void SetLastSceneLevelLockState(int level, bool locked) { SetB("LastSceneLevelLockState" + level, locked); }
    /// <summary>
    /// Three plus the level: level 0 has 3 enemies, level 2 has 5.
    /// </summary>
    public int CurrSceneLevelEnemyNum { get { return 3 + LastSelectLevel; } }
    /// <summary>
    /// Ten more per level: 60 at level 0, 80 at level 2.
    /// </summary>
    public int CurrSceneLevelTimeNum { get { return 60 + 10 * LastSelectLevel; } }

    public bool FollowControl { get { return GetB("FollowControl", false); } set { SetB("FollowControl", value); } }
    public bool FirstOperaTip { get { return GetB("FirstOperaTip", true); } set { SetB("FirstOperaTip", value); } }
    public bool MusicMute { get { return GetB("MusicMute", false); } set { SetB("MusicMute", value); } }

    /// <summary>
    /// Weapons read as locked and not equipped until their keys are first set.
    /// </summary>
    public bool GetWeaponLockState(string name) { return GetB("WeaponLockState" + name, true); }
    public void SetWeaponLockState(string name, bool locked) { SetB("WeaponLockState" + name, locked); }
    public bool GetWeaponEquipedState(string name) { return GetB("WeaponEquipedState" + name, false); }
    public void SetWeaponEquipedState(string name, bool equiped) { SetB("WeaponEquipedState" + name, equiped); }
}
