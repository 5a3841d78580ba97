using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a new run of the program would, with its own save folder: the game's
/// static state is set back to its start, then the example's start builds and loads "Menu".
/// </summary>
public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> start;

    protected GameTest()
    {
        if (start == null)
        {
            start = new Dictionary<FieldInfo, object>();
            foreach (var type in typeof(Host).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<')))
            {
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                    start[f] = f.GetValue(null);
            }
        }
        // Values are set back; objects (lists, the ad list, the random source) are made anew.
        foreach (var pair in start)
        {
            var v = pair.Value;
            pair.Key.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType(), true));
        }
        Scenes.Start(Path.Combine(Path.GetTempPath(), "shooter-tests", Guid.NewGuid().ToString("N")));
    }

    // No script threw while the test ran.
    public void Dispose() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception")); }

    protected static DataManager Data { get { return DataManager.Instance; } }
    protected static GamePanelManager Panels { get { return GamePanelManager.Instance; } }
    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static List<T> All<T>() { return Host.ActiveComponents().OfType<T>().ToList(); }
    protected static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }
    protected static bool Drawn(string texture) { return Host.Show().Any(l => l.StartsWith("draw " + texture)); }

    // From the main menu through level select into the level, past its briefing's delay.
    protected static void ToLevel()
    {
        Find<MainPanel>().OnPlayClick();
        Find<ScenePanel>().OnSceneClick();
        Find<LevelPanel>().OnPlayClick();
        Host.Run(2.5f);
    }

    protected static void KillAll(bool headShots = false)
    {
        foreach (var enemy in All<TacticalAI.HealthScript>()) enemy.Damage(100, headShots);
    }
}
