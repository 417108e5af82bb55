/*
 * Holds the index that MovingItems passes on when an item is dropped here.
 */
using UnityEngine;

public class EnchantSlot : MonoBehaviour {
	public int slotNumber;
}
