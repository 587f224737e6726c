/*
 * Keeps a single persistent-looking ad controller that starts the Appodeal SDK for interstitial
 * and rewarded-video ads. A repeating timer shows an interstitial every adsFrequency seconds, but
 * only while the scene with build index 0 is active. The static show methods either display a
 * loaded ad or ask the SDK to cache one for a later call. When a non-skippable video closes, the
 * player is paid in either the main menu or the running game, and a reward counter is saved in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using GateDefence.Managers.UI;

public class AppodealAdsController : MonoBehaviour,INonSkippableVideoAdListener
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances destroy their own GameObject.
    /// </summary>
    public static AppodealAdsController instance;
    /// <summary>
    /// Count of paid rewards, mirrored under the "UnlockRewardAchievement" PlayerPrefs key on every
    /// increment.
    /// </summary>
    private int unlockRewardAchievement;

    const string APP_KEY_ID = "YOUR_APPODEAL_APP_KEY";

    [SerializeField]
    private int adsFrequency = 30;

    [SerializeField]
    private int reward = 100;   

    private void Awake()
    {
        if (!instance)
        {
            unlockRewardAchievement = PlayerPrefs.GetInt("UnlockRewardAchievement",0);
            instance = this;
            Appodeal.disableLocationPermissionCheck();
            Appodeal.initialize(APP_KEY_ID, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
            Appodeal.setNonSkippableVideoCallbacks(this);
        }
        else
        {
            Destroy(gameObject);
        }
        
        // Runs for every instance, including one just scheduled for destruction, so the saved
        // count is always reloaded.
        if(PlayerPrefs.HasKey("UnlockRewardAchievement"))
        {
            unlockRewardAchievement = PlayerPrefs.GetInt("UnlockRewardAchievement");
        }

        
            // The first call happens immediately, then repeats every adsFrequency seconds; for
            // example, 30 gives a check at 0, 30, 60 seconds and so on.
            InvokeRepeating("CheekIntersitial",0,adsFrequency);
    }

    public void CheekIntersitial()
    {
        if(SceneManager.GetActiveScene().buildIndex == 0)
        {
            ShowIntersitial();
        }
    }

    public void ShowReward()
    {
        StaticShowReward();
    }

    public void ShowIntersitial()
    {        
        StaticShowIntersitial();
    }

    public static void StaticShowIntersitial()
    {
        // When nothing is loaded, this call shows nothing and only starts caching, so a later call
        // may succeed.
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
        else
        {
            Appodeal.cache(Appodeal.INTERSTITIAL);
        }
    }

    public static void StaticShowReward()
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        else
        {
            Appodeal.cache(Appodeal.REWARDED_VIDEO);
        }
    }


    public void onNonSkippableVideoLoaded()
    {
    }

    public void onNonSkippableVideoFailedToLoad()
    {
    }

    public void onNonSkippableVideoShown()
    {
        
    }

    public void onNonSkippableVideoFinished()
    {
        
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
        // Main-menu payout uses the serialized reward amount and saves and refreshes the menu data
        // right away.
        if (finished && MainMenuInfo.instance)
        {
            MainMenuInfo.instance.PlayerInfo.Money += reward;
            MainMenuInfo.instance.SaveData();
            MainMenuInfo.instance.UpdateInfo();
            unlockRewardAchievement++;
            PlayerPrefs.SetInt("UnlockRewardAchievement", unlockRewardAchievement);
        }
        else if (GateDefence.Managers.GameManager.instance != null)
        {
            // Reached whenever the first branch fails, meaning the video was not finished or there
            // is no main-menu info, and a game manager exists; the local player then gets a flat
            // 300 and the counter still increases.
            GateDefence.Managers.GameManager.instance.FindPlayer(true).Money += 300;

            unlockRewardAchievement++;
            PlayerPrefs.SetInt("UnlockRewardAchievement", unlockRewardAchievement);
        }
    }
}
