using System;
using UnityEngine;

/// <summary>
/// A box that cycles through several styles. Layout always uses GSN[0], so every style should share
/// one texture size.
/// </summary>
[System.Serializable]
public class UIAutoArrayBox : UIAutoBase
{
	int current = 0;
	public GUIStyle[] GSN;

	public UIAutoArrayBox()
	{}

	public int Current {
		get {
			return current;
		}
	}

	public void Calcule()
	{
		// An empty style array leaves GRECT unchanged.
		if (GSN.Length > 0) {
			if (relative != null) {
				Calcule_Relative(GSN[0], relative);
			} else {
				Calcule_Absolute(GSN[0]);
			}
		}
	}

	public void Draw() {
		GUI.Box (GRECT, GUIContent.none, GSN[current]);
	}

	/// <summary>
	/// Wraps past the end. Example: with 3 styles, current 2 plus 4 gives 0. An empty array does not
	/// wrap.
	/// </summary>
	public void Add(int adds)
	{
		current += adds;
		while (GSN.Length > 0 && current >= GSN.Length) {
			current -= GSN.Length;
		}
	}

	public void Sub(int subs)
	{
		current -= subs;
		while (GSN.Length > 0 && current < 0) {
			current += GSN.Length;
		}
	}

	/// <summary>
	/// Indices out of range are ignored without any error.
	/// </summary>
	public void Set(int setup)
	{
		if (setup >= 0 && setup < GSN.Length)
			current = setup;
	}
}
