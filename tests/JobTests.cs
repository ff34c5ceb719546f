/*
 * Tests each job of the game's UI on the fresh ten-level scene that GameTest builds. Each fact
 * seeds saved progress or loads a level, then drives the game through the same handlers that
 * buttons and gameplay call. It then checks which windows are active, what the labels and sprites
 * show and what the game state holds. Console text captured by Printed stands in for sounds,
 * opened pages and ads. Hiding the brakes takes effect only after Engine.PlayFrames advances time,
 * so that test plays frames before it checks them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game's UI.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void LevelSelectBuildsACellPerLevelFromSavedProgress()
    {
        // Level 0 has three stars, level 1 has one and level 2 is the last unlocked, so the first
        // three cells should read 111, 100 and 000, and every cell from index 3 on should be
        // locked.
        PlayerPrefs.SetInt("StarsOnLevel_0", 3);
        PlayerPrefs.SetInt("StarsOnLevel_1", 1);
        PlayerPrefs.SetInt("LastUnlockedLevel", 2);

        Ui.ShowLevelSelectWnd();

        Assert.Equal(new[] { Ui.LevelSelect.gameObject }, ActiveWindows());
        // Scene.Cell picks the last active grid child that shows each level, so the array holds
        // one cell for each level from 0 to 9.
        LevelSelectGridOneItem[] cells = Enumerable.Range(0, 10).Select(Scene.Cell).ToArray();
        // Labels are one-based: level index 0 shows "1".
        Assert.Equal(Enumerable.Range(1, 10).Select(n => n.ToString()), cells.Select(c => c.LevelNum.text));
        Assert.Equal(new[] { "111", "100", "000" }, cells.Take(3).Select(c => Stars(c.Star_1_ON, c.Star_2_ON, c.Star_3_ON, c.Star_1_OFF, c.Star_2_OFF, c.Star_3_OFF)));
        // The condition i > 2 expects locks on levels 3 to 9, the ones after LastUnlockedLevel 2.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i > 2), cells.Select(c => c.LockSprite.enabled));
        // A locked cell also hides its empty star sprites, not only the lit ones.
        Assert.False(cells[3].Star_1_OFF.gameObject.activeSelf);

        Ui.LevelSelect.OnClickSelectPlane();
        Assert.True(Ui.PlanesSelectWndObj.activeSelf);
        Ui.LevelSelect.OnClickMainMenu();
        Assert.Equal(new[] { Ui.StartAppWndObj }, ActiveWindows());
    }

    [Fact]
    public void TappingAnUnlockedCellPlaysTheClickAndLoadsItsLevel()
    {
        // With LastUnlockedLevel 1, cell index 1 is open to tap.
        PlayerPrefs.SetInt("LastUnlockedLevel", 1);
        Ui.ShowLevelSelectWnd();

        // The click sound shows up as the AudioSource's printed line, named after the
        // MenuClickSound child that Scene.Build gave CtrlSnd.
        Assert.Contains("plays MenuClickSound", Printed(Scene.Cell(1).OnItemClick));
        Assert.Equal(1, GamemodeManager.Instance.CurrentLevel);
        Assert.Equal(new[] { Ui.GamePlay.gameObject }, ActiveWindows());
    }

    [Fact]
    public void LoadingALevelShowsTheOverlayRefreshedForANewRun()
    {
        // The run is changed first (star caught, timer set, slider and joystick hidden) so that
        // the restart can be seen to reset each of them.
        GamemodeManager.Instance.LoadLevel(4);
        CtrlGamePlayCatchStar.Instance.CatchStar();
        Overlay.SetTimerValue(30);
        Overlay.SpeedSliderHide();
        Overlay.JoystickRootObj.SetActive(false);

        GamemodeManager.Instance.RestartLevel();

        Assert.Equal(4, GamemodeManager.Instance.CurrentLevel);
        Assert.Equal(new[] { Ui.GamePlay.gameObject }, ActiveWindows());
        Assert.Equal("--", Overlay.TimerValueLabel.text);
        Assert.False(CtrlGamePlayCatchStar.Instance.GetStarCatched());
        Assert.False(Overlay.CathedStarObj.activeSelf);
        Assert.True(Overlay.SpeedUpStickRoot.activeSelf);
        Assert.True(Overlay.JoystickRootObj.activeSelf);

        // NextLevel adds one to the current level, so 4 becomes 5.
        GamemodeManager.Instance.NextLevel();
        Assert.Equal(5, GamemodeManager.Instance.CurrentLevel);
    }

    [Fact]
    public void OverlayControlsDriveThePlayersControls()
    {
        GamemodeManager.Instance.LoadLevel(0);
        ControlManager controls = ControlManager.Instance;

        // The throttle follows the slider: max gives 1, a value of 0.25 passed on by
        // OnSliderValueChange gives 0.25, and min gives 0.
        Overlay.SetSpeedUpMax();
        Assert.Equal(1.0f, controls.Thortle);
        Overlay.SpeedUpSlider.value = 0.25f;
        Overlay.OnSliderValueChange();
        Assert.Equal(0.25f, controls.Thortle);
        Overlay.SetSpeedUpMin();
        Assert.Equal(0.0f, controls.Thortle);
        Overlay.SpeedUpSlider.value = 0.5f;
        // The slider was set to 0.5 without telling the controls; Reset must still bring it back
        // to 0.
        Overlay.Reset();
        Assert.Equal(0.0f, Overlay.SpeedUpSlider.value);

        Overlay.OnPressedBrake();
        Assert.True(controls.IsBrakeActive);
        Overlay.OnReleasedBrake();
        Assert.False(controls.IsBrakeActive);
        // Hiding is not immediate: the brakes root is still active until two seconds of frames
        // have been played.
        Overlay.ShowBrakes(false);
        Overlay.ShowReverce(false);
        Overlay.ShowDropButton(true);
        Assert.True(Overlay.RootOfBrakesObj.activeSelf);
        Engine.PlayFrames(2.0f);
        Assert.False(Overlay.RootOfBrakesObj.activeSelf);
        Assert.False(Overlay.RootOfReverseObj.activeSelf);
        Assert.True(Overlay.DropAnyButton.activeSelf);

        // DropProbe records the position its object has when Awake runs, which shows that
        // OnClickedDrop reaches CtrlPlayerDrop and places the copy at the player, at 1, 2, 3.
        CtrlPlayerDrop.Ins.DropObject.AddComponent<DropProbe>();
        CtrlPlayerDrop.Ins.Player.position = new Vector3(1.0f, 2.0f, 3.0f);
        Overlay.OnClickedDrop();
        Assert.Equal(new Vector3(1.0f, 2.0f, 3.0f), DropProbe.WokeAt);

        // Pausing stops time and opens the pause window over the gameplay, so both windows stay
        // active.
        Overlay.OnClickedPause();
        Assert.Equal(0.0f, Time.timeScale);
        Assert.Equal(new[] { Ui.GamePlay.gameObject, Ui.PauseWndObj }, ActiveWindows());
    }

    /// <summary>
    /// WokeAt is static, so it keeps the last Awake: the original's Awake during AddComponent
    /// writes the zero position first, and the dropped copy's Awake then overwrites it.
    /// </summary>
    private class DropProbe : MonoBehaviour
    {
        public static Vector3 WokeAt;

        void Awake()
        {
            WokeAt = transform.position;
        }
    }

    [Fact]
    public void OverlayReadOutsShowWhatTheGameplayReports()
    {
        GamemodeManager.Instance.LoadLevel(0);

        // A timer of 42 must both show in the label and turn the red warning on.
        Overlay.SetTimerValue(42);
        Assert.Equal("42", Overlay.TimerValueLabel.text);
        Assert.True(Overlay.RedWarningTimerObj.activeSelf);

        // The tween factor starts at 1 so that SetStartCounterVal can be seen to reset it to 0.
        Overlay.CounterAddEffect.tweenFactor = 1.0f;
        Overlay.StartCounterRootObjShow();
        Overlay.SetStartCounterVal(2);
        Assert.True(Overlay.CounterRoot.activeSelf);
        Assert.Equal("2", Overlay.CounterValue.text);
        Assert.Equal(0.0f, Overlay.CounterAddEffect.tweenFactor);
        Overlay.StartCounterValueShow(false);
        Overlay.ShowGOcounter();
        Assert.False(Overlay.CounterValue.gameObject.activeSelf);
        Assert.True(Overlay.GOObject.activeSelf && Overlay.GoEffect.enabled);
        Overlay.HideGOcounter();
        Overlay.StartCounterRootObjHide();
        Assert.False(Overlay.GOObject.activeSelf || Overlay.CounterRoot.activeSelf);

        Overlay.ShowPursuitUI(true);
        // Right and left get different values, 0.25 and 0.75, so the tuple check catches the two
        // sliders swapped.
        Overlay.SetRightSliderVal(0.25f);
        Overlay.SetLeftSliderVal(0.75f);
        Overlay.ShowRightWarning(true);
        Overlay.ShowLeftWarning(false);
        Assert.True(Overlay.PursuitRootUI.activeSelf && Overlay.WarningRight.activeSelf);
        Assert.False(Overlay.WarningLeft.activeSelf);
        Assert.Equal((0.25f, 0.75f), (Overlay.RightSliderDistance.value, Overlay.LeftSliderDistance.value));

        Overlay.SetPointsValue(3, 10);
        Assert.Equal("3 / 10", Overlay.PointsValueLabel.text);

        CtrlGamePlayCatchStar.Instance.CatchStar();
        Assert.True(Overlay.CathedStarObj.activeSelf);
    }

    [Fact]
    public void PassingALevelShowsItsStarsAndTheButtonsLeadOn()
    {
        LevelPassedWnd passed = Ui.LevelPassed;
        GamemodeManager.Instance.LoadLevel(0);
        // A line message is left showing so the test can see that passing the level hides it.
        GamePlayLineMessagesCtrl.Instance.LineMessages[0].SetActive(true);

        // Three stars on a fresh save take the total from 0 to 3, reaching the plane need of 3 in
        // mode 0 (needs 0, 3, 6, 9), so the new plane button shows and BtnToHideOnNewPlane hides.
        GamemodeManager.Instance.LevelPassed(3);

        Assert.Equal(new[] { passed.gameObject }, ActiveWindows());
        Assert.Equal("111", Stars(passed.Star_1_ON, passed.Star_2_ON, passed.Star_3_ON, passed.Star_1_OFF, passed.Star_2_OFF, passed.Star_3_OFF));
        Assert.True(passed.BtnNewPlaneUnlockedObj.activeSelf);
        Assert.False(passed.BtnToHideOnNewPlane.activeSelf);
        Assert.False(GamePlayLineMessagesCtrl.Instance.LineMessages[0].activeSelf);

        Assert.Contains("OpenURL: https://example.com/more-games", Printed(passed.OnClickedMoreGames));
        // The how-to popup opens over the passed window instead of replacing it.
        passed.OnClickInvisibleStars();
        Assert.Equal(new[] { passed.gameObject, Ui.StarsHowToPopupObj }, ActiveWindows());
        passed.OnClickedNewPlaneUnlocked();
        Assert.Equal(new[] { Ui.PlanesSelectWndObj }, ActiveWindows());
        passed.OnClickedMainmenu();
        Assert.Equal(new[] { Ui.StartAppWndObj }, ActiveWindows());
        // Play next works even from the main menu: it loads CurrentLevel + 1, which is 1.
        passed.OnClickedPlayNext();
        Assert.Equal(1, GamemodeManager.Instance.CurrentLevel);
        Assert.Equal(new[] { Ui.GamePlay.gameObject }, ActiveWindows());
    }

    [Fact]
    public void FailingALevelShowsTheFailedWindowAndItsButtonsLeadOn()
    {
        LevelFailedWnd failed = Ui.LevelFailed;
        GamemodeManager.Instance.LoadLevel(3);
        GamePlayLineMessagesCtrl.Instance.LineMessages[0].SetActive(true);
        // The back effect starts disabled and fully played so that LevelFailed can be seen to
        // enable it and rewind it to 0.
        failed.GameOverBackEffect.enabled = false;
        failed.GameOverBackEffect.tweenFactor = 1.0f;

        GamemodeManager.Instance.LevelFailed();

        Assert.Equal(new[] { failed.gameObject }, ActiveWindows());
        Assert.False(GamePlayLineMessagesCtrl.Instance.LineMessages[0].activeSelf);
        Assert.True(failed.GameOverBackEffect.enabled);
        Assert.Equal(0.0f, failed.GameOverBackEffect.tweenFactor);

        Assert.Contains("OpenURL: https://example.com/more-games", Printed(failed.OnClickedMoreGames));
        // Retry reloads the same level, 3.
        failed.OnClickedRetryLevel();
        Assert.Equal(3, GamemodeManager.Instance.CurrentLevel);
        Assert.Equal(new[] { Ui.GamePlay.gameObject }, ActiveWindows());
        failed.OnClickedMainMenu();
        Assert.Equal(new[] { Ui.StartAppWndObj }, ActiveWindows());
    }

    [Fact]
    public void AScheduledInterstitialIsShownOnceWhenTheAdIsReady()
    {
        GamemodeManager.Instance.LoadLevel(0);
        // The level is passed first, so the interstitial is scheduled and made ready only once the
        // passed window is up.
        GamemodeManager.Instance.LevelPassed(1);
        GamemodeManager.Instance.IntScheduled = true;
        AdMob_Manager.Instance.IntIsReady = true;

        Assert.Contains("interstitial shown", Printed(Ui.LevelPassed.OnClickedPlayNext));
        // Showing the ad clears IntScheduled, so the retry below prints no interstitial even
        // though IntIsReady is still true.
        Assert.False(GamemodeManager.Instance.IntScheduled);

        GamemodeManager.Instance.LevelFailed();
        Assert.DoesNotContain("interstitial", Printed(Ui.LevelFailed.OnClickedRetryLevel));
    }
}
