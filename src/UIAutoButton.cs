/*
 * A button widget. Draw returns true on the click, while DrawTrueLeveling returns true on every
 * pass during which the button is held down.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIAutoButton : UIAutoBase
{
	public GUIStyle GS;

	public UIAutoButton()
	{}

	public void Calcule()
	{
		if (relative != null) {
			Calcule_Relative(GS, relative);
		} else {
			Calcule_Absolute(GS);
		}
	}

	public bool Draw() {
		return GUI.Button (GRECT, GUIContent.none, GS);
	}

	public bool Draw(string text) {
		return GUI.Button (GRECT, text, GS);
	}

	public bool DrawTrueLeveling() {
		return GUI.RepeatButton(GRECT, GUIContent.none, GS);
	}
}
