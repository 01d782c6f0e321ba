using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton laying the road: segments follow one another from this object's z, up to ahead units
/// in front of the plane. Retired segments are reused before a new one is made.
/// </summary>
public class RoadController : MonoBehaviour {

	private static RoadController instance;
	// How far behind the plane a RoadElement retires itself.
	public static float disablerPoint = 60.0f;

	public GameObject segment;
	public float ahead = 300.0f;

	private List<RoadElement> elements;
	private float nextZ;

	public static RoadController Instance{
		get {return instance;}
	}

	void Awake(){
		instance = this;
		elements = new List<RoadElement>();
	}

	void Update(){
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
			LayAhead(MyPlayer.Instance.transform.position.z);
		}
	}

	/// <summary>
	/// Retires every segment and lays the road anew from the start.
	/// </summary>
	public void Reset(){
		foreach(RoadElement element in elements){
			element.Deactivate();
		}
		nextZ = transform.position.z;
		LayAhead(nextZ);
	}

	private void LayAhead(float z){
		while(nextZ < z + ahead){
			RoadElement element = elements.Find(e => !e.isActive);
			if(element == null){
				element = (Instantiate(segment,transform.position,Quaternion.identity) as GameObject).GetComponent<RoadElement>();
				elements.Add(element);
			}
			element.Activate(new Vector3(transform.position.x,transform.position.y,nextZ));
			nextZ += element.road_space_constant;
		}
	}
}
