/*
 * A radio group. Calcule pushes the group's style and relative onto each toggle before placing it,
 * and DrawRatios stores the clicked toggle's index.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIAutoRatio : UIAutoBase
{
	public int selected = 0;
	public GUIStyle GS;

	public UIAutoToggle[] ratios;

	public UIAutoRatio()
	{}

	public void Calcule()
	{
		for(int i = 0; i < ratios.Length; ++i) {
			ratios[i].GS = GS;
			ratios[i].relative = relative;
			ratios[i].Calcule();
		}
	}

	public void DrawRatios()
	{
		for(int i = 0; i < ratios.Length; ++i) {
			// Only the selected toggle is drawn checked. Clicking the selected toggle again
			// returns false, so selected stays the same.
			if(GUI.Toggle (ratios[i].GRECT, (selected == i), GUIContent.none, GS)) {
				selected = i;
			}
		}
	}
}
