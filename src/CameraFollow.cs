/*
 * Each late frame, keeps the camera's own x and y and sets its z to the target's z plus distance,
 * which is -10 by default; with no target set, the camera stays where it is.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public static CameraFollow Instance;
	Transform target;

	public float smooth = 1.0f;
	public float distance = -10.0f;

	void Awake(){
		Instance = this;
	}

	void LateUpdate(){
		if(target != null){
			transform.localPosition = new Vector3(transform.position.x,transform.position.y,target.position.z + distance);
		}
	}

	public void SetCamera(Transform target){
		this.target = target;
	}
}
