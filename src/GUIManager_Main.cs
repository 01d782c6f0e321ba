/*
 * Runs the game's menus and HUD with Unity's immediate-mode GUI. Awake stores the singleton, keeps
 * the screen awake, selects the highest quality level and computes each widget's screen rectangle
 * once against a 640×1136 base layout. Each OnGUI pass draws only the screen that mainstate names;
 * in GAME it further splits on LevelManager's level state into HUD, pause and game-over screens.
 * Button handlers switch screens by assigning mainstate and call LevelManager, SoundManager,
 * Preferences and the store and platform singletons, and the new screen appears on the next pass.
 */
using UnityEngine;

public class GUIManager_Main : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so Instance returns null until this component has awoken.
	/// </summary>
	private static GUIManager_Main instance;

	public enum MainStates : int {
		MENU,
		GAME,
		SETTINGS,
		TUTORIAL,
		GAMEOVER,
		SCORE
	}

	/// <summary>
	/// OnGUI reads this on every pass. GAMEOVER has no branch there, so that value draws nothing;
	/// the game-over screen comes through the GAME branch instead.
	/// </summary>
	public MainStates mainstate = MainStates.MENU;
	private MainStates laststate;

	public static GUIManager_Main Instance {
		get { return instance; }
	}
	
	public UIAutoBox MainMenu_Background;
	public UIAutoBox MainMenu_Title;
	public UIAutoButton MainMenu_Start;
	public UIAutoButton MainMenu_Kids;
	public UIAutoButton MainMenu_KidsOff;
	public UIAutoButton MainMenu_Settings;
	public UIAutoButton MainMenu_More;
	public UIAutoButton MainMenu_DisableAds;
	public UIAutoButton MainMenu_GameCenter;

	public UIAutoBox Settings_Background;
	public UIAutoToggle Settings_Music;
	public UIAutoButton Settings_Rate;
	public UIAutoButton Settings_Back;
	public UIAutoButton Settings_RestorePurchases;
	public UIAutoButton Settings_Tutorial;
	public UIAutoBox Settings_Title;

	public UIAutoBox Tutorial_Background;
	public UIAutoButton Tutorial_Back;

	public UIAutoBox Pause_Background;
	public UIAutoBox Pause_Title;
	public UIAutoButton Pause_Menu;
	public UIAutoButton Pause_Play;
	public UIAutoButton Pause_FreeGames;

	public UIAutoBox Game_Score;
	public UIAutoText Game_TXScore;
	public UIAutoBox Game_Gas;
	public UIAutoText Game_TXGas;
	public UIAutoButton Game_PauseButton;

	public UIAutoBox GameOver_Background;
	public UIAutoBox GameOver_Title;
	public UIAutoButton GameOver_toScore;
	public UIAutoButton Score_FreeGames;
	public UIAutoText GameOver_YouScoreTX;

	public UIAutoBox Score_Background;
	public UIAutoBox Score_Title;
	public UIAutoButton Score_toMenu;
	public UIAutoText Score_Score1;
	public UIAutoText Score_Score2;
	public UIAutoText Score_Score3;
	
	void Awake()
	{
		instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The last index in the quality names list; for example, with 6 levels defined, level 5 is
		// chosen.
		QualitySettings.SetQualityLevel (QualitySettings.names.Length - 1);

		// Rectangles are computed from the screen size at this moment, and the code shown does not
		// recompute them later.
		CalculeRects ();
	}
	
	void CalculeRects()
	{
		// These must be set before any Calcule call, because CalculeScaleMode divides the screen
		// size by them. For example, a 1280×2272 screen gives a factor of 2 on both axes.
		UIBase.bwidth = 640;
		UIBase.bheight = 1136;
		// A widget with relative set positions itself from that widget's GRECT, so any relative
		// has to be calculated earlier in this list.
		MainMenu_Background.Calcule ();
		MainMenu_Title.Calcule ();
		MainMenu_Start.Calcule ();
		MainMenu_Kids.Calcule ();
		MainMenu_KidsOff.Calcule ();
		MainMenu_Settings.Calcule ();
		MainMenu_More.Calcule ();
		MainMenu_GameCenter.Calcule ();
		MainMenu_DisableAds.Calcule ();

		Settings_Background.Calcule ();
		Settings_Music.Calcule ();
		Settings_Rate.Calcule ();
		Settings_RestorePurchases.Calcule ();
		Settings_Back.Calcule ();
		Settings_Tutorial.Calcule ();
		Settings_Title.Calcule ();

		Tutorial_Background.Calcule ();
		Tutorial_Back.Calcule ();

		Pause_Background.Calcule ();
		Pause_Title.Calcule ();
		Pause_Menu.Calcule ();
		Pause_Play.Calcule ();
		Pause_FreeGames.Calcule ();

		Game_Score.Calcule ();
		Game_TXScore.Calcule ();
		Game_Gas.Calcule ();
		Game_TXGas.Calcule ();
		Game_PauseButton.Calcule ();

		GameOver_Background.Calcule ();
		GameOver_Title.Calcule ();
		GameOver_toScore.Calcule ();
		GameOver_YouScoreTX.Calcule ();

		Score_Background.Calcule ();
		Score_Title.Calcule ();
		Score_toMenu.Calcule ();
		Score_FreeGames.Calcule ();
		Score_Score1.Calcule ();
		Score_Score2.Calcule ();
		Score_Score3.Calcule ();
	}

	void OnGUI()
	{
		// OnGUI runs for several GUI events per frame, so every screen method below runs
		// repeatedly, and a button reports true only on the pass that handles its click.
		if (mainstate == MainStates.MENU) {
			this.GMENU();
		} else if (mainstate == MainStates.SETTINGS) {
			this.GSETTINGS();
		} else if (mainstate == MainStates.TUTORIAL) {
			this.GTUTORIAL();
		} else if (mainstate == MainStates.GAME) {
			if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME) {
				GGAME_GAME();
			} else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.PAUSE) {
				GGAME_PAUSE();
			} else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER) {
				this.GGAMEOVER ();
			}
		} else if (mainstate == MainStates.SCORE) {
			GSCORE ();
		}
	}

	private void GMENU()
	{
		// Called on every pass while the menu shows, not once on entry.
		SoundManager.Instance.PlayMenu ();
		this.MainMenu_Background.Draw ();
		
		// Because this is an else-if chain, on the pass where Start reports a click the More and
		// GameCenter buttons are not drawn.
		if (MainMenu_Start.Draw ()) {
			mainstate = MainStates.GAME;
			// Reload is called before StartGame, in that order, on both the normal and the kids
			// start paths.
			LevelManager.Instance.Reload();
			LevelManager.Instance.StartGame(LevelManager.GameMode.NORMAL);
		} else if (MainMenu_More.Draw ()) {
			mainstate = MainStates.SETTINGS;
		} else if(MainMenu_GameCenter.Draw()) {
			MasterCenter_IOS.Instance.Leaderboard_ShowLeaderboard();
		}

		// The MainMenu_Settings button is drawn only until the NoAds product reports bought, and
		// it starts that purchase.
		if (!MasterCenter_StoreKit.Instance.SKU_NoAds.E_buyed) {
			if (MainMenu_Settings.Draw()) {
				MasterCenter_StoreKit.Instance.SKU_NoAds.Buy();
			}
		}
		// Before the Kids product is bought, KidsOff offers the purchase; afterwards, Kids starts
		// a game in KIDS mode instead.
		if (!MasterCenter_StoreKit.Instance.SKU_Kids.E_buyed) {
			if (MainMenu_KidsOff.Draw()) {
				MasterCenter_StoreKit.Instance.SKU_Kids.Buy();
			}
		} else {
			if (MainMenu_Kids.Draw()) {
				mainstate = MainStates.GAME;
				LevelManager.Instance.Reload();
				LevelManager.Instance.StartGame(LevelManager.GameMode.KIDS);
			}
		}
	}

	private void GSETTINGS()
	{
		SoundManager.Instance.PlayMenu ();
		this.Settings_Background.Draw ();
		this.Settings_Title.Draw ();
		// The toggle writes straight into Preferences.musicEnabled, but the value is saved only
		// when Back calls SaveConfigs.
		this.Settings_Music.Draw (ref Preferences.Instance.musicEnabled);
		
		if (Settings_Rate.Draw ()) {
			MasterCenter_RateApp.Instance.ForceOpen();
		} else if (Settings_Back.Draw ()) {
			Preferences.Instance.SaveConfigs ();
			mainstate = MainStates.MENU;
		} else if (Settings_Tutorial.Draw ()) {
			mainstate = MainStates.TUTORIAL;
		} else if (Settings_RestorePurchases.Draw ()) {
			MasterCenter_StoreKit.Instance.RestorePurchases();
		}

		// This sits outside the chain above, so it is drawn and checked on every settings pass
		// whichever button was clicked.
		if (MainMenu_DisableAds.Draw ()) {
			MasterCenter_IOS.Instance.MoreGamesPage ();
		}
	}

	private void GTUTORIAL()
	{
		SoundManager.Instance.PlayMenu ();
		this.Tutorial_Background.Draw ();
		
		if (this.Tutorial_Back.Draw ()) {
			mainstate = MainStates.SETTINGS;
		}
	}

	private void GGAMEOVER()
	{
		SoundManager.Instance.PlayMenu ();
		this.GameOver_Background.Draw ();
		this.GameOver_Title.Draw ();
		this.GameOver_YouScoreTX.DrawText ("Your Score was " + Preferences.Instance.lastScore.ToString ());

		if (GameOver_toScore.Draw ()) {
			// OpenWithCount runs before the switch to the score screen.
			MasterCenter_RateApp.Instance.OpenWithCount();
			mainstate = MainStates.SCORE;
		}
		
		if (Score_FreeGames.Draw ()) {
			MasterCenter_IOS.Instance.MoreGamesPage ();
		}
	}

	private void GSCORE() {
		SoundManager.Instance.PlayMenu ();
		this.Score_Background.Draw ();
		this.Score_Title.Draw ();

		// Preferences.score needs at least three entries.
		this.Score_Score1.DrawText ("1 ... " + Preferences.Instance.score[0].ToString ());
		this.Score_Score2.DrawText ("2 ... " + Preferences.Instance.score[1].ToString ());
		this.Score_Score3.DrawText ("3 ... " + Preferences.Instance.score[2].ToString ());

		if (Score_toMenu.Draw ()) {
			mainstate = MainStates.MENU;
		}
	}

	private void GGAME_GAME()
	{
		SoundManager.Instance.PlayLevel();
		this.Game_Score.Draw ();
		this.Game_TXScore.DrawText (LevelManager.Instance.coin_count.ToString ());
		this.Game_Gas.Draw ();
		// The cast truncates toward zero; for example, 12.9 shows as 12 and -0.5 shows as 0.
		this.Game_TXGas.DrawText (((int)LevelManager.Instance.checktime).ToString ());
		if (this.Game_PauseButton.Draw ()) {
			LevelManager.Instance.Pause();
		}
	}

	private void GGAME_PAUSE()
	{
		SoundManager.Instance.PlayMenu ();
		this.Pause_Background.Draw ();
		this.Pause_Title.Draw ();


		if (this.Pause_Menu.Draw ()) {
			// The time scale is set back to 1 here because this path leaves the game without
			// calling Resume.
			Time.timeScale = 1.0f;
			mainstate = MainStates.MENU;
		} else if (this.Pause_Play.Draw ()) {
			LevelManager.Instance.Resume();
		} else if (Pause_FreeGames.Draw ()) {
			MasterCenter_IOS.Instance.MoreGamesPage ();
		}
	}

	private void GGAME_TUTORIAL()
	{
		SoundManager.Instance.PlayMenu ();
		this.Game_Score.Draw ();
		this.Game_TXScore.DrawText (LevelManager.Instance.coin_count.ToString ());
		this.Game_Gas.Draw ();
		this.Game_PauseButton.Draw ();
	}
}
