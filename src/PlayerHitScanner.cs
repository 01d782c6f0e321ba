/*
 * Trigger relay on the player: depending on the collider's tag, it applies damage or adds time,
 * coins or a coin sack through MyPlayer, and then calls CallDestroy on the element hit.
 */
using UnityEngine;

public class PlayerHitScanner : MonoBehaviour {

	public MyPlayer player;

	void OnTriggerEnter(Collider collider){
			if(collider.gameObject.tag == "Enemy"){

				player.ApplyDamage(collider.transform.position);

				// The GameElement must sit on the tagged collider's direct parent, not on the
				// collider itself.
				GameElement element = collider.transform.parent.GetComponent<GameElement>();
				element.CallDestroy();

			}else if(collider.gameObject.tag == "Clock"){

				player.AddClock(collider.transform.position);
				GameElement element = collider.transform.parent.GetComponent<GameElement>();
				element.CallDestroy();

			}else if(collider.gameObject.tag == "Coin"){

				player.AddCoin(collider.transform.position);
				GameElement element = collider.transform.parent.GetComponent<GameElement>();
				element.CallDestroy();

			}else if(collider.gameObject.tag == "Sack"){

				player.AddSack(collider.transform.position);
				GameElement element = collider.transform.parent.GetComponent<GameElement>();
				element.CallDestroy();

			}
	}
}
