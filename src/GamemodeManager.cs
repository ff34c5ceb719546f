using UnityEngine;

/// <summary>
/// Loads levels and takes the end of a run from the gameplay.
/// </summary>
public class GamemodeManager : MonoBehaviour {

    public static GamemodeManager Instance;

    // Index into PlaneManager.PlaneData.
    public int CurrentGamemode = 0;

    public int CurrentLevel = 0;

    // An interstitial is due; the end-of-level buttons show it once it is ready.
    public bool IntScheduled = false;

    public void LoadLevel(int level)
    {
        CurrentLevel = level;
        CtrlGamePlayCatchStar.Instance.isStarCatched = false;
        WndCtrl.Instance.ShowGamePlayWnd();
    }

    public void RestartLevel()
    {
        LoadLevel(CurrentLevel);
    }

    public void NextLevel()
    {
        LoadLevel(CurrentLevel + 1);
    }

    public void LevelPassed(int stars)
    {
        GameData.Instance.SaveLevelPassed(CurrentLevel, stars);
        WndCtrl.Instance.ShowLevelPassedWnd();
    }

    public void LevelFailed()
    {
        WndCtrl.Instance.ShowLevelFailedWnd();
    }

    void Awake()
    {
        Instance = this;
    }
}
