using UnityEngine;

/// <summary>
/// A breakable object (tag Breakable). One that needs no weapon type breaks at the first hit;
/// the others lose the matching weapon's damage from their health and break at 0.
/// </summary>
public class BreakableTool : MonoBehaviour {

	public Item.weaponTypes neededWeaponType;
	public float healthAmount;

	/// <summary>
	/// Drops through its DropSystem, which also removes the object.
	/// </summary>
	public void Break () {
		GetComponent<DropSystem> ().Drop ();
	}

	public void DecreaseHealth (Item.Data weapon) {
		healthAmount -= weapon.itemDamageAmount;
		if (healthAmount <= 0) {
			Break ();
		}
	}
}
