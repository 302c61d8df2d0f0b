/*
 * Routes ad requests to PRISATORGameJUCall, showing interstitials and rewarded videos by passing a
 * placement key to its showads method. For rewarded video, a result callback is registered first
 * and then the ad is shown, so the boolean result is mapped onto the caller's completed or failed
 * event. The ad-closed handlers only set flags, and Update polls the interstitial flag each frame,
 * clearing it before invoking the stored event.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using SimpleJSON;
using GoogleMobileAds.Api;

public class GOAD : MonoBehaviour
{
	InterstitialAd interstitial;
	RewardBasedVideoAd rewardBasedVideo;
	float lastTimeShowAd;
	UnityEvent onRewardCompleted;
	UnityEvent onRewardFailed;
	UnityEvent onIntersitialClosed;
    bool rewardDone = false;
    bool rewardClosed = false;
    bool interstialClosed = false;

	private string getURL = "https://s3.amazonaws.com/example-bucket/com.example.game.android.txt";
	private string appId = "YOUR_ADMOB_APP_ID";
	private string intersitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
	private string rewardedId = "YOUR_ADMOB_REWARDED_ID";

	private float TimeShowAd{
		get{
			// Read from PlayerPrefs under "TimeShowAd", giving 60 when nothing has been saved.
			return PlayerPrefs.GetFloat ("TimeShowAd", 60);
		}
		set{
			PlayerPrefs.SetFloat ("TimeShowAd",value);
		}
	}
	void Start(){
		Init ();
	}
	void LoadAdsConfig(string url, System.Action<string> callback){
	}
	private IEnumerator loadFileFromURL(string url, System.Action<WWW> callback){
		yield break;
	}

	void Init(){
		PRISATORGameJUCall.GetInstance().logi("GOAD Init");
	}

	void LoadInterstial(){

	}
	void Interstitial_OnAdClosed(object sender, EventArgs e){
        interstialClosed = true;	
	}


	void LoadRewarded(){
		
	}
		 
	void RewardBasedVideo_OnAdRewarded(object sender, Reward e){
        rewardDone = true;
	}
	void RewardBasedVideo_OnAdClosed(object sender, EventArgs e){
		rewardClosed = true;
	}

	public void ShowInterstial(UnityEvent onClosed){
		PRISATORGameJUCall.GetInstance ().showads ("gameininline", "GOAD ShowInterstial");
	}
	public void ShowRewarded(UnityEvent onCompleted, UnityEvent onFailed){
		onRewardCompleted = onCompleted;
		onRewardFailed = onFailed;
		// Registered before showads so the handler is in place when the video reports back: true
		// invokes onCompleted, and false invokes onFailed.
		PRISATORGameJUCall.GetInstance ().setRewardVideoAdSuccessEvent (delegate(bool issuccess){
			if (issuccess == true) {
				onCompleted.Invoke ();
			} else {
				onFailed.Invoke ();
			}
		});
		PRISATORGameJUCall.GetInstance ().showads ("videorewardads", "GOAD ShowRewarded");
	}

	public bool IsRewardedReady(){
		return true;
	}
	void Update(){
        if (interstialClosed) {
            // Reset before invoking so that one close fires the event only once.
            interstialClosed = false;
            if (onIntersitialClosed != null)
            {
                onIntersitialClosed.Invoke();
            }
        }
	}
}
