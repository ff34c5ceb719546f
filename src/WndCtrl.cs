/*
 * Keeps every window of the game and switches between them. Each full-window Show method calls the
 * private Show, which activates the given window and deactivates all the others, the pause window
 * and how-to popup included, and then has that window refresh its values. The pause window and
 * stars how-to popup are only switched on, so whatever window is current stays active under them.
 * Awake publishes this component as Instance for the other scripts.
 */
using UnityEngine;

/// <summary>
/// Switches the windows: showing one hides the others; the pause and stars how-to popups open over
/// the current window.
/// </summary>
public class WndCtrl : MonoBehaviour {

    public static WndCtrl Instance;

    public GameObject StartAppWndObj;
    public GameObject PlanesSelectWndObj;
    public LevelSelectWnd LevelSelect;
    public GamePlayWnd GamePlay;
    public LevelPassedWnd LevelPassed;
    public LevelFailedWnd LevelFailed;

    public GameObject PauseWndObj;
    public GameObject StarsHowToPopupObj;

    public void ShowStartAppWnd()
    {
        Show(StartAppWndObj);
    }

    public void ShowPlanesSelectWnd()
    {
        Show(PlanesSelectWndObj);
    }

    public void ShowLevelSelectWnd()
    {
        Show(LevelSelect.gameObject);
        LevelSelect.RefreshValues();
    }

    public void ShowGamePlayWnd()
    {
        Show(GamePlay.gameObject);
        GamePlay.RefreshValues();
    }

    public void ShowLevelPassedWnd()
    {
        Show(LevelPassed.gameObject);
        LevelPassed.RefreshValues();
    }

    public void ShowLevelFailedWnd()
    {
        Show(LevelFailed.gameObject);
        LevelFailed.RefreshValues();
    }

    public void ShowPauseWnd()
    {
        PauseWndObj.SetActive(true);
    }

    public void ShowStarsHowToPopup()
    {
        StarsHowToPopupObj.SetActive(true);
    }

    private void Show(GameObject wnd)
    {
        // The popups are in this list, so any full window switch also closes the pause window and
        // the how-to popup.
        GameObject[] all = { StartAppWndObj, PlanesSelectWndObj, LevelSelect.gameObject, GamePlay.gameObject,
            LevelPassed.gameObject, LevelFailed.gameObject, PauseWndObj, StarsHowToPopupObj };

        foreach (GameObject w in all)
        {
            w.SetActive(w == wnd);
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
