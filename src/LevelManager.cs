/*
 * Runs the timed play loop. While the main GUI is in its GAME state, it counts down a clock,
 * spawns waves of enemies and pickups on a timer, and ends the run with a saved score when the
 * clock reaches zero. Waves come from CallArray patterns set in the inspector; Calcule_Position
 * turns their spawn pointers into the shared position field, a fixed distance ahead of the player.
 * Each spawned object comes from a per-kind pool of GameElement that CreateElement reuses and
 * grows. StartGame, Pause, Resume and Reload are the public entry points that set time scale,
 * player sound, counters and state.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One spawn pattern: an enemy spawns at each enemy_position entry and a pickup at each
/// addcall_position entry; repeated entries put several objects at the same point.
/// </summary>
[System.Serializable]
public class CallArray{   //Call Pointer Set
	//[Position]
	public LevelManager.LevelSpawnPointer[] enemy_position;
	public LevelManager.LevelSpawnPointer[] addcall_position;
}




public class LevelManager : MonoBehaviour {
	
	
	
	public enum LevelStates{
		LOAD,
		GAME,
		PAUSE,
		GAMEOVER,
		TUTORIAL
	}
	
	public enum LevelSpawnPointer{
		TOPLEFT,
		TOPRIGHT,
		BOTTOMLEFT,
		BOTTOMRIGHT,
		MIDDLE
	}
	
	/// <summary>
	/// Screen-plane x,y of each spawn point, matched one to one with LevelSpawnPointer in
	/// Calcule_Position.
	/// </summary>
	public Vector2 pointer_topleft;
	public Vector2 pointer_topright;
	public Vector2 pointer_bottomleft;
	public Vector2 pointer_bottomright;
	
	public Vector2 pointer_middle;
	
	
	
	
	private static LevelManager instance;
	public static int disablerPoint = -150;
	
	public enum GameMode
	{
		NORMAL,
		KIDS
	};
	
	
	
	public GameMode gamemode;
	public LevelStates levelstate;
	
	
	public GameObject player;
	public GameObject[] enemys;
	public GameObject add_timer;
	public GameObject add_coin;
	public GameObject add_sack;
	
	
	
	
	/// <summary>
	/// Needs at least one pattern: Update and CreateArray index into it without checking its
	/// length.
	/// </summary>
	public CallArray[] callArray;
	
	
	/// <summary>
	/// spawntimed counts seconds since the last wave and spawntimer is the gap before the next;
	/// checktime is the remaining play clock, and the run ends when it reaches zero.
	/// </summary>
	public float spawntimed = 0;
	public float spawntimer = 0;
	float spawndistance = 300.0f;
	
	
	public float turbotime = 0;
	
	public float checktime = 0;
	
	public int coin_count = 0;
	
	float T_constGrow = 3.0f;
	
    float T_primaryGrow = -0.55f; // used to fit the graph
	
	public const float EulerNumber = 2.7182817f;
	
	float T_angularGrow = 0.0f;
	
	/// <summary>
	/// lastarray lets CreateArray avoid the same pattern twice in a row; addcall counts pickups
	/// across waves to choose each one's kind.
	/// </summary>
	int randomarray = 0;
	int lastarray = 0;
	int randomspawn;
	int addcall = 0;
	
	//---
	//-------------------
	int i;
	int index;
	
	//--------
	public Vector3 position;
	
	private bool hasCreated = false;
	private bool overClock = false;
	
	private MyPlayer mplayer;
	
	/// <summary>
	/// One pool per kind; the index_ fields below are their search cursors, kept between calls so
	/// each search resumes near the last element used.
	/// </summary>
	private List<GameElement> enemys_l;
	private List<GameElement> ctimers;
	private List<GameElement> coins;
	private List<GameElement> sacks;
	
	int index_timer;
	int index_enemys;
	int index_sacks;
	int index_coin;
	
	public static LevelManager Instance
    {
        get
        {
            return instance;
        }
    }
	
	
	void Awake(){
		addcall = 0;
		turbotime = 0.0f;
		overClock = false;
		instance = this;
		// Pooled objects are first instantiated here in Start; afterwards position holds
		// Calcule_Position's output.
		position = new Vector3(50,0,0); // Unvisible Pos
		
		enemys_l = new List<GameElement> ();
		ctimers = new List<GameElement> ();
		coins = new List<GameElement> ();
		sacks = new List<GameElement> ();
	}
	
	void Start(){
		
		// The player is created at the origin and stays inactive until StartGame. Pools start with
		// one object per enemy prefab and three each of timers and coins; sacks start empty and
		// grow on first use.
		mplayer = (Instantiate(player,new Vector3(0,0,0),Quaternion.identity) as GameObject).GetComponent<MyPlayer>();
		mplayer.Deactivate();
		
		
		
		
		
		for(index=0;index<enemys.Length;index++){
			enemys_l.Add((Instantiate(enemys[index],position,Quaternion.identity) as GameObject).GetComponent<GameElement>());
		}
		
		
		
		for(index=0;index<3;index++){
			ctimers.Add((Instantiate(add_timer,position,Quaternion.identity) as GameObject).GetComponent<GameElement>());
		}
		for(index=0;index<3;index++){
			coins.Add((Instantiate(add_coin,position,Quaternion.identity) as GameObject).GetComponent<GameElement>());
		}
		
	}
	
	
	void Update () {
		
		// Nothing advances unless the main GUI is in GAME, and only LOAD and GAME are handled, so
		// PAUSE, GAMEOVER and TUTORIAL freeze the loop.
		if(GUIManager_Main.Instance.mainstate == GUIManager_Main.MainStates.GAME){
			switch(levelstate){
				case LevelStates.LOAD:
					levelstate = LevelStates.GAME;
					break;
					
				case LevelStates.GAME:
				
					spawntimed +=Time.deltaTime;
					checktime -=Time.deltaTime;
					
					if(spawntimed >= spawntimer){
						CreateArray();
						spawntimed = 0;
					}
					
					// Saves the coin count as the score; the state leaves GAME, so this runs once
					// per run.
					if(Instance.checktime <= 0.0f){
						levelstate = LevelStates.GAMEOVER;
						Preferences.Instance.InsertScore(Instance.coin_count);
						Preferences.Instance.SaveConfigs();
						MasterCenter_IOS.Instance.ShowAd();
					}else if(!overClock && Instance.checktime  <= 3.0f){
						overClock = true;
						randomarray = Random.Range(0,callArray.Length);
						if(callArray[randomarray].addcall_position.Length > 0 ){
							i=Random.Range(0,callArray[randomarray].addcall_position.Length);
							Calcule_Position(ref callArray[randomarray].addcall_position[i]);
							CreateElement(add_timer,ref ctimers,position,ref index_timer);
						}
					}else if(Instance.checktime > 3.0f){
						overClock = false;
					}
					break;
			}
		}
	}
	
	
	/// <summary>
	/// Writes its result to the position field instead of returning it, so callers read position
	/// right after. z is placed 300 units beyond the player's current z; a value matching none of
	/// the five pointers leaves position unchanged.
	/// </summary>
	public void Calcule_Position(ref LevelSpawnPointer spawnpointer){
			//SO i can get a cartesian distance
		if(spawnpointer == LevelSpawnPointer.TOPLEFT){
			position = new Vector3(pointer_topleft.x,pointer_topleft.y,MyPlayer.Instance.transform.position.z+spawndistance);
		}if(spawnpointer == LevelSpawnPointer.TOPRIGHT){
			position = new Vector3(pointer_topright.x,pointer_topright.y,MyPlayer.Instance.transform.position.z+spawndistance);
		}if(spawnpointer == LevelSpawnPointer.BOTTOMLEFT){
			position = new Vector3(pointer_bottomleft.x,pointer_bottomleft.y,MyPlayer.Instance.transform.position.z+spawndistance);
		}if(spawnpointer == LevelSpawnPointer.BOTTOMRIGHT){
			position = new Vector3(pointer_bottomright.x,pointer_bottomright.y,MyPlayer.Instance.transform.position.z+spawndistance);
		}if(spawnpointer == LevelSpawnPointer.MIDDLE){
			position = new Vector3(pointer_middle.x,pointer_middle.y,MyPlayer.Instance.transform.position.z+spawndistance);
		}
		
	}
	
	
	
	/// <summary>
	/// The gap shrinks logarithmically with coins. coin_count/25 is integer division, so it steps
	/// every 25 coins, and base e makes this the natural log. Example: 0 coins gives 3.0 s; 50
	/// coins gives 3 - 0.55·ln 3 ≈ 2.40 s; 100 coins gives 3 - 0.55·ln 5 ≈ 2.11 s.
	/// </summary>
	private void CalculeTimer(){
		T_angularGrow = Instance.coin_count/25;
        spawntimer = T_constGrow + T_primaryGrow*Mathf.Log(1 + T_angularGrow, EulerNumber);
	}
	
	
	
	/// <summary>
	/// Losing focus during a run pauses it; nothing here resumes it on return.
	/// </summary>
	void OnApplicationPause(bool pause) {
        if (levelstate == LevelStates.GAME && pause) {
			Instance.Pause();
        }
    }
	
	/// <summary>
	/// The 7th and 14th calls give timers, the 15th gives a sack and restarts the count, and the
	/// rest give coins, so every 15 pickups hold 12 coins, 2 timers and 1 sack.
	/// </summary>
	public void CallAddOn(Vector3 position){
		addcall++;
		
		if(addcall>= 15){
			CreateElement(add_sack,ref sacks,position,ref index_sacks);
			addcall = 0;
		}else if(addcall == 7 || addcall == 14){
			CreateElement(add_timer,ref ctimers,position,ref index_timer);
		}else{
			CreateElement(add_coin,ref coins,position,ref index_coin);
		}
		
	}
	
	/// <summary>
	/// If the draw matches the last pattern it moves to the next, wrapping to 0. Example with 4
	/// patterns: drawing 3 after 3 gives 4, which wraps to 0. With one pattern the wrap lands back
	/// on it, so it repeats.
	/// </summary>
	public void CreateArray(){
		randomarray = Random.Range(0,callArray.Length);
		if(randomarray == lastarray){
			randomarray++;
			if(randomarray == callArray.Length){
				randomarray = 0;
			}
		}
		
		lastarray = randomarray;
		
		
		if(callArray[randomarray].enemy_position.Length > 0 ){
			for(i=0;i<callArray[randomarray].enemy_position.Length;i++){
				// All enemies share one pool, so any inactive enemy is reused whatever its prefab;
				// the drawn prefab only matters when the pool has to grow.
				randomspawn = Random.Range(0,enemys.Length);
				Calcule_Position(ref callArray[randomarray].enemy_position[i]);
				CreateElement(enemys[randomspawn],ref enemys_l, position,ref index_enemys);
			}
		}
		
		// The next gap is recomputed after each wave from the coin count at that moment.
		CalculeTimer();
		
		if(callArray[randomarray].addcall_position.Length > 0 ){
			for(i=0;i<callArray[randomarray].addcall_position.Length;i++){
				Calcule_Position(ref callArray[randomarray].addcall_position[i]);
				CallAddOn(position);
			}
		}
		
	}
	
	
	
	
	
	
	/// <summary>
	/// The search starts one past the cursor and runs to the end, then restarts from 0; if every
	/// element is active, a new one is instantiated from ThisElement, appended and activated, and
	/// the cursor points at it. Pools never shrink.
	/// </summary>
	private void CreateElement(GameObject ThisElement,ref List<GameElement> elements, Vector3 position,ref int index){
		hasCreated = false;
		
		
		index++;
		while(!hasCreated && index < elements.Count){
			if(index < elements.Count){
				if(!elements[index].isActive){
					elements[index].Activate(position);
					hasCreated = true;
				}
				index++;
			}
		}
		
		if(!hasCreated){
			index =0;
			while(index < elements.Count){
				if(!elements[index].isActive){
					elements[index].Activate(position);
					hasCreated = true;
					break;
				}
				index ++;
			}
		}
		
		
		if(!hasCreated){
			elements.Add((Instantiate(ThisElement,position,Quaternion.identity) as GameObject).GetComponent<GameElement>());
			index = elements.Count-1;
			elements[index].Activate(position);
		}
		
	}
	
	
	
	
	
	
	
	//PARA MAIS DE UM TIPO DE INIMIGO
	private void CreateElement(int n_element, ref GameObject[] TheseElement,ref List<List<GameElement>> elements, Vector3 position, ref int index){
		// Same search as the single-list overload, on the sub-list at n_element, growing it from
		// TheseElement[n_element] and logging each growth.
		hasCreated = false;
		
		
		index++;
		while(!hasCreated && index < elements[n_element].Count){
			if(index < elements[n_element].Count){
				if(!elements[n_element][index].isActive){
					elements[n_element][index].Activate(position);
					hasCreated = true;
				}
				index++;
			}
		}
		
		if(!hasCreated){
			index =0;
			while(index < elements[n_element].Count){
				if(!elements[n_element][index].isActive){
					elements[n_element][index].Activate(position);
					hasCreated = true;
					break;
				}
				index ++;
			}
		}
		
		
		if(!hasCreated){
			elements[n_element].Add((Instantiate(TheseElement[n_element],position,Quaternion.identity) as GameObject).GetComponent<GameElement>());
			index = elements[n_element].Count-1;
			elements[n_element][index].Activate(position);
			Debug.Log("Created New Element: " + n_element);
		}
		
	}
	
	
	
	
	private void DeactivateAll(ref List<GameElement> elements){
		foreach( GameElement element in elements ){
			element.Deactivate();
		}
	}
	
	private void DeactivateAll(ref List<List<GameElement>> elements){
		foreach( List<GameElement> element_list in elements ){
			foreach( GameElement element in element_list ){
				element.Deactivate();
			}
		}
	}
	
	
	
	
	
	private void SetSpeed(ref List<GameElement> elements,float speed){
		foreach( GameElement element in elements ){
			element.SetSpeed(speed);
		}
	}
	
	private void SetSpeed(ref List<List<GameElement>> elements,float speed){
		foreach( List<GameElement> element_list in elements ){
			foreach( GameElement element in element_list ){
				element.SetSpeed(speed);
			}
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Sets the first wave 1 second away and the clock to 30 seconds; levelstate and pooled objects
	/// are left as they are.
	/// </summary>
	public void Reload(){
		
		spawntimed = 0;
		spawntimer = 1;
		checktime = 30;
		turbotime = 0.0f;
		coin_count = 0;
	}
	
	
	/// <summary>
	/// Does not call Reload, so the counters keep their earlier values unless they were reset
	/// first.
	/// </summary>
	public void StartGame(LevelManager.GameMode gamemode){
		
		RoadController.Instance.Reset();
		
		mplayer.Activate();
		mplayer.PlayCarSound();
		Time.timeScale = 1.0f;
		
		levelstate = LevelStates.GAME;
		this.gamemode = gamemode;
		
		MasterCenter_IOS.Instance.AdmobLoadGameOverAd();
	}
	
	/// <summary>
	/// A time scale of 0 makes Time.deltaTime zero, so both clocks stop; Update also skips the
	/// PAUSE state.
	/// </summary>
	public void Pause(){
		Time.timeScale = 0.0f;
		mplayer.StopCarSound();
		MasterCenter_IOS.Instance.ShowApplovin();
		levelstate = LevelStates.PAUSE;
	}
	
	
	public void Resume(){
		Time.timeScale = 1.0f;
		mplayer.PlayCarSound();
		Instance.levelstate = LevelStates.GAME;
	}
	
	public bool Turbo(){
		
		return false;
		
	}
	
	
	
	
}
