/*
 * Polls once per second from Start and makes the button on this object interactable only while
 * Appodeal reports that a rewarded video can be shown.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;

public class AppodealRewardButton : MonoBehaviour {

    Button rewardButton;

	        // Use this for initialization
	void Start () {
        rewardButton = GetComponent<Button>();
        InvokeRepeating("CheckRewardActivity",0f,1f);
    }

    void CheckRewardActivity()
    {
        rewardButton.interactable = Appodeal.canShow(Appodeal.REWARDED_VIDEO);
    }
}
