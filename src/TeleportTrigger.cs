using UnityEngine;

/// <summary>
/// The entrance of a town. The first time the player walks in, the town's button appears in the
/// teleport panel and the trigger switches itself off.
/// </summary>
public class TeleportTrigger : MonoBehaviour {

	public GameObject townPanel;

	void OnTriggerEnter (Collider colliderObject) {
		if (colliderObject.tag == "Player") {
			townPanel.SetActive (true);
			GetComponent<SphereCollider> ().enabled = false;
		}
	}
}
