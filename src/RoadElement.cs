/*
 * Road segment that hides itself and parks at x -150 once its z plus RoadController.disablerPoint
 * is behind the player during GAME, and also at game over. Activate places it by local position
 * and shows the mesh again.
 */
using UnityEngine;

public class RoadElement : MonoBehaviour {

	public bool isActive;
	public MeshRenderer mesh;

	public float road_space_constant;

	public void Activate(Vector3 position){
		transform.localPosition = (position);
		isActive = true;
		mesh.enabled = true;
	}

	void Update() {
		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME && isActive) {
			if (transform.position.z + RoadController.disablerPoint < MyPlayer.Instance.transform.position.z) {
				Deactivate();
			}
		}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			Deactivate();
		}
	}

	public void Deactivate(){
		transform.position = new Vector3(-150,0,0);
		isActive = false;
		mesh.enabled = false;
	}
}
