using UnityEngine;

/// <summary>
/// The star of the current run; LoadLevel starts each run with it not caught.
/// </summary>
public class CtrlGamePlayCatchStar : MonoBehaviour {

    public static CtrlGamePlayCatchStar Instance;

    public bool isStarCatched = false;

    public bool GetStarCatched()
    {
        return isStarCatched;
    }

    /// <summary>
    /// Called by the star's trigger; lights the overlay's star.
    /// </summary>
    public void CatchStar()
    {
        isStarCatched = true;

        if (GamePlayWnd.Instance)
        {
            GamePlayWnd.Instance.SetStarCatched(true);
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
