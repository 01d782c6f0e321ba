/*
 * A toggle drawn with a GUISkin. Its size comes from the skin's toggle style, and Draw returns the
 * new state through ref before resetting GUI.skin to null.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UISkinToggle : UIAutoBase
{
	public GUISkin guiskin;
	
	public UISkinToggle()
	{}
	
	public void Calcule()
	{
		if (relative != null) {
			Calcule_Relative(guiskin.toggle, relative);
		} else {
			Calcule_Absolute(guiskin.toggle);
		}
	}
	
	public void Draw(ref bool state) {
		GUI.skin = guiskin;
		state = GUI.Toggle (GRECT, state, GUIContent.none);
		GUI.skin = null;
	}
}
