using UnityEngine;

/// <summary>
/// The wreck an enemy leaves when hit; SetVelocity throws it.
/// </summary>
public class RagDestruction : MonoBehaviour {

	public void SetVelocity(Vector3 velocity, Vector3 angularVelocity){
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = velocity;
		body.angularVelocity = angularVelocity;
	}
}
