/*
 * Destroys whatever enters this trigger, then messages the player to score and respawn a ball, or
 * lose, by its tag.
 */
using UnityEngine;

public class AcikMaviCollider : MonoBehaviour {
	public GameObject player;

	void OnTriggerEnter2D(Collider2D collider) {
		string ballName=collider.tag;

		Destroy(collider.gameObject);
		
		if(ballName=="AcikMaviTop"){
			player.SendMessage("GenerateBall");
			player.SendMessage("WinPoint");
		}else{
			// Any other tag, untagged objects included, counts as a loss.
			player.SendMessage("Lost");
		}
	}
}
