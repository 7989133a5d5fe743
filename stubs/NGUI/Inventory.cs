// Stand-in for NGUI's inventory example: item kinds (InvBaseItem) kept in databases (InvDatabase),
// items made from them (InvGameItem) and what a character has equipped (InvEquipment).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Hand, OffHand, Torso, Shoulder, Wrist, Feet, Finger }

	public int id16;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
}

[Serializable]
public class InvGameItem
{
	public enum Quality { Ruined, Poor, Chipped, Used, Plain, Fine, Good, Choice, Superb, Rare, Heroic, Mythic }

	int mBaseItemID;
	public Quality quality;
	public int itemLevel = 1;
	public InvBaseItem baseItem;

	public InvGameItem(int id, InvBaseItem bi) { mBaseItemID = id; baseItem = bi; }

	public int baseItemID { get { return mBaseItemID; } }
	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
	/// <summary>This database's number: the high 16 bits of its items' 32-bit ids.</summary>
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The active databases in the scene.</summary>
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	/// <summary>The item of id32 = databaseID &lt;&lt; 16 | id16, or null.</summary>
	public static InvBaseItem FindByID(int id32)
	{
		foreach (InvDatabase db in list)
			if (db.databaseID == id32 >> 16) return db.items.Find(i => i.id16 == (id32 & 0xFFFF));
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	/// <summary>One item a slot (Hand first), null where none is equipped.</summary>
	InvGameItem[] mItems;

	/// <summary>Puts item in its slot and returns the one it replaces; an item without a slot is returned unequipped.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null) return null;
		if (item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None)
		{
			Debug.LogWarning("Can't equip item " + item.baseItemID + ": it has no slot");
			return item;
		}
		if (mItems == null) mItems = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length - 1];
		int index = (int)item.baseItem.slot - 1;
		InvGameItem prev = mItems[index];
		mItems[index] = item;
		return prev;
	}

	public override string ToString()
	{
		var names = new List<string>();
		if (mItems != null) foreach (InvGameItem i in mItems) if (i != null) names.Add(i.baseItem.slot + "=" + i.name + " (level " + i.itemLevel + ")");
		return names.Count == 0 ? "nothing equipped" : string.Join(", ", names);
	}
}
