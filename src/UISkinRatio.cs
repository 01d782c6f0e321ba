/*
 * A radio group of skin toggles. Calcule gives every toggle the group's skin and relative before
 * placing it, so values set on individual toggles are overwritten. DrawRatios records the clicked
 * index in selected.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UISkinRatio : UIAutoBase
{
	public int selected = 0;
	public GUISkin guiskin;
	
	public UISkinToggle[] ratios;

	public void Calcule()
	{
		for(int i = 0; i < ratios.Length; ++i) {
			ratios[i].guiskin = guiskin;
			ratios[i].relative = relative;
			ratios[i].Calcule();
		}
	}
	
	public void DrawRatios()
	{
		// The toggles draw with the group's skin, as UISkinToggle.Draw does.
		GUI.skin = guiskin;
		for(int i = 0; i < ratios.Length; ++i) {
			if(GUI.Toggle (ratios[i].GRECT, (selected == i), GUIContent.none)) {
				selected = i;
			}
		}
		GUI.skin = null;
	}
}
