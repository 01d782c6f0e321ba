/*
 * A box drawn with a whole GUISkin. Its size comes from the skin's box style, and Draw sets
 * GUI.skin for the call, then sets it to null.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UISkinBox : UIAutoBase
{
	public GUISkin guiskin;

	public void Calcule()
	{
		if (relative != null) {
			Calcule_Relative(guiskin.box, relative);
		} else {
			Calcule_Absolute(guiskin.box);
		}
	}
	
	public void Draw() {
		GUI.skin = guiskin;
		GUI.Box (GRECT, GUIContent.none);
		GUI.skin = null;
	}
	
	public void Draw(string text) {
		GUI.skin = guiskin;
		GUI.Box (GRECT, text);
		GUI.skin = null;
	}
}
