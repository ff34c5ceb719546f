/*
 * Handles the level-complete screen. RefreshValues shows the new-plane button or its alternative
 * from GameData's flag, lights the stars earned on the current level, and hides gameplay line
 * messages. SetCurrentStars is a separate path: it compares a total star count with the star costs
 * of planes 1 to 3 in the current game mode and shows the new-plane button once per plane and
 * mode, remembering that in PlayerPrefs. Each navigation button plays the click sound, and most
 * also show a scheduled, ready interstitial and clear its flag.
 */
using System.Collections.Generic;
using UnityEngine;


public class LevelPassedWnd : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points at the last LevelPassedWnd that woke.
    /// </summary>
    public static LevelPassedWnd Instance;
    
    /// <summary>
    /// Shown opposite BtnToHideOnNewPlane in RefreshUnlockedNewPlane, and forced by
    /// SetCurrentStars.
    /// </summary>
    public GameObject BtnNewPlaneUnlockedObj;
    public GameObject BtnToHideOnNewPlane;

    public UISprite Star_1_ON;
    public UISprite Star_2_ON;
    public UISprite Star_3_ON;

    public UISprite Star_1_OFF;
    public UISprite Star_2_OFF;
    public UISprite Star_3_OFF;

    public void RefreshValues()
    {
        RefreshUnlockedNewPlane();
        RefreshStarsCurrentLevel();

        if (GamePlayLineMessagesCtrl.Instance)
        {
            GamePlayLineMessagesCtrl.Instance.HideAllForce();
        }
    }

    /// <summary>
    /// With no GameData the flag stays false, so the new-plane button is hidden and
    /// BtnToHideOnNewPlane is shown.
    /// </summary>
    private void RefreshUnlockedNewPlane()
    {
        bool isNewVehichleUnlocked = false;

        if (GameData.Instance)
        {
            isNewVehichleUnlocked = GameData.Instance.IsNewPlaneUnloced();
        }

        if (BtnNewPlaneUnlockedObj)
        {
            BtnNewPlaneUnlockedObj.SetActive(isNewVehichleUnlocked);
        }

        if (BtnToHideOnNewPlane)
        {
            BtnToHideOnNewPlane.SetActive(!isNewVehichleUnlocked);
        }
    }

    private void RefreshStarsCurrentLevel()
    {
        SetStars(GameData.Instance.GetStarsOnCurrentLevel());
    }

    /// <summary>
    /// Maps 0 to 3 onto lit stars from the left. Other values, such as 4 or -1, match no branch and
    /// leave the stars as they were.
    /// </summary>
    public void SetStars(int val)
    {
        if (val == 0)
        {
            SetEnable(false, false, false);
        }

        if (val == 1)
        {
            SetEnable(true, false, false);
        }

        if (val == 2)
        {
            SetEnable(true, true, false);
        }

        if (val == 3)
        {
            SetEnable(true, true, true);
        }
    }

    /// <summary>
    /// Each star has an ON and an OFF sprite, and only the sprites' enabled flags change, so
    /// exactly one of each pair is drawn. For example, (true, true, false) draws two lit stars and
    /// one unlit star.
    /// </summary>
    private void SetEnable(bool val1, bool val2, bool val3)
    {
        if (Star_1_ON)
        {
            Star_1_ON.enabled = val1;
        }
        if (Star_1_OFF)
        {
            Star_1_OFF.enabled = !val1;
        }

        if (Star_2_ON)
        {
            Star_2_ON.enabled = val2;
        }
        if (Star_2_OFF)
        {
            Star_2_OFF.enabled = !val2;
        }

        if (Star_3_ON)
        {
            Star_3_ON.enabled = val3;
        }
        if (Star_3_OFF)
        {
            Star_3_OFF.enabled = !val3;
        }
    }
    
    /// <summary>
    /// Planes 1, 2 and 3 of the current mode give thresholds r1, r2 and r3. A total in [r1, r2)
    /// picks plane 1, [r2, r3) picks plane 2, and r3 or more picks plane 3. For example, with
    /// r1=10, r2=25, r3=40, a total of 30 runs only the plane 2 branch: it shows the button and
    /// saves its key, and later calls with the key present keep the button hidden. If the
    /// thresholds are not ascending, several branches can run, and the last one decides.
    /// </summary>
    public void SetCurrentStars(int currentPassedAllStars)
    {
        int plainUnlockNeedStars_1 = 0;
        int plainUnlockNeedStars_2 = 0;
        int plainUnlockNeedStars_3 = 0;

        int gamemode = GamemodeManager.Instance.CurrentGamemode;
        List<PlaneInfo> airplanes = PlaneManager.Instance.PlaneData[gamemode].GetPlane;

        plainUnlockNeedStars_1 = airplanes[1].ReqStars;
        plainUnlockNeedStars_2 = airplanes[2].ReqStars;
        plainUnlockNeedStars_3 = airplanes[3].ReqStars;

        Debug.Log("Plane need stars for unlock: \n plainUnlockNeedStars_1=" + plainUnlockNeedStars_1 + "\n plainUnlockNeedStars_2 = " + plainUnlockNeedStars_2 + "\n plainUnlockNeedStars_3 = " + plainUnlockNeedStars_3);
        Debug.Log("currentPassedAllStars = " + currentPassedAllStars);
        
        // The button starts hidden, so a total below r1 leaves it off.
        BtnNewPlaneUnlockedObj.SetActive(false);

        if (currentPassedAllStars >= plainUnlockNeedStars_1 && currentPassedAllStars <plainUnlockNeedStars_2)
        {
            Debug.Log("plane 1 unlocked");

            if (!IsPlaneNewShowed(1))
            {
                Debug.Log("Unlock 1 plane not showed  - show NOW");
                BtnNewPlaneUnlockedObj.SetActive(true);

                SaveAlreadyShowedNewPlaneBtn(1);
            }
            else
            {
                BtnNewPlaneUnlockedObj.SetActive(false);
                Debug.Log("Unlock 1 plane showed  - NOT show");
            }
        }

        if (currentPassedAllStars >= plainUnlockNeedStars_2 && currentPassedAllStars < plainUnlockNeedStars_3)
        {
            Debug.Log("plane 2 unlocked");

            if (!IsPlaneNewShowed(2))
            {
                Debug.Log("Unlock 2 plane not showed  - show NOW");
                BtnNewPlaneUnlockedObj.SetActive(true);
                
                SaveAlreadyShowedNewPlaneBtn(2);
            }
            else
            {
                BtnNewPlaneUnlockedObj.SetActive(false);
                Debug.Log("Unlock 2 plane showed  - NOT show");
            }
        }

        if (currentPassedAllStars >= plainUnlockNeedStars_3)
        {
            Debug.Log("plane 3 unlocked");

            if (!IsPlaneNewShowed(3))
            {
                Debug.Log("Unlock 3 plane not showed  - show NOW");

                BtnNewPlaneUnlockedObj.SetActive(true);
                SaveAlreadyShowedNewPlaneBtn(3);
            }
            else
            {
                BtnNewPlaneUnlockedObj.SetActive(false);
                Debug.Log("Unlock 3 plane showed  - NOT show");
            }
        }
    }

    /// <summary>
    /// Each game mode has its own keys; game mode 0 keeps the plain plane index.
    /// </summary>
    private string PlaneShowedKey(int planeIndex)
    {
        int gamemode = GamemodeManager.Instance.CurrentGamemode;
        // For example, plane 2 gives "PopShowed_2" in mode 0 and "PopShowed_2_1" in mode 1.
        return "PopShowed_" + planeIndex.ToString() + (gamemode == 0 ? "" : "_" + gamemode.ToString());
    }

    /// <summary>
    /// Only the key's presence counts; the stored value is never read.
    /// </summary>
    private bool IsPlaneNewShowed(int planeIndex)
    {

        string saveKey = PlaneShowedKey(planeIndex);

        if (PlayerPrefs.HasKey(saveKey))
        {
            return true;
        }

        return false;
    }

    private void SaveAlreadyShowedNewPlaneBtn(int index)
    {
        Debug.Log("SaveAlreadyShowedNewPlaneBtn :" + index);
        string saveKey = PlaneShowedKey(index);
        PlayerPrefs.SetString(saveKey, ":)");
    }

    /// <summary>
    /// Advances the level first, then shows the interstitial if it is both scheduled and ready, and
    /// clears the flag so it does not repeat.
    /// </summary>
    public void OnClickedPlayNext()
    {

        GamemodeManager.Instance.NextLevel();

        if (GamemodeManager.Instance.IntScheduled && AdMob_Manager.Instance.IntIsReady)
        {
            AdMob_Manager.Instance.ShowInterstitial();
            GamemodeManager.Instance.IntScheduled = false;
        }
        PlaySndOnClick();
    }
    public void OnClickedMoreGames()
    {
        if(MoreGamesCtrl.Instance)
        {
            MoreGamesCtrl.Instance.More();
        }
        PlaySndOnClick();
    }

    /// <summary>
    /// The ad check runs only when WndCtrl exists, because it sits inside the window switch; the
    /// click sound plays either way.
    /// </summary>
    public void OnClickedNewPlaneUnlocked()
    {
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowPlanesSelectWnd();

            if (GamemodeManager.Instance.IntScheduled && AdMob_Manager.Instance.IntIsReady)
            {
                AdMob_Manager.Instance.ShowInterstitial();
                GamemodeManager.Instance.IntScheduled = false;
            }
        }
        PlaySndOnClick();
    }

    public void OnClickedMainmenu()
    {
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowStartAppWnd();

            if (GamemodeManager.Instance.IntScheduled && AdMob_Manager.Instance.IntIsReady)
            {
                AdMob_Manager.Instance.ShowInterstitial();
                GamemodeManager.Instance.IntScheduled = false;
            }
        }
        PlaySndOnClick();
    }

    /// <summary>
    /// The sound plays before the popup is requested, and the popup is shown only when WndCtrl
    /// exists.
    /// </summary>
    public void OnClickInvisibleStars()
    {
        Debug.Log("OnClickInvisibleStars");
        PlaySndOnClick();
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowStarsHowToPopup();
        }
    }

    private void PlaySndOnClick()
    {
        if (CtrlSnd.Instance)
        {
            CtrlSnd.Instance.PlayButtonMenuClick();
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
