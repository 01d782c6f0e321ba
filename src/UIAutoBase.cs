/*
 * Turns a style's background texture size and the widget's Position into the screen rectangle
 * GRECT, scaled from the base layout by CalculeScaleMode. Calcule_Relative measures from another
 * widget's already computed GRECT, and Calcule_Absolute measures from the screen's top-left
 * corner. pivotmode decides which point of the rectangle Position names. Both methods leave GRECT
 * unchanged when the style has no normal background texture.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIAutoBase : UIBase
{
	protected void Calcule_Relative(GUIStyle GS, UIBase relative)
	{
		// Unity's implicit bool on a texture is false when it is null or destroyed.
		if(GS.normal.background) {
			Rect scale;
			CalculeScaleMode(out scale);
			
			// Size uses scale.width and scale.height, while position uses scale.x and scale.y; in
			// Quadratic mode these differ, so images keep their aspect ratio. CeilToInt rounds up,
			// so a 75-pixel texture at 1.5 becomes 113.
			GRECT.width = Mathf.CeilToInt(GS.normal.background.width * scale.width);
			GRECT.height = Mathf.CeilToInt(GS.normal.background.height *scale.height);
			
			switch(pivotmode) {
			case PivotMode.Center:
				// background.width/2 is integer division, so an 81-pixel texture gives 40.
				// Example: relative x 100, Position.x 50, scale 2, texture 80 gives 100 + 100 − 80
				// = 120.
				GRECT.x = relative.GRECT.x + Position.x * scale.x - GS.normal.background.width/2 * scale.width;
				GRECT.y = relative.GRECT.y + Position.y * scale.y - GS.normal.background.height/2 * scale.height;
				break;
			case PivotMode.Upper_Left:
				// The upper pivots measure y from the relative's bottom edge (yMax), so Position.y
				// acts as a gap below that widget.
				GRECT.x = relative.GRECT.x + Position.x * scale.x;
				GRECT.y = relative.GRECT.yMax + Position.y * scale.y;
				break;
			case PivotMode.Upper_Right:
				GRECT.x = relative.GRECT.xMax + Position.x * scale.x - GS.normal.background.width*scale.width;
				GRECT.y = relative.GRECT.yMax + Position.y * scale.y;
				break;
			case PivotMode.Upper:
				GRECT.x = relative.GRECT.x + Position.x * scale.x - GS.normal.background.width/2 * scale.width;
				GRECT.y = relative.GRECT.yMax + Position.y * scale.y;
				break;
			case PivotMode.Botton:
				GRECT.x = relative.GRECT.x + Position.x * scale.x - GS.normal.background.width/2 * scale.width;
				// The rectangle's bottom edge lands at the relative's y plus the scaled offset.
				GRECT.y = relative.GRECT.y + Position.y * scale.y - GS.normal.background.height * scale.height;
				break;
			case PivotMode.Botton_Left:
				GRECT.x = relative.GRECT.x + Position.x * scale.x;
				GRECT.y = relative.GRECT.y + Position.y * scale.y - GS.normal.background.height * scale.height;
				break;
			case PivotMode.Botton_Right:
				GRECT.x = relative.GRECT.xMax + Position.x * scale.x - GS.normal.background.width * scale.width;
				// Like Botton and Botton_Left, this case measures y from the relative's y.
				GRECT.y = relative.GRECT.y + Position.y * scale.y - GS.normal.background.height * scale.height;
				break;
			case PivotMode.Left:
				// The left and right pivots center the rectangle vertically on the offset point.
				GRECT.x = relative.GRECT.x + Position.x * scale.x;
				GRECT.y = relative.GRECT.y + Position.y * scale.y - GS.normal.background.height/2 * scale.height;
				break;
			case PivotMode.Right:
				GRECT.x = relative.GRECT.xMax + Position.x * scale.x - GS.normal.background.width*scale.width;
				GRECT.y = relative.GRECT.y + Position.y * scale.y - GS.normal.background.height/2 * scale.height;
				break;
			}
		}
	}

	protected void Calcule_Absolute(GUIStyle GS)
	{
		if(GS.normal.background) {
			Rect scale;
			CalculeScaleMode(out scale);

			GRECT.width = Mathf.CeilToInt(GS.normal.background.width * scale.width);
			GRECT.height = Mathf.CeilToInt(GS.normal.background.height * scale.height);

			switch(pivotmode) {
			case PivotMode.Center:
				// Example: Position (320,568) at scale 1 with a 200×100 texture gives x 220, y
				// 518, which centers the rectangle on that point.
				GRECT.x = Position.x * scale.x - GS.normal.background.width/2 * scale.width;
				GRECT.y = Position.y * scale.y - GS.normal.background.height/2 * scale.height;
				break;
			case PivotMode.Upper_Left:
				// For Upper_Left, Position is the rectangle's top-left corner with no size
				// correction.
				GRECT.x = Position.x * scale.x;
				GRECT.y = Position.y * scale.y;
				break;
			case PivotMode.Upper_Right:
				GRECT.x = Position.x * scale.x - GS.normal.background.width * scale.width;
				GRECT.y = Position.y * scale.y;
				break;
			case PivotMode.Upper:
				GRECT.x = Position.x * scale.x - GS.normal.background.width/2 * scale.width;
				GRECT.y = Position.y * scale.y;
				break;
			case PivotMode.Botton:
				GRECT.x = Position.x * scale.x - GS.normal.background.width/2 * scale.width;
				GRECT.y = Position.y * scale.y - GS.normal.background.height * scale.height;
				break;
			case PivotMode.Botton_Left:
				GRECT.x = Position.x * scale.x;
				GRECT.y = Position.y * scale.y - GS.normal.background.height * scale.height;
				break;
			case PivotMode.Botton_Right:
				GRECT.x = Position.x * scale.x - GS.normal.background.width * scale.width;
				GRECT.y = Position.y * scale.y - GS.normal.background.height * scale.height;
				break;
			case PivotMode.Left:
				GRECT.x = Position.x * scale.x;
				GRECT.y = Position.y * scale.y - GS.normal.background.height/2 * scale.height;
				break;
			case PivotMode.Right:
				GRECT.x = Position.x * scale.x - GS.normal.background.width * scale.width;
				GRECT.y = Position.y * scale.y - GS.normal.background.height/2 * scale.height;
				break;
			}
		}
	}
}
