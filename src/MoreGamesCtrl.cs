/*
 * Opens the page at MoreGamesUrl, set in the scene, through Application.OpenURL; Awake sets the
 * shared Instance.
 */
using UnityEngine;

public class MoreGamesCtrl : MonoBehaviour {

    public static MoreGamesCtrl Instance;

    public string MoreGamesUrl;

    /// <summary>
    /// Opens the more-games page.
    /// </summary>
    public void More()
    {
        Application.OpenURL(MoreGamesUrl);
    }

    void Awake()
    {
        Instance = this;
    }
}
