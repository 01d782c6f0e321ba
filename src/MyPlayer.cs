/*
 * Player vehicle singleton that, during GAME, turns one directional input per frame into a
 * sideways or vertical step. Each step is clamped at ±limit and moves the car forward at velocity
 * through its CharacterController, while the sideways part banks the model. It also spins wheels
 * and runs engine sound and particles. On pause it stops the sound, and at game over it also parks
 * itself and detaches the camera. Because linearVector is cleared at the end of every Update,
 * SetLinearVector affects only the next Update's move.
 */
using UnityEngine;

public class MyPlayer : MonoBehaviour {

	private static MyPlayer instance;

	public enum WheelRotator{
		X,
		Y,
		Z
	}

	public static MyPlayer Instance{
		get {return instance;}
	}

	public CharacterController controller;
	public AudioSource engineSource;
	public ParticleSystem[] systems;

	public GameObject warner_red,warner_green,warner_yellow;

	public float velocity;
	private Vector3 linearVector;

	public float torqueAcceleration = 32.0f;

	public float maxrotor = 10.0f;

	public float limit = 4.5f;

	public WheelRotator wheelDirection;
	private Vector3 wheelSpeed;
	public float wheelAcceleration = 10;
	public GameObject[] F_Wheels = new GameObject[2];	
	
	void Awake(){
		instance = this;

		foreach(ParticleSystem sys in systems){
			sys.enableEmission = false;
		}


	}
	
	void Update () {
		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME) {

			// The else-if chain means right wins over left, up and down when several are held, so
			// input pushes along only one axis per frame.
			if(InputManager.Instance.GetRightPressed()){
				linearVector.x += torqueAcceleration * Time.deltaTime;
			}else if(InputManager.Instance.GetLeftPressed()){
				linearVector.x -= torqueAcceleration * Time.deltaTime;
			}else if(InputManager.Instance.GetUpPressed()){
				linearVector.y += torqueAcceleration * Time.deltaTime;
			}else if(InputManager.Instance.GetDownPressed()){
				linearVector.y -= torqueAcceleration * Time.deltaTime;
			}

			// Each clamp only blocks movement outward past the bound; e.g. with limit 4.5 and x at
			// 4.6, moving right is zeroed but moving left still works.
			if(linearVector.x >0){
				if(transform.position.x > limit){
					linearVector.x = 0;
				}
			}

			if(linearVector.x <0){
				if(transform.position.x < -limit){
					linearVector.x = 0;
				}
			}

			if(linearVector.y >0){
				if(transform.position.y > limit){
					linearVector.y = 0;
				}
			}

			if(linearVector.y <0){
				if(transform.position.y < -limit){
					linearVector.y = 0;
				}
			}

			// With a key held, x / torqueAcceleration is just deltaTime, so at 60 fps the bank is
			// 10 * 0.0167 ≈ 0.17 degrees; the guard avoids dividing by zero.
			transform.localRotation = Quaternion.Euler(0,0,(torqueAcceleration != 0) ? maxrotor * (linearVector.x / torqueAcceleration) : 0);
			// Forward motion overwrites any z from SetLinearVector, at velocity units per second.
			linearVector.z = velocity * Time.deltaTime;

			controller.Move(linearVector);
			
			PlayCarSound();
			foreach(ParticleSystem sys in systems){
				sys.enableEmission = false;
			}
			if(engineSource){engineSource.pitch = 0.825f;}
			if(engineSource){engineSource.volume = 0.52f;}
				
			foreach(ParticleSystem sys in systems){
				sys.enableEmission = true;
			}
			
			if(engineSource){engineSource.pitch = 1.15f;}
			if(engineSource){engineSource.volume = 0.64f;}

			wheelSpeed = new Vector3((wheelDirection == WheelRotator.X)? wheelAcceleration * 100.0f * Time.deltaTime: 0,
			                         (wheelDirection == WheelRotator.Y)? wheelAcceleration * 100.0f * Time.deltaTime: 0,
			                         (wheelDirection == WheelRotator.Z)? wheelAcceleration * 100.0f * Time.deltaTime: 0);

			foreach(GameObject wheel in F_Wheels){
				if(wheel){
					wheel.transform.Rotate(wheelSpeed.x,wheelSpeed.y,wheelSpeed.z,Space.World);
				}
			}

		}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.PAUSE){
			StopCarSound();
		}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			StopCarSound();
			Deactivate();
		}
		

		linearVector = new Vector3();
	}

	/// <summary>
	/// Hits are ignored in KIDS mode; otherwise each hit takes 3 seconds off checktime, and this
	/// method sets no lower bound.
	/// </summary>
	public void ApplyDamage(Vector3 position){

		
		if(LevelManager.Instance.gamemode == LevelManager.GameMode.KIDS){
			return;
		}

		LevelManager.Instance.checktime -= 3;
		GameObject objectContainer = (GameObject)Instantiate(warner_red,position,Quaternion.identity);
		Warner t_warner = objectContainer.GetComponent<Warner>();
		t_warner.SetScreen(position,"-3 SEC");
	}

	public void AddClock(Vector3 position){
		LevelManager.Instance.checktime += 10;
		// Clock pickups add 10 seconds but cap the timer at 45, e.g. 40 becomes 45, not 50.
		if(LevelManager.Instance.checktime > 45){
			LevelManager.Instance.checktime = 45;
		}
		GameObject objectContainer = (GameObject)Instantiate(warner_green,position,Quaternion.identity);
		Warner t_warner = objectContainer.GetComponent<Warner>();
		t_warner.SetScreen(position,"+ 10 SEC");
	}

	public void AddCoin(Vector3 position){
		LevelManager.Instance.coin_count +=25;
		GameObject objectContainer = (GameObject)Instantiate(warner_yellow,position,Quaternion.identity);
		Warner t_warner = objectContainer.GetComponent<Warner>();
		t_warner.SetScreen(position,"+25");
	}

	public void AddSack(Vector3 position){
		LevelManager.Instance.coin_count +=100;
		GameObject objectContainer = (GameObject)Instantiate(warner_yellow,position,Quaternion.identity);
		Warner t_warner = objectContainer.GetComponent<Warner>();
		t_warner.SetScreen(position,"+100");
	}

	public void PlayCarSound(){
		// Requires Preferences.Instance to exist; the isPlaying check keeps the loop from
		// restarting every frame.
		if(Preferences.Instance.fxEnabled && engineSource && !engineSource.isPlaying){engineSource.Play();}
	}

	public void StopCarSound(){
		if(engineSource){engineSource.Stop();}
	}

	public void Activate(){
		CameraFollow.Instance.SetCamera(transform);
		// Attaches the camera and then places the car at its start point.
		transform.position = new Vector3(0,-1,-5);
	}

	public void Deactivate(){
		CameraFollow.Instance.SetCamera(null);
		// Parks the car at x 100, outside the ±limit play area, and detaches the camera first so
		// it does not follow.
		transform.position = new Vector3(100,0,0);
	}

	public void SetLinearVector(Vector3 arg){
		// Scaled by torqueAcceleration and deltaTime like key input, so an arg of (1,0,0) equals
		// one frame of holding right.
		linearVector = arg * torqueAcceleration * Time.deltaTime;
	}
}
