/*
 * Handles the level-failed screen. RefreshValues clears gameplay line messages and replays the
 * background fade. The buttons go to the main menu, more games, or retry the level; the main-menu
 * and retry buttons show the interstitial ad scheduled by GamemodeManager when AdMob_Manager
 * reports it ready, and then clear the schedule flag so it shows once.
 */
using UnityEngine;

public class LevelFailedWnd : MonoBehaviour {

    public TweenAlpha GameOverBackEffect;

	void Start () {
       

    }
	
	void Update () {
	
	}

    public void RefreshValues()
    {
        if (GamePlayLineMessagesCtrl.Instance)
        {
            GamePlayLineMessagesCtrl.Instance.HideAllForce();
        }

        if (GameOverBackEffect)
        {
            GameOverBackEffect.enabled = true;
            GameOverBackEffect.ResetToBeginning();
        }
    }

    public void OnClickedMainMenu()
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
    }
    public void OnClickedMoreGames()
    {
        if(MoreGamesCtrl.Instance)
        {
            MoreGamesCtrl.Instance.More();
        }
    }

    public void OnClickedRetryLevel()
    {
        // The level restart comes first, and the ad check follows it; the retry path does not
        // depend on WndCtrl.
        GamemodeManager.Instance.RestartLevel();

        if (GamemodeManager.Instance.IntScheduled && AdMob_Manager.Instance.IntIsReady)
        {
            AdMob_Manager.Instance.ShowInterstitial();
            GamemodeManager.Instance.IntScheduled = false;
        }
    }
}
