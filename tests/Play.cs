using System;
using System.IO;
using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine, as a new run of the game, and plays it through the example's start.</summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Engine.Reset();
        Switches("0", "0");
        MyAudioSettings.background = MyAudioSettings.soundEffects = 1;
        Game_Manager.isLevel_Continue = HeliController.islanded_Success = plane_activator.is_missionTimeOver = false;
        collisionDetect.isWaterDetected = collisionDetect.environment_collision = false;
        Console.SetOut(output);
    }

    public void Dispose() { Console.SetOut(console); }

    protected static void Switches(string ad, string hb)
    {
        Environment.SetEnvironmentVariable("AD_SWITCH", ad);
        Environment.SetEnvironmentVariable("HB_SWITCH", hb);
    }

    protected string Output { get { return output.ToString(); } }
    protected int Count(string line) { return Output.Split('\n').Count(l => l.TrimEnd() == line); }
    protected void Clear() { output.GetStringBuilder().Clear(); }

    protected static void Do(params string[] lines) { foreach (var line in lines) { Program.Do(line); } }
    protected static void ToMenu() { Program.Start(); Do("wait 3"); }

    /// <summary>From the menu into mission n (build scene n + 1), as a player picks it.</summary>
    protected static void ToLevel(int n) { ToMenu(); Do("send Main_Menu level" + n + "_Button", "send Main_Menu load_level", "wait 5"); }

    protected static bool On(string name) { return GameObject.Find(name) != null; }
    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<Text>(name).text; }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    /// <summary>The store's paid answer, which the billing stand-in never gives: only a test raises it.</summary>
    protected static void Paid()
    {
        var paid = (Action<Purchase>)typeof(OpenIABEventManager).GetField("purchaseSucceededEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        paid(new Purchase());
        Engine.Frame();
    }
}
