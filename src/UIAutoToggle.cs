/*
 * A toggle widget. Draw writes the new state back through ref, so the caller keeps the state in
 * its own field.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIAutoToggle : UIAutoBase
{
	public GUIStyle GS;
	
	public UIAutoToggle()
	{}

	public void Calcule()
	{
		if (relative != null) {
			Calcule_Relative(GS, relative);
		} else {
			Calcule_Absolute(GS);
		}
	}

	public void Draw(ref bool state) {
		state = GUI.Toggle (GRECT, state, GUIContent.none, GS);
	}
}
