/*
 * Drives the whole game through the scene GameTest builds before each test. Do's commands click
 * named controls or screen points, hold keys, swipe, drag, pause and let game time pass. The
 * assertions then read singletons such as LevelManager and MyPlayer, the saved PlayerPrefs, the
 * drawn GUI and the lines the stubs print. Services are steered by the stubs' static knobs: the
 * failure counters and SmartIAP.MarkPaid. Restart relaunches on the same prefs file to check what
 * survives.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// One test for each thing the game offers a player or a caller, through the scene as the start builds it.
public class JobTests : GameTest
{
	/// <summary>
	/// The billing stub refuses these skus until SmartIAP.MarkPaid names them; after that, a
	/// purchase or a restore reports them through PurchaseSucceeded.
	/// </summary>
	const string NoAds = "com.teltevia.race2.removeads", Kids = "com.teltevia.race2.kidsmode";

	[Fact]
	public void TheGameStarts()
	{
		Assert.Contains("PlayGames: signed in as LocalPlayer", Log);
		Assert.Contains("AppLovin: SDK initialized", Log);
		Assert.True(AppLovin.HasPreloadedInterstitial());
		// Each test gets a fresh temporary prefs file, so one launch leaves the open counter at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("app_opencount"));
		Assert.True(Drawn("MainMenu_Start"));
		Assert.True(SoundManager.Instance.menuMusic.isPlaying);
	}

	[Fact]
	public void StartAGame()
	{
		Do("click MainMenu_Start");
		Assert.Equal(0, Plane.position.x);
		Assert.Equal(-1, Plane.position.y);
		// The click advances one engine step, so the plane has flown one step from z = -5, with x
		// and y still 0 and -1.
		Assert.Equal(-5 + MyPlayer.Instance.velocity * Engine.step, Plane.position.z, 3);
		Assert.Equal(Plane.position.z - 10, Camera.main.transform.position.z, 3);
		Assert.True(MyPlayer.Instance.engineSource.isPlaying);
		Assert.True(SoundManager.Instance.levelMusic.isPlaying && !SoundManager.Instance.menuMusic.isPlaying);
		Assert.Equal(30 - Engine.step, Level.checktime, 3);
		Assert.Equal("0", Text("Game_TXScore"));
		Assert.Equal("29", Text("Game_TXGas"));
		Assert.Equal(-20, All<RoadElement>().Where(r => r.isActive).Min(r => r.transform.position.z));
		Assert.Contains("Taldetra....RequestInterstitial", Log);
		Do("wait 1");
		// The AudioSource stub prints on every Play call, so a count of 1 after a second of flight
		// means the engine loop was started once, not restarted each frame.
		Assert.Equal(1, Count("Sound: engine plays"));
	}

	[Fact]
	public void SteerWithKeys()
	{
		Do("click MainMenu_Start", "key D", "wait 0.1");
		Level.checktime = 99;
		Assert.True(Plane.position.x > 0);
		Assert.True(Plane.rotation.z > 0);
		// One frame moves the plane at most step, so a held key leaves it between limit and one
		// step past it, which is the window each InRange below allows.
		float limit = MyPlayer.Instance.limit, step = MyPlayer.Instance.torqueAcceleration * Engine.step;
		Do("wait 2");
		Assert.InRange(Plane.position.x, limit, limit + step);
		Do("release D", "key LeftArrow", "wait 2");
		Assert.InRange(Plane.position.x, -limit - step, -limit);
		Do("release LeftArrow", "key RightArrow", "wait 0.1", "release RightArrow");
		Assert.True(Plane.position.x > -limit);
		Do("key A", "wait 2", "release A", "key UpArrow", "wait 2");
		Assert.InRange(Plane.position.x, -limit - step, -limit);
		Assert.InRange(Plane.position.y, limit, limit + step);
		Do("release UpArrow", "key DownArrow", "wait 2");
		Assert.InRange(Plane.position.y, -limit - step, -limit);
	}

	[Fact]
	public void SteerWithADragOrASwipe()
	{
		Do("click MainMenu_Start", "swipe 100 400 200 400");
		float swiped = Plane.position.x;
		Assert.Equal(5 * 0.5f * MyPlayer.Instance.torqueAcceleration * Engine.step, swiped, 3);
		Do("drag 200 400 100 400");
		// A 100-pixel swipe right moves the plane by five steps at half the torque acceleration.
		// Dragging the same 100 pixels back ends at -swiped, twice that distance, and neither
		// gesture changes the height.
		Assert.Equal(-swiped, Plane.position.x, 3);
		Assert.Equal(-1, Plane.position.y);
	}

	[Fact]
	public void Waves()
	{
		Do("click MainMenu_Start", "wait 0.9");
		Assert.DoesNotContain(All<GameElement>(), e => e.isActive);
		Do("wait 0.1");
		GameElement[] wave = All<GameElement>().Where(e => e.isActive).ToArray();
		Assert.NotEmpty(wave);
		float[] pointers = { -3, 3, 2, -3, 0, -1 };
		Assert.All(wave, e => {
			Assert.InRange(e.transform.position.z - Plane.position.z, 290, 300);
			Assert.Contains(e.transform.position.x, pointers);
			Assert.Contains(e.transform.position.y, pointers);
		});
		Enemy enemy = wave.OfType<Enemy>().First();
		PowerUp addOn = wave.OfType<PowerUp>().First();
		float enemyZ = enemy.transform.position.z, addOnZ = addOn.transform.position.z;
		Do("wait 2.9");
		Assert.Equal(enemyZ + enemy.speedAcceleration * 2.9f, enemy.transform.position.z, 1);
		Assert.Equal(addOnZ - addOn.speedAcceleration * 2.9f, addOn.transform.position.z, 1);
		// Times run 1.0 s to the first wave, 3.9 s with no second wave, and 4.1 s with one, so the
		// second wave comes between 3.9 and 4.1 seconds.
		Assert.Equal(wave.Length, All<GameElement>().Count(e => e.isActive));
		Do("wait 0.2");
		Assert.True(All<GameElement>().Count(e => e.isActive) > wave.Length);
		Level.checktime = 99;
		for (int i = 0; i < 60; i++) {
			Do("wait 0.2");
			// For twelve seconds, no active element may lie more than 3 units past the disabler
			// point, measured from the plane.
			Assert.DoesNotContain(All<GameElement>(), e => e.isActive && e.transform.position.z < Plane.position.z + LevelManager.disablerPoint - 3);
		}
	}

	[Fact]
	public void PickUps()
	{
		Do("click MainMenu_Start");
		// The add-on kind depends on how many CallAddOn calls came before: the 1st gives a coin,
		// the 7th a clock and the 15th a sack. The loops spend calls 2 to 6 and 8 to 14 off to the
		// side at x = 40.
		Level.CallAddOn(Ahead);
		Do("wait 0.1");
		Assert.Equal(25, Level.coin_count);
		Assert.Equal(new[] { "+25" }, Popups);
		Assert.Equal(0, Active("Coin"));
		Vector3 far = new Vector3(40, 0, 0);
		for (int i = 2; i < 7; i++) Level.CallAddOn(far);
		float time = Level.checktime;
		Level.CallAddOn(Ahead);
		Do("wait 0.1");
		// The clock adds 10 seconds while the 0.1 second wait spans three engine steps: time + 10
		// - 3 * step.
		Assert.Equal(time + 10 - 3 * Engine.step, Level.checktime, 3);
		Assert.Contains("+ 10 SEC", Popups);
		Assert.Equal(0, Active("Clock"));
		for (int i = 8; i < 15; i++) Level.CallAddOn(far);
		Level.CallAddOn(Ahead);
		Do("wait 0.1");
		Assert.Equal(125, Level.coin_count);
		Assert.Contains("+100", Popups);
		Assert.Equal(0, Active("Sack"));
	}

	[Fact]
	public void EnemyHit()
	{
		Do("click MainMenu_Start");
		Enemy enemy = All<Enemy>()[0];
		enemy.Activate(Ahead);
		float time = Level.checktime;
		Do("wait 0.1");
		// A hit costs 3 seconds beyond the wait's three steps, shows -3 SEC and deactivates the
		// enemy.
		Assert.Equal(time - 3 - 3 * Engine.step, Level.checktime, 3);
		Assert.Equal(new[] { "-3 SEC" }, Popups);
		Assert.False(enemy.isActive);
		Rigidbody wreck = All<RagDestruction>().Single().GetComponent<Rigidbody>();
		Assert.True(wreck.velocity.z > 0);
		Assert.Equal(30, Math.Abs(wreck.angularVelocity.y));
		Assert.Contains("Sound: crash plays", Log);
	}

	[Fact]
	public void CountdownAndGameOver()
	{
		Do("click MainMenu_Start", "wait 2");
		Level.coin_count = 150;
		// The 0.05 seconds left run out within the 0.1 second wait. The 150 coins are then kept as
		// lastScore, saved as score0 and reported.
		Level.checktime = 0.05f;
		Do("wait 0.1");
		Assert.Equal(LevelManager.LevelStates.GAMEOVER, Level.levelstate);
		Assert.Equal(100, Plane.position.x);
		Assert.DoesNotContain(All<GameElement>(), e => e.isActive);
		Assert.Equal(150, Preferences.Instance.lastScore);
		Assert.Equal(150, PlayerPrefs.GetInt("score0"));
		Assert.Contains("Reported score successfully", Log);
		Assert.Equal(1, Count("AppLovin: interstitial shown"));
		Assert.Equal("Your Score was 150", Text("GameOver_YouScoreTX"));
	}

	[Fact]
	public void PauseAndResume()
	{
		Do("click MainMenu_Start", "click Game_PauseButton");
		float time = Level.checktime;
		Do("wait 2");
		Assert.Equal(time, Level.checktime);
		Assert.DoesNotContain(All<GameElement>(), e => e.isActive);
		Assert.False(MyPlayer.Instance.engineSource.isPlaying);
		Assert.Equal(1, Count("AppLovin: interstitial shown"));
		Do("click Pause_FreeGames");
		Assert.Equal(2, Count("AppLovin: interstitial shown"));
		Do("click Pause_Play", "wait 1");
		Assert.True(Level.checktime < time - 0.9f);
		Assert.True(MyPlayer.Instance.engineSource.isPlaying);
		Do("pause");
		Assert.True(Drawn("Pause_Menu"));
		Do("click Pause_Menu");
		// timeScale multiplies the stub's deltaTime, so the menu must restore it to 1 or the next
		// game runs slowed or frozen.
		Assert.Equal(1, Time.timeScale);
		Assert.True(Drawn("MainMenu_Start"));
	}

	[Fact]
	public void ScoreScreen()
	{
		PlayTo(100);
		Do("click GameOver_toScore", "click Score_toMenu");
		PlayTo(300);
		Do("click GameOver_toScore");
		// Scores are listed highest first in three slots, with an empty slot showing 0, and they
		// come back from the prefs file after a relaunch.
		Assert.Equal("1 ... 300", Text("Score_Score1"));
		Assert.Equal("2 ... 100", Text("Score_Score2"));
		Assert.Equal("3 ... 0", Text("Score_Score3"));
		Do("click Score_toMenu");
		Assert.True(Drawn("MainMenu_Start"));
		Restart();
		Assert.Equal(new[] { 300, 100, 0 }, Preferences.Instance.score);
	}

	[Fact]
	public void Settings()
	{
		Do("click MainMenu_More", "click Settings_Music");
		Assert.False(SoundManager.Instance.menuMusic.isPlaying);
		Do("click Settings_Back");
		Restart();
		Assert.False(Preferences.Instance.musicEnabled);
		Assert.False(SoundManager.Instance.menuMusic.isPlaying);
		Do("click MainMenu_More", "click Settings_Music");
		Assert.True(SoundManager.Instance.menuMusic.isPlaying);
		Do("click Settings_Tutorial");
		Assert.True(Drawn("Tutorial_Back"));
		Do("click Tutorial_Back", "click Settings_Rate");
		Assert.True(Drawn("Rate_Background"));
		Do("click Rate_Later", "click Settings_RestorePurchases", "click MainMenu_DisableAds");
		Assert.Contains("SmartIAP: restoring 0 purchases", Log);
		Assert.Equal(1, Count("AppLovin: interstitial shown"));
	}

	[Fact]
	public void RatePrompt()
	{
		for (int i = 0; i < 4; i++) Restart();
		Assert.False(Drawn("Rate_Background"));
		PlayTo(0);
		Do("click GameOver_toScore");
		Assert.True(Drawn("Rate_Background"));
		Do("click Rate_Later");
		Assert.Equal(0, PlayerPrefs.GetInt("app_opencount"));
		Do("click Score_toMenu", "click MainMenu_More", "click Settings_Rate", "click Rate_Never");
		// After Rate_Never, six more launches neither prompt nor count, so app_opencount stays 0.
		for (int i = 0; i < 6; i++) Restart();
		Assert.False(Drawn("Rate_Background"));
		Assert.Equal(0, PlayerPrefs.GetInt("app_opencount"));
		Do("click MainMenu_More", "click Settings_Rate", "click Rate_Like");
		Assert.Contains("OpenURL: market://details?id=com.airplane.flight.race.simulator", Log);
		Do("click Settings_Rate", "click Rate_DontLike");
		Assert.Contains("OpenURL: mailto:support@renrara.example?subject=Report", Log);
	}

	[Fact]
	public void Purchases()
	{
		// Once the remove-ads sku is marked paid, clicking MainMenu_Settings buys it and hides
		// that button, which stays hidden after a relaunch.
		Do("click MainMenu_Settings", "click MainMenu_KidsOff");
		Assert.Equal(2, Count("refused, not paid"));
		Assert.True(Drawn("MainMenu_Settings") && Drawn("MainMenu_KidsOff"));
		SmartIAP.MarkPaid(NoAds);
		Do("click MainMenu_Settings");
		Assert.False(Drawn("MainMenu_Settings"));
		Restart();
		Assert.False(Drawn("MainMenu_Settings"));
		SmartIAP.MarkPaid(Kids);
		Do("click MainMenu_More", "click Settings_RestorePurchases", "click Settings_Back");
		Assert.True(Drawn("MainMenu_Kids"));
		Assert.False(Drawn("MainMenu_KidsOff"));
	}

	[Fact]
	public void KidsGame()
	{
		Assert.False(Drawn("MainMenu_Kids"));
		SmartIAP.MarkPaid(Kids);
		Do("click MainMenu_KidsOff", "click MainMenu_Kids");
		Assert.Equal(LevelManager.GameMode.KIDS, Level.gamemode);
		float time = Level.checktime;
		All<Enemy>()[0].Activate(Ahead);
		Do("wait 0.1");
		Assert.Single(All<RagDestruction>());
		// In kids mode a hit still wrecks the enemy but shows no popup and costs no time beyond
		// the wait's three steps.
		Assert.Equal(time - 3 * Engine.step, Level.checktime, 3);
		Assert.Empty(Popups);
	}

	[Fact]
	public void Leaderboard()
	{
		PlayTo(120);
		Do("click GameOver_toScore", "click Score_toMenu", "click MainMenu_GameCenter");
		Assert.Contains("YOUR_LEADERBOARD_ID: LocalPlayer 120", Log);
		// The setup takes effect before the relaunch signs in. The stub's failures-- <= 0 test
		// fails once with 1 and leaves 0, so the next sign-in succeeds.
		Restart(() => PlayGamesPlatform.failures = 1);
		Assert.Contains("PlayGames: sign-in failed", Log);
		MasterCenter_IOS.Instance.GameCenter();
		// The first GameCenter call finds nobody signed in and signs in again. Across both calls,
		// the board is shown once more.
		Assert.Equal(2, Count("signed in as LocalPlayer"));
		MasterCenter_IOS.Instance.GameCenter();
		Assert.Equal(2, Count("PlayGames: leaderboards"));
	}

	[Fact]
	public void Ads()
	{
		MasterCenter_IOS ads = MasterCenter_IOS.Instance;
		ads.ShowApplovin();
		Do("wait 0.1");
		Assert.Equal(1, Count("AppLovin: interstitial shown"));
		Assert.True(AppLovin.HasPreloadedInterstitial());
		// Each preload lowers the counter and fills only at or below 0, so 1000 failures leave
		// AppLovin empty for the rest of the test and the game loads AdMob instead.
		AppLovin.failures = 1000;
		ads.ShowApplovin();
		Do("wait 0.1");
		Assert.False(AppLovin.HasPreloadedInterstitial());
		Assert.Contains("Taldetra....AdmobAdLoaded", Log);
		ads.ShowApplovin();
		Assert.Contains("AdMob: interstitial YOUR_GAMEOVER_AD_UNIT_ID shown", Log);
		InterstitialAd.failures = 1000;
		Do("wait 0.1");
		// With AdMob failing too, a show that finds neither network ready logs one more
		// RequestInterstitial.
		int requests = Count("RequestInterstitial");
		ads.ShowApplovin();
		Assert.Equal(requests + 1, Count("RequestInterstitial"));
		InterstitialAd.failures = 0;
		ads.AdmobLoadStartAd();
		ads.AdmobShowAd();
		Assert.Contains("AdMob: interstitial YOUR_START_AD_UNIT_ID shown", Log);
	}

	[Fact]
	public void Road()
	{
		Do("click MainMenu_Start", "wait 5");
		RoadElement[] road = All<RoadElement>();
		float[] laid = road.Where(r => r.isActive).Select(r => r.transform.position.z).OrderBy(z => z).ToArray();
		// After five seconds, the laid tiles run in 40-unit steps with no gap. The nearest is not
		// yet past the disabler point, and the farthest is within one tile of ahead. Fewer tile
		// objects exist than tiles laid from z = -20, so tiles are reused.
		Assert.True(laid[0] + RoadController.disablerPoint >= Plane.position.z);
		Assert.True(laid.Last() >= Plane.position.z + RoadController.Instance.ahead - 40);
		Assert.Equal(40 * (laid.Length - 1), laid.Last() - laid[0]);
		Assert.True(road.Length < (laid.Last() + 20) / 40);
		Level.checktime = 0;
		Do("wait 0.1");
		Assert.DoesNotContain(road, r => r.isActive || r.mesh.enabled);
		Do("click GameOver_toScore", "click Score_toMenu", "click MainMenu_Start");
		Assert.Equal(-20, road.Where(r => r.isActive).Min(r => r.transform.position.z));
		Assert.Equal(road.Length, All<RoadElement>().Length);
	}

	[Fact]
	public void CameraAndPopups()
	{
		Do("click MainMenu_Start");
		Level.CallAddOn(Ahead);
		Do("wait 0.1");
		Assert.Equal(Plane.position.z + CameraFollow.Instance.distance, Camera.main.transform.position.z, 3);
		GUIText popup = All<GUIText>().Single();
		Assert.Equal(0.5f, popup.transform.position.x);
		Assert.InRange(popup.transform.position.y, 0.1f, 0.45f);
		Assert.Equal(20, popup.fontSize);
		Do("wait 0.2");
		// A popup is gone 0.2 seconds later, and the pause command clears one that is still
		// showing.
		Assert.Empty(Popups);
		Level.CallAddOn(Ahead);
		Do("wait 0.1", "pause");
		Assert.Empty(Popups);
	}

	class Panel : MonoBehaviour
	{
		public Action draw;
		void OnGUI() { draw(); }
	}

	/// <summary>
	/// Places each widget by its upper-left corner at (x, 950), and gives it a 100 by 40 style when
	/// its type has a GS field. The checks below see this drawn at half scale: x 400 at 200, y 950
	/// at 475.
	/// </summary>
	static T Widget<T>(T widget, float x, string style) where T : UIBase
	{
		widget.pivotmode = UIBase.PivotMode.Upper_Left;
		widget.Position = new Vector2(x, 950);
		typeof(T).GetField("GS")?.SetValue(widget, Style(style));
		return widget;
	}

	[Fact]
	public void WidgetLibrary()
	{
		GUISkin skin = new GUISkin { box = Style("skin box"), button = Style("skin button"), toggle = Style("skin toggle") };
		UIAutoButton button = Widget(new UIAutoButton(), 0, "button");
		UIAutoToggle toggle = Widget(new UIAutoToggle(), 100, "toggle");
		UIAutoRatio ratio = Widget(new UIAutoRatio { ratios = new[] { Widget(new UIAutoToggle(), 200, ""), Widget(new UIAutoToggle(), 300, "") } }, 0, "ratio");
		UIAutoArrayBox array = Widget(new UIAutoArrayBox { GSN = new[] { Style("first"), Style("second") } }, 400, "");
		UIAutoText text = Widget(new UIAutoText { size = 40 }, 500, "text");
		UISkinButton skinButton = Widget(new UISkinButton { guiskin = skin }, 0, "");
		UISkinToggle skinToggle = Widget(new UISkinToggle { guiskin = skin }, 100, "");
		UISkinRatio skinRatio = Widget(new UISkinRatio { guiskin = skin, ratios = new[] { Widget(new UISkinToggle(), 200, ""), Widget(new UISkinToggle(), 300, "") } }, 0, "");
		UISkinBox skinBox = Widget(new UISkinBox { guiskin = skin }, 400, "");
		bool auto = true, clicked = false, on = false, skinOn = false;
		Action[] calcule = { button.Calcule, toggle.Calcule, ratio.Calcule, array.Calcule, text.Calcule, skinButton.Calcule, skinToggle.Calcule, skinRatio.Calcule, skinBox.Calcule };
		foreach (Action c in calcule) c();
		new GameObject("Panel").AddComponent<Panel>().draw = () => {
			if (auto) {
				clicked |= button.Draw();
				toggle.Draw(ref on);
				ratio.DrawRatios();
				array.Draw();
				text.DrawText("hello");
			} else {
				clicked |= skinButton.Draw();
				skinToggle.Draw(ref skinOn);
				skinRatio.DrawRatios();
				skinBox.Draw();
			}
		};
		// At half scale the row spans y 475 to 495. Clicking x 10 hits the button (0 to 50), 60
		// the toggle (50 to 100) and 160 the ratio's second toggle (150 to 200), so selected
		// becomes 1.
		Do("click 10 480", "click 60 480", "click 160 480");
		Assert.True(clicked && on);
		Assert.Equal(1, ratio.selected);
		array.Add(1);
		Do("wait 0.1");
		Assert.Contains(GUI.drawn, c => c.name == "second" && c.rect.x == 200);
		Assert.Contains(GUI.drawn, c => c.name == "text" && c.text == "hello");
		Assert.Equal(20, text.GS.fontSize);
		auto = false;
		clicked = false;
		Do("click 10 480", "click 60 480", "click 160 480");
		Assert.True(clicked && skinOn);
		Assert.Equal(1, skinRatio.selected);
		// Only the skin widgets' pass is in GUI.drawn now. The ratio's toggles, built without a
		// guiskin, still draw with the skin's toggle style, and GUI.skin is left null.
		Assert.Equal(new[] { "skin button", "skin toggle", "skin toggle", "skin toggle", "skin box" }, GUI.drawn.Where(c => c.rect.y == 475).Select(c => c.name));
		Assert.Null(GUI.skin);
	}

	[Fact]
	public void CurrencyAndCostUnlocks()
	{
		InternalCurrency gems = new InternalCurrency("gems");
		gems.Add(30);
		// A subtraction larger than the balance fails and takes nothing, so 30 - 10 leaves 20,
		// which RefreshData reads back after the relaunch.
		Assert.False(gems.Sub(40));
		Assert.True(gems.Sub(10));
		Restart();
		gems = new InternalCurrency("gems");
		gems.RefreshData();
		Assert.Equal(20, gems.Current);
		StaticProduct wings = new StaticProduct("wings", 50);
		Assert.False(wings.TryUnlock(49) || wings.E_buyed);
		Assert.True(wings.TryUnlock(50) && wings.E_buyed);
	}

	[Fact]
	public void InputHelpers()
	{
		InputManager input = InputManager.Instance;
		Assert.False(input.GetAnyTouch());
		Input.SetKey(KeyCode.Return, true);
		Assert.True(input.GetAnyTouch());
		Input.acceleration = new Vector3(0.3f, 0, 0);
		Assert.Equal(0.3f, input.GetAccelerometer());
		Application.platform = RuntimePlatform.OSXEditor;
		Assert.Equal(0, input.GetAccelerometer());
	}

	[Fact]
	public void DamagingAnEnemy()
	{
		Enemy enemy = All<Enemy>()[0];
		enemy.Activate(new Vector3(0, 0, 200));
		// 20 damage leaves the enemy in play; 40 in total destroys it, paying 25 coins with a +25p
		// popup.
		enemy.ApplyDamage(20);
		Assert.Equal(0, Level.coin_count);
		enemy.ApplyDamage(10);
		enemy.ApplyDamage(10);
		Assert.Equal(25, Level.coin_count);
		Assert.Equal(new[] { "+25p" }, Popups);
		Assert.False(enemy.isActive);
	}

	[Fact]
	public void OneShotSounds()
	{
		Do("click MainMenu_Start");
		All<Enemy>()[0].Activate(Ahead);
		Do("wait 0.1");
		// Each crash adds a one-shot sound player at volume 0.5, or 0 with effects off, and every
		// player is gone 1.5 seconds later.
		Assert.Equal(0.5f, All<FXPlayer>().Single().sound.volume);
		Preferences.Instance.fxEnabled = false;
		All<Enemy>()[1].Activate(Ahead);
		Do("wait 0.1");
		Assert.Equal(new[] { 0.5f, 0 }, All<FXPlayer>().Select(f => f.sound.volume));
		Do("wait 1.5");
		Assert.Empty(All<FXPlayer>());
	}
}
