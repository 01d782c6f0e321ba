/*
 * A button drawn with a whole GUISkin. The click result is stored before GUI.skin is reset to
 * null, then returned, so both Draw overloads report the click.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UISkinButton : UIAutoBase
{
	public GUISkin guiskin;

	public void Calcule()
	{
		if(relative != null) {
			Calcule_Relative(guiskin.button, relative);
		} else {
			Calcule_Absolute(guiskin.button);
		}
	}
	
	public bool Draw() {
		GUI.skin = guiskin;
		bool butt = GUI.Button (GRECT, GUIContent.none);
		GUI.skin = null;
		return butt;
	}
	
	public bool Draw(string text) {
		GUI.skin = guiskin;
		bool butt = GUI.Button (GRECT, text);
		GUI.skin = null;
		return butt;
	}
}
