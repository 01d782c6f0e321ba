/*
 * Pooled obstacle vehicle that, while active in the GAME state, moves toward increasing z through
 * its CharacterController and spins its wheel objects. It parks itself at the shared pool spot
 * once it falls behind the cut-off near the player or the game ends. ApplyDamage pays out 25 coins
 * and a floating label when life runs out. CallDestroy, used on collision, spawns a wreck prefab
 * with a sideways spin before deactivating.
 */
using UnityEngine;

public class Enemy : GameElement {

	public enum WheelRotator{
		X,
		Y,
		Z
	}

	public CharacterController controller;
	public GameObject RagCar;
	public SkinnedMeshRenderer mesh;
	public float speedAcceleration;
	private Vector3 linearVector;

	public GameObject FXExplosion;
	public GameObject warner_yellow;

	public WheelRotator wheelDirection;
	private Vector3 wheelSpeed;
	public float wheelAcceleration = 10;
	public GameObject[] F_Wheels = new GameObject[2];	
	public float life;

	void Awake () {
		Deactivate();
	}
	
	void Update () {
		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME && isActive) {
			// Deactivates once the enemy's z is below the player's z plus
			// LevelManager.disablerPoint, so that offset sets where the cut-off lies relative to
			// the player.
			if(transform.position.z < MyPlayer.Instance.transform.position.z  + LevelManager.disablerPoint){
				Deactivate();
				return;
			}

			linearVector = new Vector3();

			linearVector.z+= speedAcceleration * Time.deltaTime;

			controller.Move(linearVector);

			// Only the axis picked by wheelDirection gets a rotation; e.g. wheelAcceleration 10 at
			// 60 fps gives 10 * 100 / 60 ≈ 16.7 degrees per frame about that world axis.
			wheelSpeed = new Vector3((wheelDirection == WheelRotator.X)? wheelAcceleration * 100.0f * Time.deltaTime: 0,
			                         (wheelDirection == WheelRotator.Y)? wheelAcceleration * 100.0f * Time.deltaTime: 0,
			                         (wheelDirection == WheelRotator.Z)? wheelAcceleration * 100.0f * Time.deltaTime: 0);

			foreach(GameObject wheel in F_Wheels){
				if(wheel){
					wheel.transform.Rotate(wheelSpeed.x,wheelSpeed.y,wheelSpeed.z,Space.World);
				}
			}

		}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			Deactivate();
		}
	}

	public override void SetSpeed (float speed)
	{
	}

	public override void Activate (Vector3 position){
		transform.position = position;
		isActive = true;
		// Each activation resets life to 30, so a reused pool object starts at full health.
		life = 30.0f;
	}
	
	public override void Deactivate(){
		isActive = false;
		transform.position = gamepool;
	}

	public void ApplyDamage(float damage){
		life-= damage;
		// The isActive check keeps a later hit on an already parked enemy from paying out coins a
		// second time.
		if(isActive && life<=0.0f)
		{
			AddCoin(controller.transform.position);
			Deactivate();
		}
	}

	public void AddCoin(Vector3 position){
		LevelManager.Instance.coin_count +=25;
		GameObject objectContainer = (GameObject)Instantiate(warner_yellow,position,Quaternion.identity);
		Warner t_warner = objectContainer.GetComponent<Warner>();
		t_warner.SetScreen(position,"+25p");
	}

	public override void CallDestroy ()
	{
		GameObject o  = (GameObject)Instantiate(RagCar,transform.position + new Vector3(0.0f,5.0f,5.0f),transform.rotation);
		RagDestruction dest = o.GetComponent<RagDestruction>();

		// The sign of the y spin depends on which side of the player the enemy sits, so the wreck
		// turns one way or the other.
		if(MyPlayer.Instance.transform.position.x > transform.position.x){
			dest.SetVelocity(new Vector3(0,0,speedAcceleration * 1.5f),new Vector3(-15.0f,-30.0f,0));
		}else{
			dest.SetVelocity(new Vector3(0,0,speedAcceleration * 1.5f),new Vector3(-15.0f,30.0f,0));
		}

		Deactivate ();
	}
}
