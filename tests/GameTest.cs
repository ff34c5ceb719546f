using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's scripts reach each other through static Instances, as in Unity: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saved progress and a new scene of ten levels, built as the example
/// builds it.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1.0f;
        Scene.Build(10);
    }

    protected static WndCtrl Ui => WndCtrl.Instance;

    protected static GamePlayWnd Overlay => GamePlayWnd.Instance;

    protected static GameObject[] ActiveWindows()
    {
        return Ui.transform.Cast<Transform>().Select(t => t.gameObject).Where(w => w.activeSelf).ToArray();
    }

    /// <summary>What the action prints to the console: sounds, opened pages and ads.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>Which star sprites are drawn, ON as 1 and OFF as 0, e.g. "110".</summary>
    protected static string Stars(UISprite on1, UISprite on2, UISprite on3, UISprite off1, UISprite off2, UISprite off3)
    {
        Assert.Equal(new[] { !on1.enabled, !on2.enabled, !on3.enabled }, new[] { off1.enabled, off2.enabled, off3.enabled });
        return string.Concat(new[] { on1, on2, on3 }.Select(s => s.enabled ? "1" : "0"));
    }
}
