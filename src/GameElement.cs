/*
 * Base type whose virtual Activate, Deactivate, SetSpeed and CallDestroy let callers treat pooled
 * track objects alike; gamepool is the off-track spot that subclasses park at while inactive.
 */
using UnityEngine;

public class GameElement : MonoBehaviour {

	public bool isActive;
	protected Vector3 gamepool = new Vector3(-120,0,0);

	public virtual void Activate(Vector3 position){}
	public virtual void SetSpeed(float speed){}
	public virtual void Deactivate(){}
	public virtual void CallDestroy(){}
}
