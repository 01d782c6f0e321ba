/*
 * Plays its AudioSource once, at 0.5 volume or muted depending on the fx preference, or at the
 * preset volume when no Preferences exists, and destroys its GameObject once playback ends.
 */
using UnityEngine;

public class FXPlayer : MonoBehaviour {

	public AudioSource sound;

	void Start () {
		if (Preferences.Instance) {
			if(Preferences.Instance.fxEnabled){
				sound.volume = 0.5f;
			}else{
				sound.volume = 0.0f;
			}
		}

		sound.Play ();
	}
	
	void Update () {
		if(!sound.isPlaying){
			Destroy(this.gameObject);
		}
	}
}
