/*
 * A projectile that is pushed forward once when it spawns. On its first solid collision it plays
 * hitSound. An Enemy-tagged target takes damage worked out from the weapon data and is knocked
 * back; a Breakable target breaks only if it needs no weapon type. The arrow is then hidden and
 * destroyed one second later.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	private EnemySystem enemySystem;

	public int shotSpeed;
	public int damageAmount=0;

	public AudioSource hitSound;

	public Item.Data weapon;

	//-----------------

	void Awake (){
		// Awake runs during Instantiate, so shotSpeed here is the prefab's value and not one set
		// afterwards; the force is applied only this once.
		GetComponent<Rigidbody>().AddForce(transform.forward*shotSpeed);
		// After 0.1 seconds the collider is made solid, because OnCollisionEnter only fires for a
		// non-trigger collider.
		Invoke("TurnTriggerOff",0.1f);
		// Caps the lifetime at 5 seconds if nothing is hit.
		Invoke("DestroyShot",5);
	}

	//-----------------

	void TurnTriggerOff (){
		GetComponent<Collider>().isTrigger=false;
	}

	void Hit () {
		// Turning the collider back into a trigger stops any further collision callbacks during
		// the one-second delay before destruction.
		GetComponent<Collider>().isTrigger=true;
		GetComponent<MeshRenderer>().enabled=false;
		Invoke("DestroyShot",1);
	}

	void DestroyShot () {
		Destroy(gameObject);
	}

	void OnCollisionEnter (Collision collisionObject){

		hitSound.Play();

		// A target with either tag must carry the matching component (EnemySystem plus Rigidbody,
		// or BreakableTool), or the call that follows throws.
		if(collisionObject.gameObject.tag=="Enemy"){
			enemySystem=collisionObject.gameObject.GetComponent<EnemySystem>() as EnemySystem;
			enemySystem.DecreaseHealth(weapon);
			collisionObject.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward*5000);
		}else if(collisionObject.gameObject.tag=="Breakable"){
			BreakableTool breakableTool=collisionObject.gameObject.GetComponent<BreakableTool>() as BreakableTool;
			if(breakableTool.neededWeaponType==Item.weaponTypes.none){
				breakableTool.Break();
			}
		}

		Hit();
	}
}
