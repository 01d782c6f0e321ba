// Stand-ins for the ad, sign-in and billing services, which are not rebuilt here: the AppLovin and
// AdMob (GoogleMobileAds) ad SDKs, Google Play Games sign-in and leaderboards, and the SmartIAP
// billing plug-in. Each prints what it does instead of showing anything.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Ad SDK stand-in: a preload always fills unless a test set failures; events reach the listener
/// object's onAppLovinEventReceived through SendMessage on the next frame.
/// </summary>
public static class AppLovin
{
	public static int failures;
	static string listener;
	static bool preloaded;

	public static void InitializeSdk() { preloaded = false; Debug.Log("AppLovin: SDK initialized"); }
	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
	public static bool HasPreloadedInterstitial() { return preloaded; }

	public static void PreloadInterstitial()
	{
		preloaded = failures <= 0;
		failures--;
		Event(preloaded ? "LOADEDINTER" : "LOADINTERFAILED");
	}

	public static void ShowInterstitial()
	{
		if (!preloaded) return;
		preloaded = false;
		Debug.Log("AppLovin: interstitial shown");
		Event("DISPLAYEDINTER");
		Event("HIDDENINTER");
	}

	static void Event(string name)
	{
		Engine.posted.Add(() => {
			GameObject target = GameObject.Find(listener);
			if (target) target.SendMessage("onAppLovinEventReceived", name);
		});
	}
}

/// <summary>
/// Billing stand-in. It takes no payment: a purchase is refused and a restore finds nothing, except
/// for a sku that a test's own call to MarkPaid marked. Purchases and restores are both reported
/// through PurchaseSucceeded.
/// </summary>
public class SmartIAP
{
	static SmartIAP instance;
	static List<string> paid;

	public event Action<string> PurchaseSucceeded;

	public static SmartIAP Instance() { return instance ?? (instance = new SmartIAP()); }

	public static void MarkPaid(string sku) { (paid ?? (paid = new List<string>())).Add(sku); }

	public void Purchase(string sku)
	{
		if (paid == null || !paid.Contains(sku)) {
			Debug.Log("SmartIAP: purchase of " + sku + " refused, not paid");
			return;
		}
		Debug.Log("SmartIAP: " + sku + " purchased");
		PurchaseSucceeded?.Invoke(sku);
	}

	public void RestoreCompletedTransactions()
	{
		Debug.Log("SmartIAP: restoring " + (paid == null ? 0 : paid.Count) + " purchases");
		foreach (string sku in paid ?? new List<string>()) PurchaseSucceeded?.Invoke(sku);
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	/// <summary>
	/// Ad SDK stand-in: a load fills unless a test set failures; Show prints and closes at once.
	/// </summary>
	public class InterstitialAd
	{
		public static int failures;
		string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public bool IsLoaded() { return loaded; }

		public void LoadAd(AdRequest request)
		{
			loaded = failures-- <= 0;
			if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
		}

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("AdMob: interstitial " + adUnitId + " shown");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}
}

namespace GooglePlayGames
{
	/// <summary>
	/// Sign-in service stand-in: the local player signs in unless a test set failures; reported
	/// scores are kept, the best per leaderboard, and ShowLeaderboardUI prints them.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static int failures;
		static Dictionary<string, long> best;
		bool authenticated;

		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = failures-- <= 0;
			Debug.Log(authenticated ? "PlayGames: signed in as LocalPlayer" : "PlayGames: sign-in failed");
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated) {
				if (best == null) best = new Dictionary<string, long>();
				best[board] = best.TryGetValue(board, out long old) ? Math.Max(old, score) : score;
			}
			callback(authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("PlayGames: leaderboards");
			foreach (KeyValuePair<string, long> board in best ?? new Dictionary<string, long>())
				Debug.Log("  " + board.Key + ": LocalPlayer " + board.Value);
		}
	}
}
