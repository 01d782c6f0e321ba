/*
 * A text label. Calcule places its top-left corner at the scaled Position, maps pivotmode to the
 * style's text alignment, and copies the font, color and a scaled font size into the style that
 * DrawText uses.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIAutoText : UIBase
{
	public Font font;
	[HideInInspector]
	public GUIStyle GS;
	public Color color = new Color(255, 255, 255, 255);

	public int size = 0;

	public void Calcule()
	{
		Rect scale;
		CalculeScaleMode(out scale);

		// Only x and y are set. Width and height keep their existing values, and the alignment
		// places the text inside that rectangle.
		GRECT.x = Position.x * scale.x;
		GRECT.y = Position.y * scale.y;
		switch (pivotmode) {
		case PivotMode.Center:
			GS.alignment = TextAnchor.MiddleCenter;
			break;
		case PivotMode.Upper_Left:
			GS.alignment = TextAnchor.UpperLeft;
			break;
		case PivotMode.Upper_Right:
			GS.alignment = TextAnchor.UpperRight;
			break;
		case PivotMode.Upper:
			GS.alignment = TextAnchor.UpperCenter;
			break;
		case PivotMode.Botton:
			GS.alignment = TextAnchor.LowerCenter;
			break;
		case PivotMode.Botton_Left:
			GS.alignment = TextAnchor.LowerLeft;
			break;
		case PivotMode.Botton_Right:
			GS.alignment = TextAnchor.LowerRight;
			break;
		case PivotMode.Left:
			GS.alignment = TextAnchor.MiddleLeft;
			break;
		case PivotMode.Right:
			GS.alignment = TextAnchor.MiddleRight;
			break;
		}

		GS.font = font;
		GS.normal.textColor = color;

		// The cast truncates; for example, size 25 at scale 0.75 gives 18. The default size of 0
		// gives a font size of 0.
		GS.fontSize = (int)(size*scale.height);
	}

	public void DrawText(string text) {
		GUI.Label (GRECT, text, GS);
	}
}
