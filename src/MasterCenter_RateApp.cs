/*
 * Persistent singleton that counts app launches in PlayerPrefs and, from the sixth launch until
 * the player answers, shows an IMGUI rating prompt with four buttons. Any answer except Later
 * stores app_rated, which stops both counting and prompting for good. Later resets the count to 0,
 * so the prompt returns after six more launches. Start lays out the boxes with Calcule before
 * OnGUI can draw them.
 */
using UnityEngine;

public class MasterCenter_RateApp : MonoBehaviour {

	private static MasterCenter_RateApp master = null;
	public static MasterCenter_RateApp Instance{
		get{
			return master;
		}
	}
	
	private const string key_rated = "app_rated";
	private const string key_opencount = "app_opencount";
	private const string destinatary = "support@renrara.example";
	private const string subject = "Report%20on%20Airplane%20Race.";
	private const string body = "PLEASE%20TYPE%20IN%20THE%20DESCRIPTION%20OF%20THE%20PROBLEM%20OR%20YOUR%20SUGGESTION%20TO%20IMPROVE%20THE%20GAME%20BELOW%20THIS%20LINE.%20THANKS!";
	
	public UIAutoBox Rate_Background;
	public UIAutoButton Rate_Like;
	public UIAutoButton Rate_DontLike;
	public UIAutoButton Rate_Later;
	public UIAutoButton Rate_Never;
	string URL_RATE = "market://details?id=com.airplane.flight.race.simulator";
	
	public bool showWindow;
	private Rect Window;
	
	void Awake(){
		if (master != null) {Destroy(this.gameObject); return;}
		DontDestroyOnLoad(this.gameObject); master = this;
	}
	
	void Start(){
		Calcule();
		OpenWithCount();
	}
	
	/// <summary>
	/// Window keeps the background's screen rect, while the background's own rect is moved to the
	/// origin because GUI.Window draws its content in window-local coordinates.
	/// </summary>
	void Calcule(){
		Rate_Background.Calcule();
		Window = Rate_Background.GRECT;
		Rate_Background.GRECT.x =0;
		Rate_Background.GRECT.y =0;
		
		Rate_Like.Calcule();
		Rate_DontLike.Calcule();
		Rate_Later.Calcule();
		Rate_Never.Calcule();
	}
	
	void OnGUI() {
		if(showWindow){
			// GUI.Window returns the rect after any dragging, so it is stored back into Window for
			// the next frame.
			Window = GUI.Window(1, Window, OnWindowDraw, GUIContent.none, Rate_Background.GS);
		}
	}
	
	void OnWindowDraw(int windowID) {
		if(Rate_Like.Draw()){
			showWindow = false;
			PlayerPrefs.SetInt(key_rated,1);
			RateIt();
			Debug.Log("RATEAPP:YES");
		}
		
		if(Rate_DontLike.Draw()){
			showWindow = false;
			PlayerPrefs.SetInt(key_rated,1);
			// The subject and body constants are already percent-encoded for use in the mailto
			// link.
			Application.OpenURL("mailto:" + destinatary + "?subject=" + subject + "&body=" + body);
			Debug.Log("RATEAPP:NO");
		}
		
		if(Rate_Later.Draw()){
			showWindow = false;
			PlayerPrefs.SetInt(key_opencount,0);
			Debug.Log("RATEAPP:Later");
		}
		
		if(Rate_Never.Draw()){
			showWindow = false;
			PlayerPrefs.SetInt(key_rated,1);
			Debug.Log("RATEAPP:Never");
		}
	}
	
	public void RateIt () {
		Application.OpenURL(URL_RATE);
	}
	
	public void OpenWithCount(){
		if(PlayerPrefs.HasKey(key_rated)){return;}
		
		// A missing counter reads as 0, so the first launch stores 1 and the sixth stores 6, which
		// passes the > 5 check.
		PlayerPrefs.SetInt(key_opencount, PlayerPrefs.GetInt(key_opencount,0) + 1);
		
		
		if(PlayerPrefs.GetInt(key_opencount)>5){
			showWindow = true;
		}
		Debug.Log(PlayerPrefs.GetInt(key_opencount));
	}

	public void ForceOpen () {
		showWindow = true;
	}
}
