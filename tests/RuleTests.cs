/*
 * Checks game rules through xUnit facts and theories that set state on game singletons and scene
 * windows, call one game method, then assert on what became visible or stored. Many tests first
 * set a flag to the opposite of the expected result, so the assertion passes only if the call
 * under test changed it. Some checks run an action through Printed and search what it returns.
 * Star rows are compared as the string Stars builds from the six on and off objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(1, true)]
    [InlineData(59, true)]
    [InlineData(0, false)]
    [InlineData(60, false)]
    public void TheTimerWarningShowsFrom1To59Seconds(int seconds, bool shown)
    {
        // Starting from the opposite state means a SetTimerValue that left the object untouched
        // would fail both the shown and the hidden cases.
        Overlay.RedWarningTimerObj.SetActive(!shown);
        Overlay.SetTimerValue(seconds);
        Assert.Equal(shown, Overlay.RedWarningTimerObj.activeSelf);
    }

    [Fact]
    public void ARatingOutside0To3LeavesTheRatingDrawnBefore()
    {
        LevelPassedWnd passed = Ui.LevelPassed;
        // Two stars are drawn first, so the out-of-range 4 has an earlier rating to keep; the
        // expected "110" is that two-star row.
        passed.SetStars(2);
        passed.SetStars(4);
        Assert.Equal("110", Stars(passed.Star_1_ON, passed.Star_2_ON, passed.Star_3_ON, passed.Star_1_OFF, passed.Star_2_OFF, passed.Star_3_OFF));

        Ui.ShowLevelSelectWnd();
        LevelSelectGridOneItem cell = Scene.Cell(0);
        // Here the bad value is -1, below the range, and it is checked on a level-select cell
        // rather than on the passed window.
        cell.SetStars(1);
        cell.SetStars(-1);
        Assert.Equal("100", Stars(cell.Star_1_ON, cell.Star_2_ON, cell.Star_3_ON, cell.Star_1_OFF, cell.Star_2_OFF, cell.Star_3_OFF));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void TheJoystickIsHiddenForControlsMode2Only(int mode, bool shown)
    {
        // The mode is stored before LoadLevel so that the load sees it, and the joystick starts in
        // the opposite state.
        PlayerPrefs.SetInt("Controls", mode);
        Overlay.JoystickRootObj.SetActive(!shown);
        GamemodeManager.Instance.LoadLevel(0);
        Assert.Equal(shown, Overlay.JoystickRootObj.activeSelf);
    }

    [Fact]
    public void GridCellsAreIndependentCopiesWithTheMarkerOnTheLastUnlockedLevelOnly()
    {
        PlayerPrefs.SetInt("LastUnlockedLevel", 3);
        // Showing the window twice checks that a refresh replaces the earlier cells instead of
        // adding to them.
        Ui.ShowLevelSelectWnd();
        Ui.ShowLevelSelectWnd();

        LevelSelectGridOneItem[] cells = Enumerable.Range(0, 10).Select(Scene.Cell).ToArray();
        // Each cell's children must hang under that cell's own transform, which would not hold if
        // cells shared parts with the template.
        Assert.All(cells, c => Assert.Same(c.transform, c.LevelNum.transform.parent));
        Assert.All(cells, c => Assert.Same(c.transform, c.Star_1_ON.transform.parent));
        // The template item keeps an empty level number, so only the copies receive text.
        Assert.Equal("", Ui.LevelSelect.LevelOneItem.GetComponent<LevelSelectGridOneItem>().LevelNum.text);
        // With LastUnlockedLevel 3, only index 3 of the ten cells shows the marker: false three
        // times, then true, then false six times.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i == 3), cells.Select(c => c.LastUnlockedSprite.gameObject.activeSelf));
        // The first refresh's cells are gone: the grid holds only the second refresh's ten.
        Assert.Equal(10, Ui.LevelSelect.GridLevelsRoot.transform.Cast<Transform>().Count());
    }

    [Theory]
    [InlineData(8, true)]
    [InlineData(7, false)]
    public void TheEighthCellIsCentredForOneSecond(int levels, bool centred)
    {
        // Eight levels give an eighth cell to centre on; with seven there is none, so centring
        // stays off.
        Scene.Build(levels);
        UICenterOnChild centre = Ui.LevelSelect.GridLevelsRoot.GetComponent<UICenterOnChild>();
        centre.enabled = false;

        Ui.ShowLevelSelectWnd();
        // Half a second in, centring is on only when the eighth cell exists; after a full second
        // it is off in both cases.
        Engine.PlayFrames(0.5f);
        Assert.Equal(centred, centre.enabled);
        Engine.PlayFrames(0.5f);
        Assert.False(centre.enabled);
    }

    [Fact]
    public void ALockedCellPlaysTheClickAndLoadsNothing()
    {
        Ui.ShowLevelSelectWnd();
        // The click on cell 1 must play the sound, and the level-select window must stay the only
        // active one, so no level was opened.
        Assert.Contains("plays MenuClickSound", Printed(Scene.Cell(1).OnItemClick));
        Assert.Equal(new[] { Ui.LevelSelect.gameObject }, ActiveWindows());
    }

    // The scene's planes need 0, 3, 6 and 9 stars.
    [Theory]
    [InlineData(3)]
    [InlineData(6)]
    [InlineData(9)]
    public void ThePlaneNoticeShowsOnceForEachRange(int allStars)
    {
        LevelPassedWnd passed = Ui.LevelPassed;
        // The first call at a plane's exact need shows the notice, and repeating the same total
        // must hide it because that plane was already announced.
        passed.SetCurrentStars(allStars);
        Assert.True(passed.BtnNewPlaneUnlockedObj.activeSelf);
        passed.SetCurrentStars(allStars);
        Assert.False(passed.BtnNewPlaneUnlockedObj.activeSelf);
    }

    [Fact]
    public void ATotalBelowTheFirstPlanesNeedHidesTheNotice()
    {
        // The notice is forced on first, so the test proves that a total of 2, below 3, the lowest
        // non-zero need, turns it off.
        Ui.LevelPassed.BtnNewPlaneUnlockedObj.SetActive(true);
        Ui.LevelPassed.SetCurrentStars(2);
        Assert.False(Ui.LevelPassed.BtnNewPlaneUnlockedObj.activeSelf);
    }

    [Theory]
    [InlineData(nameof(LevelPassedWnd.OnClickedPlayNext))]
    [InlineData(nameof(LevelPassedWnd.OnClickedNewPlaneUnlocked))]
    [InlineData(nameof(LevelPassedWnd.OnClickedMainmenu))]
    [InlineData(nameof(LevelFailedWnd.OnClickedRetryLevel))]
    [InlineData(nameof(LevelFailedWnd.OnClickedMainMenu))]
    public void AnInterstitialWaitsUntilTheAdIsReady(string button)
    {
        // Maps the theory's button name to its handler, so the five buttons share one test body.
        Action click = new Dictionary<string, Action>
        {
            [nameof(LevelPassedWnd.OnClickedPlayNext)] = Ui.LevelPassed.OnClickedPlayNext,
            [nameof(LevelPassedWnd.OnClickedNewPlaneUnlocked)] = Ui.LevelPassed.OnClickedNewPlaneUnlocked,
            [nameof(LevelPassedWnd.OnClickedMainmenu)] = Ui.LevelPassed.OnClickedMainmenu,
            [nameof(LevelFailedWnd.OnClickedRetryLevel)] = Ui.LevelFailed.OnClickedRetryLevel,
            [nameof(LevelFailedWnd.OnClickedMainMenu)] = Ui.LevelFailed.OnClickedMainMenu,
        }[button];
        // An interstitial is scheduled but the ad is not ready, so the first click must print
        // nothing about it and keep the schedule.
        GamemodeManager.Instance.IntScheduled = true;

        Assert.DoesNotContain("interstitial", Printed(click));
        Assert.True(GamemodeManager.Instance.IntScheduled);

        AdMob_Manager.Instance.IntIsReady = true;
        // Once the ad is ready, the same click shows the interstitial and clears the schedule.
        Assert.Contains("interstitial shown", Printed(click));
        Assert.False(GamemodeManager.Instance.IntScheduled);
    }

    [Fact]
    public void APassKeepsTheBestStarsAndUnlocksTheNextLevel()
    {
        GamemodeManager.Instance.LoadLevel(0);
        // Passing with 3, restarting, then passing with 1 checks that the lower later result does
        // not overwrite the stored best of 3. Passing level 0 unlocks level 1.
        GamemodeManager.Instance.LevelPassed(3);
        GamemodeManager.Instance.RestartLevel();
        GamemodeManager.Instance.LevelPassed(1);

        Assert.Equal(3, GameData.Instance.GetStarsOnLevel(0));
        Assert.Equal(3, GameData.Instance.GetStarsOnCurrentLevel());
        Assert.Equal(1, GameData.Instance.GetLastUnlockedLevel());
    }

    [Fact]
    public void TheNewPlaneFlagIsSetOnlyWhenTheTotalCrossesAPlanesNeed()
    {
        bool[] flags = new[] { 2, 1, 2 }.Select(stars =>
        {
            // Each pass is followed by NextLevel before the flag is read, so stars add up across
            // levels.
            GamemodeManager.Instance.LevelPassed(stars);
            GamemodeManager.Instance.NextLevel();
            return GameData.Instance.IsNewPlaneUnloced();
        }).ToArray();

        // Totals 2, 3 and 5 against needs of 3 and 6.
        Assert.Equal(new[] { false, true, false }, flags);
    }

    [Fact]
    public void TheReverseSpritesFollowTheGearAfterEachTap()
    {
        // The first tap must give reverse, so the gear is forward after LoadLevel; the ON sprite
        // shows exactly when the gear is not forward.
        GamemodeManager.Instance.LoadLevel(0);
        foreach (bool forward in new[] { false, true, false })
        {
            Overlay.OnClickedReverse();
            Assert.Equal(forward, ControlManager.Instance.IsGearForward);
            Assert.Equal(!forward, Overlay.SpriteReverseON.gameObject.activeSelf);
            Assert.Equal(forward, Overlay.SpriteReverseOFF.gameObject.activeSelf);
        }
    }
}
