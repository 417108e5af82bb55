/*
 * Moves this Image each frame to the player's world x and z divided by positionPercentage; with 2,
 * an x of 100 becomes 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSystem : MonoBehaviour {
	public GameObject player;
	Image playerLocation;
	public float positionPercentage = 2f;
	void Awake () {
		playerLocation = gameObject.GetComponent<Image>();
	}
	void Update () {
		playerLocation.rectTransform.anchoredPosition = new Vector2(player.transform.position.x/positionPercentage,player.transform.position.z/positionPercentage);
	}
}
