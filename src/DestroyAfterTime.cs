/*
 * After 0.1 s the collider becomes a trigger, and after 2 s the object is destroyed.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
	void Awake () {
		Invoke("DestroyObject",2f);
		Invoke("StopForce",0.1f);
	}
	private void StopForce(){
		GetComponent<Collider>().isTrigger = true;
	}
	private void DestroyObject () {
		Destroy(gameObject);
	} 
}
