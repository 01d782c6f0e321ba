/*
 * Checks the game's rules one at a time against the shared GameTest harness: add-on spawning and
 * pooling, enemy pattern choice, spawn timing, the clock cap, swipe steering, touch hit-testing,
 * UI layout, array boxes, the score table, product validation, interstitial frequency and app
 * pausing. Tests drive the game through Level, scripted Do commands or the singletons, then read
 * the result back through Active, All, Count and Log. Tests that need a running game first click
 * MainMenu_Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the features in JobTests rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void AddOnsComeAsCoinsWithAClockAt7And14AndASackAt15ThenRestart()
	{
		Vector3 far = new Vector3(40, 0, 0);
		string got = "";
		// Each call adds one letter: T if an extra Clock became active, S if an extra Sack did,
		// else c. The expected string puts clocks at calls 7 and 14 and a sack at 15, and call 16
		// gives a plain coin again.
		for (int i = 1; i <= 16; i++) {
			int clocks = Active("Clock"), sacks = Active("Sack");
			Level.CallAddOn(far);
			got += Active("Clock") > clocks ? "T" : Active("Sack") > sacks ? "S" : "c";
		}
		Assert.Equal("ccccccTccccccTSc", got);
	}

	[Fact]
	public void PoolsReuseAFreeElementBeforeGrowing()
	{
		// Three coins are spawned, then the middle one is freed, so the next call must reactivate
		// that same object without creating a new one.
		for (int i = 0; i < 3; i++) Level.CallAddOn(new Vector3(40, 0, 0));
		PowerUp[] coins = All<PowerUp>().Where(p => p.gameObject.name == "Coin").ToArray();
		Assert.All(coins, c => Assert.True(c.isActive));
		coins[1].Deactivate();
		Level.CallAddOn(new Vector3(40, 0, 0));
		Assert.True(coins[1].isActive);
		Assert.Equal(3, All<PowerUp>().Count(p => p.gameObject.name == "Coin"));
		// With no free coin left, the pool has to grow to a fourth.
		Level.CallAddOn(new Vector3(40, 0, 0));
		Assert.Equal(4, Active("Coin"));
	}

	[Fact]
	public void NoPatternComesTwiceInARow()
	{
		Do("click MainMenu_Start");
		List<string> patterns = new List<string>();
		for (int i = 0; i < 40; i++) {
			// Clearing every enemy first means only the enemies of the new pattern are active and
			// recorded.
			foreach (Enemy e in All<Enemy>()) e.Deactivate();
			Level.CreateArray();
			// Sorting the positions makes the signature independent of the order enemies are
			// activated in.
			patterns.Add(string.Join(" ", All<Enemy>().Where(e => e.isActive).Select(e => e.transform.position.ToString()).OrderBy(p => p)));
		}
		// More than two distinct patterns rules out passing by flipping between just two.
		Assert.True(patterns.Distinct().Count() > 2);
		for (int i = 1; i < patterns.Count; i++) Assert.NotEqual(patterns[i - 1], patterns[i]);
	}

	[Fact]
	public void SpawnTimerShrinksInStepsOf25Coins()
	{
		Do("click MainMenu_Start");
		// Coin counts of 0, 24, 25, 49 and 100 give 3, 3, 2.619, 2.619 and 2.115, so the timer is
		// flat within a block of 25 and drops at each block edge.
		float[] timers = new[] { 0, 24, 25, 49, 100 }.Select(coins => {
			Level.coin_count = coins;
			Level.CreateArray();
			return Level.spawntimer;
		}).ToArray();
		Assert.Equal(new[] { 3, 3, 2.619f, 2.619f, 2.115f }, timers.Select(t => (float)System.Math.Round(t, 3)));
	}

	[Fact]
	public void ClocksStopAt45AndOneMoreComesWhenTimeFallsTo3()
	{
		Do("click MainMenu_Start");
		// A clock at 40 would pass 45, so the result shows the cap.
		Level.checktime = 40;
		MyPlayer.Instance.AddClock(Ahead);
		Assert.Equal(45, Level.checktime);
		// Starting just above 3, half a second of play takes the time below 3, which has to spawn
		// exactly one clock 250 to 300 ahead of the plane on z.
		Level.checktime = 3.05f;
		Do("wait 0.5");
		Assert.Equal(1, Active("Clock"));
		Assert.InRange(All<PowerUp>().Single(p => p.isActive).transform.position.z - Plane.position.z, 250, 300);
	}

	[Fact]
	public void SwipesSteerInEightSectorsAndNear360FoldsIntoSector0()
	{
		Do("click MainMenu_Start");
		// A high time keeps the run from ending during the swipes.
		Level.checktime = 99;
		// GUI directions (y down) and the plane's move they give.
		int[,] ways = { { 1, 0, 1, 0 }, { 1, -1, 1, 1 }, { 0, -1, 0, 1 }, { -1, -1, -1, 1 }, { -1, 0, -1, 0 }, { -1, 1, -1, -1 }, { 0, 1, 0, -1 }, { 1, 1, 1, -1 } };
		for (int i = 0; i < 8; i++) {
			Vector3 before = Plane.position;
			// Each swipe is 50 pixels from (160, 400). For example, the row {1, -1, 1, 1} is up
			// and to the right on screen and must move the plane right and up, because GUI y grows
			// downward.
			Do("swipe 160 400 " + (160 + 50 * ways[i, 0]) + " " + (400 + 50 * ways[i, 1]));
			Assert.Equal(ways[i, 2], System.Math.Sign(Plane.position.x - before.x));
			Assert.Equal(ways[i, 3], System.Math.Sign(Plane.position.y - before.y));
		}
		float x = Plane.position.x, y = Plane.position.y;
		// This swipe is mostly leftward with a small vertical part, and it must move the plane
		// along x only.
		Do("swipe 200 400 100 383");
		Assert.True(Plane.position.x < x);
		Assert.Equal(y, Plane.position.y);
	}

	[Fact]
	public void TouchesCountOnlyStrictlyInsideAndWhenBegun()
	{
		InputManager input = InputManager.Instance;
		Rect region = new Rect(10, 10, 20, 20);
		bool At(float x, float y, TouchPhase phase = TouchPhase.Began)
		{
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
			return input.GetTouchOn(region);
		}
		// The rect spans 10 to 30 on both axes, so (29, 11) is inside.
		Assert.True(At(29, 11));
		// A point on each of the four edges fails, and so does a centred touch that is Moved
		// rather than Began.
		Assert.False(At(10, 20) || At(30, 20) || At(20, 10) || At(20, 30) || At(20, 20, TouchPhase.Moved));
		// With no touches, the held mouse button is tested instead: y 30 lies on the edge and
		// fails, and y 29 passes.
		Input.touches = new Touch[0];
		Input.mousePosition = new Vector3(20, 30, 0);
		Input.SetMouseButton(true);
		Assert.False(input.GetTouchOn(region));
		Input.mousePosition = new Vector3(20, 29, 0);
		Assert.True(input.GetTouchOn(region));
	}

	/// <summary>
	/// Builds a box at (200, 300) with a style of the given width, lays it out with Calcule and
	/// returns the resulting GRECT.
	/// </summary>
	static Rect Layout(UIBase.PivotMode pivot, UIBase.ScaleMode scale, UIBase relative, int width = 100, bool background = true)
	{
		UIAutoBox box = new UIAutoBox { pivotmode = pivot, scalemode = scale, relative = relative, Position = new Vector2(200, 300), GS = Style("box", width) };
		if (!background) box.GS.normal.background = null;
		box.Calcule();
		return box.GRECT;
	}

	[Fact]
	public void EachPivotPlacesTheWidgetAbsoluteAndRelative()
	{
		UIAutoBox relative = new UIAutoBox { GRECT = new Rect(10, 20, 40, 60) };
		// Each entry holds absolute x, y, then relative x, y. For Upper_Left, (100, 150) is half
		// of Position, and the relative box adds 10 to x and 80 (the rect's y plus its height) to
		// y.
		var expected = new Dictionary<UIBase.PivotMode, float[]> {
			{ UIBase.PivotMode.Center, new[] { 75, 140f, 85, 160 } },
			{ UIBase.PivotMode.Upper_Left, new[] { 100, 150f, 110, 230 } },
			{ UIBase.PivotMode.Upper_Right, new[] { 50, 150f, 100, 230 } },
			{ UIBase.PivotMode.Upper, new[] { 75, 150f, 85, 230 } },
			{ UIBase.PivotMode.Botton, new[] { 75, 130f, 85, 150 } },
			{ UIBase.PivotMode.Botton_Left, new[] { 100, 130f, 110, 150 } },
			{ UIBase.PivotMode.Botton_Right, new[] { 50, 130f, 100, 150 } },
			{ UIBase.PivotMode.Left, new[] { 100, 140f, 110, 160 } },
			{ UIBase.PivotMode.Right, new[] { 50, 140f, 100, 160 } },
		};
		foreach (var pivot in expected) {
			Rect absolute = Layout(pivot.Key, UIBase.ScaleMode.ScaleToFit, null);
			Rect moved = Layout(pivot.Key, UIBase.ScaleMode.ScaleToFit, relative);
			Assert.Equal(pivot.Value, new[] { absolute.x, absolute.y, moved.x, moved.y });
			Assert.Equal(new[] { 50f, 20 }, new[] { moved.width, moved.height });
		}
	}

	[Fact]
	public void ScaleModesRoundUpAndAStyleWithoutBackgroundLeavesTheRect()
	{
		// At width 1280, ScaleToFit doubles 101 to 202 and Quadratic gives 51, which is 50.5
		// rounded up.
		Screen.width = 1280;
		Rect fit = Layout(UIBase.PivotMode.Upper_Left, UIBase.ScaleMode.ScaleToFit, null, 101);
		Rect quadratic = Layout(UIBase.PivotMode.Upper_Left, UIBase.ScaleMode.Quadratic, null, 101);
		Assert.Equal(new[] { 400, 150, 202, 20f }, new[] { fit.x, fit.y, fit.width, fit.height });
		Assert.Equal(new[] { 400, 150, 51, 20f }, new[] { quadratic.x, quadratic.y, quadratic.width, quadratic.height });
		// A style with no background leaves GRECT as an empty Rect.
		Assert.Equal(new Rect(), Layout(UIBase.PivotMode.Center, UIBase.ScaleMode.ScaleToFit, null, 100, false));
	}

	[Fact]
	public void ArrayBoxesWrapBothWaysAndIgnoreASetOutOfRange()
	{
		// From 0 over three styles, Add(2) then Add(4) gives 6, which wraps to 0, and Sub(4) wraps
		// back to 2.
		UIAutoArrayBox box = new UIAutoArrayBox { GSN = new[] { Style("a"), Style("b"), Style("c") } };
		box.Add(2);
		box.Add(4);
		Assert.Equal(0, box.Current);
		box.Sub(4);
		Assert.Equal(2, box.Current);
		// Set(3) and Set(-1) fall outside 0..2 and are ignored.
		box.Set(3);
		box.Set(-1);
		Assert.Equal(2, box.Current);
		box.Set(1);
		Assert.Equal(1, box.Current);
		// With no styles, Add and Sub leave Current at -1.
		UIAutoArrayBox empty = new UIAutoArrayBox { GSN = new GUIStyle[0] };
		empty.Add(1);
		empty.Sub(2);
		Assert.Equal(-1, empty.Current);
	}

	[Fact]
	public void ScoresKeepTheBestThreeBestFirst()
	{
		// Only the three highest survive, in descending order, and lastScore holds the most recent
		// insert.
		foreach (int score in new[] { 100, 300, 200, 50, 250 }) Preferences.Instance.InsertScore(score);
		Assert.Equal(new[] { 300, 250, 200 }, Preferences.Instance.score);
		Assert.Equal(250, Preferences.Instance.lastScore);
	}

	[Fact]
	public void AProductValidatesOnlyItsOwnSku()
	{
		StaticProduct product = new StaticProduct("wings");
		Assert.False(product.Validate("tail") || product.E_buyed);
		Assert.True(product.Validate("wings") && product.E_buyed);
		// After Restart, a fresh product read through RefreshData is still bought, so the purchase
		// must persist.
		Restart();
		product = new StaticProduct("wings");
		product.RefreshData();
		Assert.True(product.E_buyed);
	}

	[Fact]
	public void InterstitialsAlternateOverGameOversAndRemoveAdsStopsThemAll()
	{
		// Four game overs show two interstitials, one every other time.
		for (int i = 0; i < 4; i++) {
			PlayTo(0);
			Do("click GameOver_toScore", "click Score_toMenu");
		}
		Assert.Equal(2, Count("AppLovin: interstitial shown"));
		SmartIAP.MarkPaid("com.teltevia.race2.removeads");
		Do("click MainMenu_Settings");
		// The baseline is taken here, so every ad entry point visited afterwards must add no
		// request and no show.
		int requests = Count("RequestInterstitial");
		Do("click MainMenu_More", "click MainMenu_DisableAds", "click Settings_Back");
		Do("click MainMenu_Start", "click Game_PauseButton", "click Pause_FreeGames", "click Pause_Menu");
		PlayTo(0);
		Do("click Score_FreeGames");
		MasterCenter_IOS.Instance.AdmobShowAd();
		Assert.Equal(2, Count("AppLovin: interstitial shown"));
		Assert.Equal(requests, Count("RequestInterstitial"));
		Assert.DoesNotContain("AdMob: interstitial", Log);
		Assert.DoesNotContain("error:", Log);
	}

	[Fact]
	public void TheAppPausingPausesOnlyAGameInPlay()
	{
		// In the menu, a pause leaves the time scale untouched, and at game over it leaves the
		// state at GAMEOVER.
		Do("pause");
		Assert.Equal(1, Time.timeScale);
		PlayTo(0);
		Do("pause");
		Assert.Equal(LevelManager.LevelStates.GAMEOVER, Level.levelstate);
		Do("click GameOver_toScore", "click Score_toMenu", "click MainMenu_Start", "pause");
		Assert.Equal(LevelManager.LevelStates.PAUSE, Level.levelstate);
		Assert.Equal(0, Time.timeScale);
		// Resuming the app does not unpause the game; it stays in PAUSE.
		Do("resume");
		Assert.Equal(LevelManager.LevelStates.PAUSE, Level.levelstate);
	}
}
