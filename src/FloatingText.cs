/*
 * Rises 3 units per second, eases its scale toward 2, and destroys itself after 0.8 s.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {
	void Awake () {
		Invoke("DestroyUI",0.8f);
	}
	void Update () {
		transform.Translate (Vector3.up*3f*Time.deltaTime); 
		transform.Translate (Vector3.forward*0.1f*Time.deltaTime);

		transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(2f,2f,2f),0.3f*Time.deltaTime);
	}
	void DestroyUI () {
		Destroy(gameObject);
	}
}
