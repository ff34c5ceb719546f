// Stand-in for the ad service: there is no ad network here, so no interstitial is ever loaded;
// it is ready only when a caller sets IntIsReady, and showing one prints a line.
using UnityEngine;

public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance;

    public bool IntIsReady = false;

    public void ShowInterstitial()
    {
        Debug.Log("AdMob_Manager: interstitial shown");
    }

    void Awake()
    {
        Instance = this;
    }
}
