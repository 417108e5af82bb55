/*
 * Rises 20 units per second and, after 1 s, destroys its parent object rather than itself.
 */
using UnityEngine;

public class EarningsMovement : MonoBehaviour {
	void Awake () {
		Invoke("DestroyUI",1f);
	}
	void Update () {
		transform.Translate (Vector3.up*20f*Time.deltaTime); 
		transform.Translate (Vector3.forward*0.1f*Time.deltaTime);

	}
	void DestroyUI () {
		Destroy(gameObject.transform.parent.gameObject);
	}
}
