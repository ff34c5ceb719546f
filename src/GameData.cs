using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs: best stars of each level and the last unlocked one.
/// </summary>
public class GameData : MonoBehaviour {

    public static GameData Instance;

    public int LevelAllCount = 0;

    private bool isNewPlaneUnlocked = false;

    public int GetLevelAllCount()
    {
        return LevelAllCount;
    }

    public int GetLastUnlockedLevel()
    {
        return PlayerPrefs.GetInt("LastUnlockedLevel", 0);
    }

    public int GetStarsOnLevel(int level)
    {
        return PlayerPrefs.GetInt("StarsOnLevel_" + level.ToString(), 0);
    }

    public int GetStarsOnCurrentLevel()
    {
        return GetStarsOnLevel(GamemodeManager.Instance.CurrentLevel);
    }

    /// <summary>
    /// Controls mode saved by the settings screen; 0 when none is saved.
    /// </summary>
    public int GetControls()
    {
        return PlayerPrefs.GetInt("Controls", 0);
    }

    /// <summary>
    /// Whether the last passed level raised the star total to a plane's need of the current game
    /// mode.
    /// </summary>
    public bool IsNewPlaneUnloced()
    {
        return isNewPlaneUnlocked;
    }

    /// <summary>
    /// Keeps the best stars of the level and unlocks the one after it.
    /// </summary>
    public void SaveLevelPassed(int level, int stars)
    {
        int starsBefore = GetAllStars();

        if (stars > GetStarsOnLevel(level))
        {
            PlayerPrefs.SetInt("StarsOnLevel_" + level.ToString(), stars);
        }

        if (level + 1 < LevelAllCount && level + 1 > GetLastUnlockedLevel())
        {
            PlayerPrefs.SetInt("LastUnlockedLevel", level + 1);
        }

        int starsAfter = GetAllStars();
        List<PlaneInfo> airplanes = PlaneManager.Instance.PlaneData[GamemodeManager.Instance.CurrentGamemode].GetPlane;

        isNewPlaneUnlocked = airplanes.Exists(plane => starsBefore < plane.ReqStars && starsAfter >= plane.ReqStars);
    }

    private int GetAllStars()
    {
        int all = 0;

        for (int levelIndex = 0; levelIndex < LevelAllCount; levelIndex++)
        {
            all += GetStarsOnLevel(levelIndex);
        }

        return all;
    }

    void Awake()
    {
        Instance = this;
    }
}
