/*
 * A box widget placed from its style's background texture and drawn as a GUI box, with optional
 * text.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIAutoBox : UIAutoBase
{
	public GUIStyle GS;

	public UIAutoBox()
	{}

	public void Calcule()
	{
		if (relative != null) {
			Calcule_Relative(GS, relative);
		} else {
			Calcule_Absolute(GS);
		}
	}

	public void Draw() {
		GUI.Box (GRECT, GUIContent.none, GS);
	}
	
	public void Draw(string text) {
		GUI.Box (GRECT, text, GS);
	}
}
