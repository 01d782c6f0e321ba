/*
 * Pooled pickup that, while active in GAME, moves toward decreasing z at speedAcceleration units
 * per second and shows particles and a trail. It parks at the pool spot once it is behind the
 * player's cut-off or at game over. Unlike Enemy, its speed comes from SetSpeed, and collecting it
 * simply deactivates it.
 */
using UnityEngine;

public class PowerUp : GameElement {

	public CharacterController controller;
	public ParticleSystem system;

	public Material trail;
	TrailRenderer trail_renderer;

	public float speedAcceleration;
	private Vector3 linearVector;
	
	void Awake () {
		Deactivate();
	}
	
	void Update () {
		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME) {
			if(isActive){
				if(system){system.enableEmission = true;}
				// The trail is added on the first active frame and destroyed in Deactivate, so
				// each reuse starts without an old trail.
				if(!trail_renderer){
					trail_renderer = gameObject.AddComponent<TrailRenderer>();
					trail_renderer.time = 3.0f;
					trail_renderer.material = trail;
				}

				if(transform.position.z < MyPlayer.Instance.transform.position.z  + LevelManager.disablerPoint){
					Deactivate();
					return;
				}
				linearVector = new Vector3();
				
				linearVector.z-= speedAcceleration*Time.deltaTime;
				
				controller.Move(linearVector);
			}	
		}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			Deactivate();
		}
	}

	public override void SetSpeed (float speed)
	{
		speedAcceleration = speed;
	}
	
	public override void Activate (Vector3 position){
		transform.position = position;
		isActive = true;
	}
	
	public override void Deactivate(){
		isActive = false;
		if(system){system.enableEmission = false;}
		if(trail_renderer){Destroy(trail_renderer);}
		transform.position = gamepool;
	}

	public override void CallDestroy ()
	{
		Deactivate();
	}
}
