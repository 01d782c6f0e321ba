/*
 * Persistent singleton that signs in to Google Play Games for leaderboards, reports scores, and
 * manages interstitial ads from AppLovin, with AdMob as the fallback. Awake keeps the first
 * instance across scene loads and destroys later copies, and the static Init flag makes the
 * sign-in at startup run once per process. Each ad entry point first checks the no-ads purchase on
 * MasterCenter_StoreKit.Instance, so that singleton must exist before they are called.
 * AdmobLoadStartAd is the exception, because it waits for the store. A failed AppLovin load leads
 * to requesting the AdMob game-over ad instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class MasterCenter_IOS : MonoBehaviour {

	private static MasterCenter_IOS master;

	public static MasterCenter_IOS Instance {
		get {
			return master;
		}
	}

	internal bool isAuthenticated = false;
	public static bool Init = false;
	/// <summary>
	/// Static toggle, so ShowAd shows an ad only on every other call across all instances.
	/// </summary>
	static int AdShow = 0;

	InterstitialAd interstitial;
	static System.Action<bool> pd;
	string leaderboardIdAndroid = "YOUR_LEADERBOARD_ID";
 	string URL_RATE = "market://details?id=com.airplane.flight.race.simulator";


	void Awake() {

		Debug.Log ("Taldetra....Awake");
		if (master != null) {
			Destroy(this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);
		master = this;
		Inializate ();
	}

	void Inializate(){

		Debug.Log ("Taldetra....Inializate");
		if (!Init) {
			Init = true;
			InitializeLB ();
		}
		AppLovin.InitializeSdk ();
		// The listener is given by name as a string; onAppLovinEventReceived below parses the
		// event strings it receives.
		AppLovin.SetUnityAdListener("MasterCenter_IOS");

	}

	void Start () {
		Debug.Log ("Taldetra....Start");
		AppLovin.PreloadInterstitial ();
	}

	void InitializeLB()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			if (success)
				isAuthenticated = true;
		});
	}

	/// <summary>
	/// Replaces any earlier AdMob interstitial: its handlers are removed and the old ad destroyed
	/// before the new one is built and wired. This keeps each handler attached to one live ad at a
	/// time.
	/// </summary>
	void RequestInterstitial(string ID,bool isStart)
	{
		Debug.Log ("Taldetra....RequestInterstitial");
		if(interstitial != null){
			interstitial.OnAdFailedToLoad -= new System.EventHandler<AdFailedToLoadEventArgs>(this.FailedToLoadAdmobInterstitial);
			interstitial.OnAdClosed -= new System.EventHandler<System.EventArgs> (this.ClosedAdmobInterstitial);
			interstitial.OnAdLoaded -= new System.EventHandler<System.EventArgs> (this.AdmobAdLoaded);

			interstitial.Destroy ();
		}

		interstitial = new InterstitialAd(ID);

		interstitial.OnAdFailedToLoad += new System.EventHandler<AdFailedToLoadEventArgs>(this.FailedToLoadAdmobInterstitial);
		interstitial.OnAdClosed += new System.EventHandler<System.EventArgs> (this.ClosedAdmobInterstitial);
		interstitial.OnAdLoaded += new System.EventHandler<System.EventArgs> (this.AdmobAdLoaded);

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	/// <summary>
	/// Matches event names by substring, except the load failure, which must match exactly. A
	/// hidden interstitial queues the next AppLovin preload, and a failed load falls back to
	/// requesting the AdMob game-over ad.
	/// </summary>
	void onAppLovinEventReceived(string ev){
		if (ev.Contains ("DISPLAYEDINTER")) {

		} else if (ev.Contains ("HIDDENINTER")) {
			AppLovin.PreloadInterstitial ();
		} else if (ev.Contains ("LOADEDINTER")) {
		} else if (ev.Equals ("LOADINTERFAILED")) {
			AdmobLoadGameOverAd();
		}
	}

	public void FailedToLoadAdmobInterstitial(object sender, AdFailedToLoadEventArgs s){
		Debug.Log ("Taldetra....FailedToLoadAdmobInterstitial");
	}
	public void ClosedAdmobInterstitial(object sender, System.EventArgs a){
		Debug.Log ("Taldetra....ClosedAdmobInterstitial");
	}
	public void AdmobAdLoaded(object sender, System.EventArgs a){
		Debug.Log ("Taldetra....AdmobAdLoaded");
	}

	public void AdmobShowAd(){
		Debug.Log ("Taldetra....AdmobShowAd");
		if (!MasterCenter_StoreKit.Instance.SKU_NoAds.E_buyed) {
			Debug.Log (interstitial);
			// interstitial is only assigned in RequestInterstitial, so one of the AdMob load
			// methods must have run before this.
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				AdmobLoadGameOverAd ();
			}
		}
	}

	public void AdmobLoadStartAd(){
		StartCoroutine ("AdmobLoadStartAdWait");
	}
	
	IEnumerator AdmobLoadStartAdWait(){
		// Yields one frame at a time until the store singleton exists, because the no-ads check
		// below reads it.
		while(MasterCenter_StoreKit.Instance == null) {
			yield return 0;
		}

		if (!MasterCenter_StoreKit.Instance.SKU_NoAds.E_buyed) {
			RequestInterstitial ("YOUR_START_AD_UNIT_ID", true);
		}
	}

	public void AdmobLoadGameOverAd(){
		if (!MasterCenter_StoreKit.Instance.SKU_NoAds.E_buyed) {
			RequestInterstitial ("YOUR_GAMEOVER_AD_UNIT_ID",false);
			if (!AppLovin.HasPreloadedInterstitial ()) {
				AppLovin.PreloadInterstitial ();
			}
		}
	}

	public void ShowAd() {
		if (!MasterCenter_StoreKit.Instance.SKU_NoAds.E_buyed) {
			// Example: calls one, two and three give show, skip, show, because each call flips the
			// counter between 0 and 1.
			if (AdShow == 0) {
				AdShow = 1;
				ShowApplovin ();
			} else {
				AdShow = 0;
			}
		}
	}

	public void ShowApplovin() {
		if (!MasterCenter_StoreKit.Instance.SKU_NoAds.E_buyed) {
			// When AppLovin has nothing ready, it queues another AppLovin preload for later and
			// shows an AdMob interstitial now.
			if (AppLovin.HasPreloadedInterstitial ()) {
				AppLovin.ShowInterstitial ();
			} else {
				AppLovin.PreloadInterstitial ();
				AdmobShowAd();
			}
		}
	}

	public void MoreGamesPage() {
		ShowApplovin();
	}

	public void RateIt(){
		Application.OpenURL(URL_RATE);
	}

	public void Leaderboard_Publish(float score){

		if(isAuthenticated){
			// The float score is truncated toward zero, e.g. 123.9 is reported as 123.
			Social.ReportScore((int)score,leaderboardIdAndroid, (bool success) => {
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		}
	}

	public void Leaderboard_ShowLeaderboard(){
		Social.ShowLeaderboardUI();	
    }

	/// <summary>
	/// Shows the leaderboard once signed in; otherwise it only starts another sign-in, and the
	/// player has to call again after it succeeds.
	/// </summary>
	public void GameCenter(){
		if(isAuthenticated){
			Social.ShowLeaderboardUI();
		}else{
			InitializeLB();
		}
	}
}
