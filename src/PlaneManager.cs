using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The planes of each game mode, as set in the scene.
/// </summary>
public class PlaneManager : MonoBehaviour {

    public static PlaneManager Instance;

    // One entry per game mode, indexed by GamemodeManager.CurrentGamemode.
    public List<GamemodePlanes> PlaneData = new List<GamemodePlanes>();

    void Awake()
    {
        Instance = this;
    }
}

[System.Serializable]
public class GamemodePlanes
{
    public List<PlaneInfo> GetPlane = new List<PlaneInfo>();
}

[System.Serializable]
public class PlaneInfo
{
    // Stars that unlock the plane.
    public int ReqStars = 0;
}
