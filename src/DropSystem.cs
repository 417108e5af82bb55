/*
 * Spawns loot and then removes its own object. Awake finds the Database by the object name
 * "Database Object". Drop rolls each DropItems entry once per unit of itemAmount. Every success
 * instantiates that item's prefab two units above, with a random yaw and a small push, and marks
 * it as a drop so ItemSystem treats it as collectible.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropSystem : MonoBehaviour {

	private GameObject databaseObject;
	private Database database;

	public List<Item.DropItems> dropItems = new List<Item.DropItems>();

	//-----------------

	void Awake () {
		databaseObject=GameObject.Find("Database Object");
		database=databaseObject.GetComponent<Database>() as Database;
	}

	public void Drop () {

		GameObject itemObject;
		ItemSystem itemSystem;

		foreach(Item.DropItems tempItem in dropItems){

			// Each unit is an independent roll. For example, itemAmount 3 with dropChanceRate 0.5
			// gives three 50% rolls, so 0 to 3 objects; a rate of 0 never spawns.
			for(int i=0; i<tempItem.itemAmount; i++){
				if(Random.value<tempItem.dropChanceRate){
					itemObject=Instantiate(database.itemObjects[tempItem.itemID],new Vector3(transform.position.x,transform.position.y+2,transform.position.z),transform.rotation) as GameObject;
					itemObject.transform.localEulerAngles=new Vector3(0,Random.Range(0.0f,360.0f),0);

					// When more than one object may spawn, random upward and forward forces of up
					// to 40 spread them apart; a lone item only gets a small push of 10 straight
					// up.
					if(dropItems.Count>1 || tempItem.itemAmount>1){
						itemObject.GetComponent<Rigidbody>().AddForce(Vector3.up*Random.Range(0.0f,40.0f));
						itemObject.GetComponent<Rigidbody>().AddForce(itemObject.transform.forward*Random.Range(0.0f,40.0f));
					}else{
						itemObject.GetComponent<Rigidbody>().AddForce(Vector3.up*10);
					}

					itemSystem=itemObject.GetComponent<ItemSystem>() as ItemSystem;
					// This is set after Instantiate, so ItemSystem's Awake has already run and
					// reads the flag later, in Update and DestroyItem.
					itemSystem.isThisItemDrop=true;
				}
			}
		}

		// The dropper is destroyed after one call, so Drop runs only once for each object.
		Destroy(gameObject);
	}
}
