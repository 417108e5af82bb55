using UnityEngine;

/// <summary>
/// An enemy projectile aimed at the player when it spawns. A straight shot gets a shotSpeed push; a
/// top shot gets an upward push of 50 plus a forward push scaled by distance, which makes a lob.
/// Its trigger tracks whether the player is near. On the first solid collision it spawns
/// explosionObject and damages the player only if they are in range.
/// </summary>
public class Shot : MonoBehaviour {

	private PlayerSystem playerSystem;

	private GameObject player;

	public GameObject explosionObject;

	public enum shotTypes {straight, top};
	public shotTypes shotType;

	public int shotSpeed;

	public int damageAmount;

	/// <summary>
	/// Passed to PlayerSystem.DecreaseHealth on impact, so the spawner must set these.
	/// </summary>
	public GameObject enemy;
	public int enemyAttackAmount;

	public bool isPlayerInRange;

	//-----------------

	void Awake (){

		player=GameObject.Find("Player");
		playerSystem=player.GetComponent<PlayerSystem>() as PlayerSystem;

		// Awake runs during Instantiate, so the shot is aimed and pushed using the prefab's
		// shotType and shotSpeed.
		transform.LookAt(player.transform.position);

		if(shotType==shotTypes.straight){
			GetComponent<Rigidbody>().AddForce(transform.forward*shotSpeed);
		}else if(shotType==shotTypes.top){
			GetComponent<Rigidbody>().AddForce(Vector3.up*50);
			// For example, a player 10 units away gives a forward push of 30 on top of the upward
			// 50.
			GetComponent<Rigidbody>().AddForce(transform.forward*Vector3.Distance(transform.position, player.transform.position)*3);
		}

		Invoke("TurnTriggerOff",0.1f);
		Invoke("DestroyShot",5);
	}

	void OnTriggerEnter (Collider colliderObject){
		if(colliderObject.tag=="Player"){
			isPlayerInRange=true;
		}
	}

	void OnTriggerExit (Collider colliderObject){
		if(colliderObject.tag=="Player"){
			isPlayerInRange=false;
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

		Instantiate(explosionObject,transform.position,transform.rotation);

		// Damage depends on whether the player is inside the trigger, not on what was hit, so
		// striking the ground near the player still counts.
		if(isPlayerInRange){
			playerSystem.DecreaseHealth(enemy,enemyAttackAmount,damageAmount);
		}

		// Turning the collider off stops repeat collisions; the object lasts until the 5-second
		// DestroyShot, and GetChild(0) needs a child.
		GetComponent<Collider>().enabled=false;
		Destroy(gameObject.transform.GetChild(0).gameObject);
	}
}
