using UnityEngine;

/// <summary>
/// Singleton playing the menu or the level music. The GUI asks on every pass, so only what is not
/// already playing is started; nothing plays while music is off.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager instance;

	public static SoundManager Instance{
		get {return instance;}
	}

	public AudioSource menuMusic;
	public AudioSource levelMusic;

	void Awake(){
		instance = this;
	}

	public void PlayMenu(){
		Play(menuMusic,levelMusic);
	}

	public void PlayLevel(){
		Play(levelMusic,menuMusic);
	}

	private void Play(AudioSource music,AudioSource other){
		other.Stop();
		if(!Preferences.Instance.musicEnabled){
			music.Stop();
		}else if(!music.isPlaying){
			music.Play();
		}
	}
}
