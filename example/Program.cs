// The start: plays the Unity engine's part for the game's UI. It builds the objects a scene would
// hold, then plays one round through the handlers NGUI would call and the calls the gameplay (not
// in this project) would make, printing what is on screen after each step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

Scene.Build(10);
WndCtrl ui = WndCtrl.Instance;
GamePlayWnd overlay = GamePlayWnd.Instance;

Step("Level select", () => ui.ShowLevelSelectWnd());
Step("Tap locked level 3", () => Scene.Cell(2).OnItemClick());
Step("Tap level 1", () => Scene.Cell(0).OnItemClick());
overlay.StartCounterRootObjShow();
for (int i = 3; i > 0; i--)
{
    Step("Start counter " + i, () => overlay.SetStartCounterVal(i));
}
Step("GO", () =>
{
    overlay.StartCounterValueShow(false);
    overlay.ShowGOcounter();
});
Step("Throttle to max, reverse, brake pressed", () =>
{
    overlay.HideGOcounter();
    overlay.StartCounterRootObjHide();
    overlay.SetSpeedUpMax();
    overlay.OnClickedReverse();
    overlay.OnPressedBrake();
    Console.WriteLine($"  throttle {ControlManager.Instance.Thortle}, forward {ControlManager.Instance.IsGearForward}, brake {ControlManager.Instance.IsBrakeActive}");
});
Step("Brake released, timer 75", () =>
{
    overlay.OnReleasedBrake();
    overlay.SetTimerValue(75);
});
Step("Timer 30", () => overlay.SetTimerValue(30));
Step("Star caught", () => CtrlGamePlayCatchStar.Instance.CatchStar());
Step("Level passed with three stars", () => GamemodeManager.Instance.LevelPassed(3));
Step("Play next", () => LevelPassedWnd.Instance.OnClickedPlayNext());
Step("Level failed", () => GamemodeManager.Instance.LevelFailed());
Step("Retry", () => ui.LevelFailed.OnClickedRetryLevel());
Step("Pause", () =>
{
    overlay.OnClickedPause();
    Console.WriteLine("  time scale " + Time.timeScale);
});
Step("Level select", () => ui.ShowLevelSelectWnd());

static void Step(string title, Action action)
{
    Console.WriteLine("== " + title);
    action();
    Engine.PlayFrames(1.0f);
    foreach (Transform wnd in WndCtrl.Instance.transform)
    {
        if (wnd.gameObject.activeSelf)
        {
            Scene.Print(wnd.gameObject, "  ");
        }
    }
}

/// <summary>
/// The scene's objects, built as the Unity editor would hold them: each window with its UI
/// elements, the game's managers, and the ad stand-in.
/// </summary>
public static class Scene
{
    public static void Build(int levelsCount)
    {
        GameObject game = new GameObject("Game");
        game.AddComponent<GameData>().LevelAllCount = levelsCount;
        game.AddComponent<GamemodeManager>();
        game.AddComponent<ControlManager>();
        game.AddComponent<PauseGame>();
        game.AddComponent<CtrlGamePlayCatchStar>();
        game.AddComponent<AdMob_Manager>();
        game.AddComponent<MoreGamesCtrl>().MoreGamesUrl = "https://example.com/more-games";
        game.AddComponent<CtrlSnd>().ButtonMenuClick = Child(game, "MenuClickSound").AddComponent<AudioSource>();
        game.AddComponent<PlaneManager>().PlaneData.Add(new GamemodePlanes
        {
            GetPlane = new[] { 0, 3, 6, 9 }.Select(stars => new PlaneInfo { ReqStars = stars }).ToList()
        });
        CtrlPlayerDrop drop = game.AddComponent<CtrlPlayerDrop>();
        drop.DropObject = Child(game, "DropObject");
        drop.Player = Child(game, "Player").transform;

        GameObject root = new GameObject("UI Root");
        WndCtrl wnd = Wire(root.AddComponent<WndCtrl>(), root);

        LevelSelectGridOneItem cell = wnd.LevelSelect.LevelOneItem.AddComponent<LevelSelectGridOneItem>();
        cell.CenterOnChildComponent = wnd.LevelSelect.GridLevelsRoot.gameObject.AddComponent<UICenterOnChild>();
        Wire(cell, cell.gameObject);

        GamePlayLineMessagesCtrl lines = game.AddComponent<GamePlayLineMessagesCtrl>();
        lines.LineMessages = new[] { Child(wnd.GamePlay.gameObject, "LineMessage") };
        lines.LineMessages[0].AddComponent<UILabel>().text = "Catch the star!";

        GamePlayWnd overlay = wnd.GamePlay;
        foreach (GameObject hidden in new[] { overlay.CounterRoot, overlay.GOObject, overlay.RedWarningTimerObj,
            overlay.SpriteReverseON.gameObject, overlay.PursuitRootUI, overlay.WarningLeft, overlay.WarningRight, overlay.DropAnyButton })
        {
            hidden.SetActive(false);
        }
        foreach (Transform w in root.transform)
        {
            w.gameObject.SetActive(false);
        }
        Engine.PlayFrames(0.0f);
    }

    /// <summary>The active cell of the level grid showing the given zero-based level.</summary>
    public static LevelSelectGridOneItem Cell(int level)
    {
        return LevelSelectWnd.Instance.GridLevelsRoot.transform.Cast<Transform>()
            .Select(t => t.GetComponent<LevelSelectGridOneItem>())
            .Last(item => item.gameObject.activeSelf && item.levelNumInt == level);
    }

    /// <summary>
    /// Prints the object's labels, drawn sprites and plain objects; a child holding others gets
    /// its own line.
    /// </summary>
    public static void Print(GameObject obj, string indent)
    {
        List<string> drawn = new List<string>();
        List<GameObject> nested = new List<GameObject>();
        foreach (Transform child in obj.transform)
        {
            GameObject c = child.gameObject;
            UILabel label = c.GetComponent<UILabel>();
            UISprite sprite = c.GetComponent<UISprite>();
            if (!c.activeSelf || (sprite && !sprite.enabled))
            {
                continue;
            }
            if (child.Cast<Transform>().Any())
            {
                nested.Add(c);
            }
            else if (label)
            {
                drawn.Add(c.name + " \"" + label.text + "\"");
            }
            else if (sprite || !c.GetComponent<Behaviour>())
            {
                drawn.Add(c.name);
            }
        }
        Console.WriteLine(indent + obj.name + ": " + string.Join(", ", drawn));
        foreach (GameObject c in nested)
        {
            Print(c, indent + "  ");
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent.transform;
        return obj;
    }

    /// <summary>
    /// Gives each empty public field of a script a child object of its name, with the component
    /// the field holds, as the editor's inspector links them; the game's own scripts are wired too.
    /// </summary>
    static T Wire<T>(T script, GameObject obj) where T : Component
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            if (!typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.GetValue(script) != null)
            {
                continue;
            }
            GameObject child = Child(obj, field.Name);
            object value = field.FieldType == typeof(GameObject) ? child
                : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(child, null);
            field.SetValue(script, value);
            if (field.FieldType.Assembly == typeof(WndCtrl).Assembly)
            {
                Wire((Component)value, child);
            }
        }
        return script;
    }
}
