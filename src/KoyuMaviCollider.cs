/*
 * Destroys whatever enters; a KoyuMaviTop-tagged ball spawns another and scores, any other tag
 * ends the game.
 */
using UnityEngine;

public class KoyuMaviCollider : MonoBehaviour {

	public GameObject player;

	void OnTriggerEnter2D (Collider2D collider) {
		string ballName = collider.tag;
		Destroy (collider.gameObject);

		if (ballName == "KoyuMaviTop") {

			player.SendMessage ("GenerateBall");
			player.SendMessage ("WinPoint");
		} else {
			player.SendMessage ("Lost");
		}
		
	}
}
