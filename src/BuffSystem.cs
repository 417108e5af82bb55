using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds at most one timed buff. BuffPlayer stores the item, shows its icon, asks PlayerInventory
/// to recompute stats and starts a 30-second countdown. When the countdown ends, the buff resets to
/// a default Item.Data, the icon goes back to itemIcons[0], and stats are recomputed again.
/// </summary>
public class BuffSystem : MonoBehaviour{

	private PlayerInventory playerInventory;

	public Image buffIcon;

	public Item.Data buffItem;
	public float buffTimer;

	//-----------------

	void Awake () {
		playerInventory=GetComponent<PlayerInventory>() as PlayerInventory;
	}

	void Update () {

		// The outer check makes the expiry branch run just once, on the frame the timer crosses
		// zero.
		if(buffTimer>0){
			buffTimer-=Time.deltaTime;

			if(buffTimer<=0){
				buffItem=new Item.Data();
				buffIcon.sprite=playerInventory.database.itemIcons[0];
				playerInventory.CalculateStatsIncrease();
			}
		}
	}

	/// <summary>
	/// A second call while a buff is active replaces the buff and restarts the timer at 30.
	/// </summary>
	public void BuffPlayer (Item.Data item) {
		buffItem=item;
		buffIcon.sprite=playerInventory.database.itemIcons[item.itemID];
		playerInventory.CalculateStatsIncrease();
		buffTimer=30;
	}
}
