/*
 * A thrown bomb that keeps a list of the Enemy-tagged colliders inside its trigger. On its first
 * solid collision it damages each listed enemy, spawns explosionObject, turns off its collider and
 * destroys its first child. The bomb object itself lasts until the 5-second DestroyShot timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bomb : MonoBehaviour {

	private EnemySystem enemySystem;

	public GameObject explosionObject;

	public int shotSpeed;

	public int damageAmount;

	public List<Collider> enemiesInRange = new List<Collider>();

	//-----------------

	void Awake (){
		// Awake runs during Instantiate, so shotSpeed comes from the prefab; the push is applied
		// only once.
		GetComponent<Rigidbody>().AddForce(transform.forward*shotSpeed);
		// The collider turns solid after 0.2 seconds, and only after that can OnCollisionEnter
		// fire.
		Invoke("TurnTriggerOff",0.2f);
		Invoke("DestroyShot",5);
	}

	void OnTriggerEnter (Collider colliderObject){
		// Only Enemy-tagged colliders are listed, and each one must carry an EnemySystem for the
		// damage loop.
		if(colliderObject.tag=="Enemy"){
			enemiesInRange.Add(colliderObject);
		}
	}

	void OnTriggerExit (Collider colliderObject){
		if(colliderObject.tag=="Enemy"){
			enemiesInRange.Remove(colliderObject);
		}
	}

	//-----------------

	void TurnTriggerOff (){
		GetComponent<Collider>().isTrigger=false;
	}

	void DestroyShot () {
		Destroy(gameObject);
	}

	void OnCollisionEnter (){

		// Every enemy currently inside the trigger takes the same flat damage regardless of
		// distance; enemies destroyed since they were listed are skipped.
		foreach(Collider colliderObject in enemiesInRange){
			if(colliderObject!=null){
				enemySystem=colliderObject.gameObject.GetComponent<EnemySystem>() as EnemySystem;
				enemySystem.DecreaseHealthByAmount(damageAmount);
			}
		}

		Instantiate(explosionObject,transform.position,transform.rotation);
		// With the collider turned off, no second collision can deal the damage again.
		GetComponent<Collider>().enabled=false;
		// Requires at least one child object, or GetChild throws.
		Destroy(gameObject.transform.GetChild(0).gameObject);
	}
}
