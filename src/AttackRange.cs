/*
 * Keeps a list of the colliders inside this trigger volume. Each frame it removes entries whose
 * objects were destroyed while inside, because a destroyed object raises no OnTriggerExit.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackRange : MonoBehaviour {

	public List<Collider> objectsInRange=new List<Collider>();
	public List<Collider> temporaryColliders=new List<Collider>();

	//-----------------

	public void OnTriggerEnter (Collider colliderObject){
		objectsInRange.Add(colliderObject);
	}

	void OnTriggerExit (Collider colliderObject){
		objectsInRange.Remove(colliderObject);
	}

	void Update(){
		checkCollidersInRange();
	}

	void checkCollidersInRange(){

		// Removing items from a list while a foreach runs over it throws, so destroyed entries
		// (which compare equal to null) are gathered first and removed in a second pass.
		foreach(Collider colliderObject in objectsInRange){
			if(colliderObject==null){
				temporaryColliders.Add(colliderObject);
			}
		}

		foreach(Collider colliderObject in temporaryColliders){
			objectsInRange.Remove(colliderObject);
		}

		temporaryColliders.Clear();
	}
}
