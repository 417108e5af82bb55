/*
 * Shared item definitions. The enums sort an item into a type and subtypes. Data holds every stat
 * of one item or stack, Recipe pairs an item ID with an amount, and DropItems adds a drop chance.
 * All three are serializable structs, so Unity can show them in the inspector, and assigning one
 * copies every field.
 */
using UnityEngine;

public class Item {

	[System.Serializable]
	public enum itemTypes {none, weapon, armor, tool, compound, ingredient};

	[System.Serializable]
	public enum weaponTypes {none, sword, dagger, axe, hammer, spear, scythe, bow};

	[System.Serializable]
	public enum armorTypes {none, head, top, hand, bottom, foot};

	[System.Serializable]
	public enum itemElements {none, fire, water, earth, dark, light};

	[System.Serializable]
	public enum compundTypes {none, teleport, bomb};

	[System.Serializable]
	public enum toolTypes {none, enchant, placeable};

	[System.Serializable]
	public enum ingredientTypes {none,fruit};

	//-----------------

	[System.Serializable]
	public struct Data{

		public string itemName;
		/// <summary>
		/// Used as an index into database.itemRarities, so it must stay within that array.
		/// </summary>
		public int itemRarity;

		public itemTypes itemType;
		public weaponTypes weaponType;
		public armorTypes armorType;
		public itemElements itemElement;
		public compundTypes compundType;
		public toolTypes toolType;
		public ingredientTypes ingredientType;

		/// <summary>
		/// Stack size; ChestSystem treats 0 as an empty slot and shows counts only for compound and
		/// ingredient items.
		/// </summary>
		public int itemAmount;

		public int itemDamageAmount;
		public int itemSpeedAmount;
		public int itemRangeAmount;

		public int healthAmount;
		public int attackAmount;
		public int defenceAmount;
		public int speedAmount;
		public int healAmount;

		public int drainPercent;
		public int reflectPercent;
		public int experiencePercent;
		public int goldPercent;

		public int growSpeed;

		public int firstEnchantItem;
		public int secondEnchantItem;
		public int thirdEnchantItem;

		public int shotID;

		public int itemBuyPrice;
		public int itemSellPrice;

		/// <summary>
		/// Indexes database.itemIcons and itemObjects. The default 0 maps to itemIcons[0], the icon
		/// BuffSystem shows when no buff is active.
		/// </summary>
		public int itemID;

		public string itemDescription;
	}

	[System.Serializable]
	public struct Recipe{

		public int itemID;
		public int itemAmount;
	}

	[System.Serializable]
	public struct DropItems{

		public int itemID;
		public int itemAmount;
		/// <summary>
		/// Compared with Random.value once per unit, so values from 0 to 1 act as a probability.
		/// </summary>
		public float dropChanceRate;
	}
}
