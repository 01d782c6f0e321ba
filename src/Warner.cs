/*
 * A short-lived floating text. SetScreen projects a world point to screen fractions for the
 * GUIText, and Start scales the font by screen height over the base layout height. Update destroys
 * the object once Timed seconds pass or the level leaves GAME.
 */
using UnityEngine;

public class Warner : MonoBehaviour
{
	public float fontSize;
	public GUIText warner;
	public string valured = "+000";
	public float Timed = 0.25f;

	private Vector3 pscreen;

	void Start()
	{
		// Uses UIBase.bheight, which GUIManager_Main sets to 1136; for example, fontSize 30 on a
		// 2272-pixel-high screen gives 60.
		warner.fontSize = (int)(fontSize * ((float)Screen.height / UIBase.bheight));
	}

	void Update()
	{
		if (LevelManager.Instance.levelstate != LevelManager.LevelStates.GAME) {
			Destroy(this.gameObject);
		} else {
			Timed -= Time.deltaTime;
			if (Timed <= 0) {
				Destroy(this.gameObject);
			}
		}
	}

	public void SetScreen(Vector3 screen, string valured)
	{
		pscreen = Camera.main.WorldToScreenPoint (screen);
		// Dividing the pixel coordinates by the screen size gives 0–1 fractions; for example, x
		// 320 on a 640-wide screen becomes 0.5.
		this.transform.localPosition = new Vector3 (pscreen.x / Screen.width, pscreen.y / Screen.height, 2.0f);
		warner.text = valured;
	}
}
