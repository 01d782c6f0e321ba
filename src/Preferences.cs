using UnityEngine;

/// <summary>
/// Singleton holding the player's settings and scores. Awake reads them from PlayerPrefs and
/// SaveConfigs writes them back, so they survive a restart.
/// </summary>
public class Preferences : MonoBehaviour {

	private static Preferences instance;

	public static Preferences Instance{
		get {return instance;}
	}

	public bool musicEnabled = true;
	public bool fxEnabled = true;
	public int lastScore = 0;
	// The best three scores, best first.
	public int[] score = new int[3];

	void Awake(){
		instance = this;
		musicEnabled = PlayerPrefs.GetInt("musicEnabled",1) == 1;
		fxEnabled = PlayerPrefs.GetInt("fxEnabled",1) == 1;
		lastScore = PlayerPrefs.GetInt("lastScore",0);
		for(int i=0;i<score.Length;i++){
			score[i] = PlayerPrefs.GetInt("score"+i,0);
		}
	}

	/// <summary>
	/// Records the last score, keeps it among the best ones if it beats one, and publishes it to
	/// the leaderboard. SaveConfigs stores it.
	/// </summary>
	public void InsertScore(int newScore){
		lastScore = newScore;
		for(int i=0;i<score.Length;i++){
			if(newScore > score[i]){
				int lower = score[i];
				score[i] = newScore;
				newScore = lower;
			}
		}
		MasterCenter_IOS.Instance.Leaderboard_Publish(lastScore);
	}

	public void SaveConfigs(){
		PlayerPrefs.SetInt("musicEnabled",musicEnabled ? 1 : 0);
		PlayerPrefs.SetInt("fxEnabled",fxEnabled ? 1 : 0);
		PlayerPrefs.SetInt("lastScore",lastScore);
		for(int i=0;i<score.Length;i++){
			PlayerPrefs.SetInt("score"+i,score[i]);
		}
	}
}
