using UnityEngine;

/// <summary>
/// Behaviour for an item placed in the world; only drops (isThisItemDrop) run its logic. While
/// physics moves the item it waits for the rigidbody to sleep, then freezes it, makes the collider
/// a trigger and polls CanCollectItem every 0.1 seconds. A frozen item bobs up and down. Once the
/// player is close and the inventory accepts part of the stack, the item flies to the player, then
/// vanishes or resumes bobbing with what is left.
/// </summary>
public class ItemSystem : MonoBehaviour {

	public Item.Data itemData;

	private GameObject player;
	private PlayerInventory playerInventory;

	public Item.Recipe[] itemRecipe=new Item.Recipe[12];

	/// <summary>
	/// Decides the bob direction: true moves up and false moves down.
	/// </summary>
	private bool isGrounded;

	/// <summary>
	/// Seconds left in the current two-second bob phase.
	/// </summary>
	private float moveUpTimer=2;

	/// <summary>
	/// True while the item flies to the player; it also blocks further collection polls.
	/// </summary>
	private bool playerCollect;

	public bool isThisItemDrop;
	private RaycastHit hit;

	//-----------------

	void Awake () {
		player=GameObject.FindGameObjectWithTag("Player");
		playerInventory=player.GetComponent<PlayerInventory>() as PlayerInventory;

		// The check runs 100 seconds later, so items flagged as drops after Instantiate still
		// expire, while other items stay.
		Invoke("DestroyItem",100);
	}

	void Update () {
		if(isThisItemDrop){
			// The switch to kinematic in CheckIfItemNotMoving marks the item as settled, and from
			// then on only ItemMovement runs.
			if(!GetComponent<Rigidbody>().isKinematic){
				CheckIfItemNotMoving();
			}else{
				ItemMovement();
			}
		}
	}

	void ItemMovement () {
		if(!playerCollect){
			if(moveUpTimer>0){
				moveUpTimer-=Time.deltaTime;
				if(isGrounded){
					transform.Translate(Vector3.up*0.5f*Time.deltaTime);
				}else{
					transform.Translate(Vector3.down*0.5f*Time.deltaTime);
				}
			}else{
				// At 0.5 units per second, each two-second phase moves about one unit, so the item
				// swings over roughly one unit.
				isGrounded=!isGrounded;
				moveUpTimer=2;
			}
		}else{
			// Lerp clamps t at 1, so below about 35 fps the item snaps to the target; at 60 fps it
			// covers about 58% of the gap each frame.
			transform.position=Vector3.Lerp(transform.position,player.transform.position+Vector3.up*1.0f,35.0f*Time.deltaTime);
			if(Vector3.Distance(transform.position,player.transform.position+Vector3.up*1.0f)<0.3f){
				// Anything left over means the inventory took only part, so the item stays near
				// the player and the repeating poll can try again.
				if(itemData.itemAmount>0){
					playerCollect=false;
				}else{
					Destroy(gameObject);
				}
			}
		}
	}

	void CanCollectItem (){
		if(!playerCollect && isThisItemDrop && Vector3.Distance(transform.position,player.transform.position+Vector3.up*1.0f)<4){
			// The return value is treated as the amount not taken; if it equals the current
			// amount, nothing happens.
			int tempAmount=playerInventory.AddItem(itemData);
			if(tempAmount<itemData.itemAmount){
				playerInventory.SortInventory();
				itemData.itemAmount=tempAmount;
				playerCollect=true;
			}
		}
	}

	void CheckIfItemNotMoving () {
		if(GetComponent<Rigidbody>().IsSleeping()){
			// This can only start once, because the item becomes kinematic and Update stops
			// calling this method.
			InvokeRepeating("CanCollectItem",0.3f,0.1f);
			GetComponent<Rigidbody>().isKinematic=true;
			GetComponent<Collider>().isTrigger=true;
			isGrounded=true;
		}
	}

	void DestroyItem () {
		if(isThisItemDrop){
			Destroy(gameObject);
		}
	}
}
