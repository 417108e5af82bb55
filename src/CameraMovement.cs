/*
 * Eases the camera each frame toward a point 25 units above and 12 units behind the player.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public GameObject player;
	private float speed = 10f;
	void Update () {
		transform.position = Vector3.Lerp(transform.position,new Vector3(player.transform.position.x,player.transform.position.y+25f,player.transform.position.z-12f),speed*Time.deltaTime);
	}
}
