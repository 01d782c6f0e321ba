/*
 * Holds the state shared by every widget: the static base layout size, the pivot and scale modes,
 * Position in base-layout units and the computed screen rectangle GRECT.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIBase
{
	/// <summary>
	/// Both sizes start at 0 and are shared by all widgets.
	/// </summary>
	protected static int _bwidth = 0;
	protected static int _bheight = 0;
	public static int bwidth {
		get {
			return _bwidth;
		}
		set {
			// Values below 1 are ignored, and the previous size is kept.
			if (value >= 1) _bwidth = value;
		}
	}

	public static int bheight {
		get {
			return _bheight;
		}
		set {
			if (value >= 1) _bheight = value;
		}
	}

	public enum ScaleMode : int {
		ScaleToFit,
		Quadratic
	}

	public enum PivotMode : int {
		Center,
		Upper,
		Upper_Left,
		Upper_Right,
		Left,
		Right,
		Botton,
		Botton_Right,
		Botton_Left
	}

	public ScaleMode scalemode = ScaleMode.ScaleToFit;
	public PivotMode pivotmode = PivotMode.Center;

	public Vector2 Position = new Vector2();
	[HideInInspector]
	public Rect GRECT = new Rect();
	[HideInInspector]
	public UIBase relative = null;

	protected void CalculeScaleMode(out Rect scale)
	{
		scale = new Rect ();
		// ScaleToFit stretches each axis on its own. Quadratic uses one size factor from the
		// shorter screen side; for example, a 750×1334 portrait screen with a 640 base gives about
		// 1.17 on both axes.
		if (scalemode == ScaleMode.ScaleToFit) {
			scale.x = (Screen.width * 1.0f) / bwidth;
			scale.y = (Screen.height * 1.0f) / bheight;
			scale.width = (Screen.width * 1.0f) / bwidth;
			scale.height = (Screen.height * 1.0f) / bheight;
		} else if (Screen.width > Screen.height) {
			scale.x = (Screen.width * 1.0f) / bwidth;
			scale.y = (Screen.height * 1.0f) / bheight;
			scale.width = (Screen.height * 1.0f) / bheight;
			scale.height = (Screen.height * 1.0f) / bheight;
		} else {
			scale.x = (Screen.width * 1.0f) / bwidth;
			scale.y = (Screen.height * 1.0f) / bheight;
			scale.width = (Screen.width * 1.0f) / bwidth;
			scale.height = (Screen.width * 1.0f) / bwidth;
		}
	}
}
