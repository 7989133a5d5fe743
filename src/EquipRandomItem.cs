using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// In order to test the inventory system, equip these items on the target.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// When unset, clicks do nothing.
	/// </summary>
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is used; the list index doubles as the item ID.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// An empty list is skipped, because Random.Range(0, 0) would give an index that is out of
		// range.
		if (items.Count == 0) return;

		// Highest quality level
		int maxQuality = 12;

		// Random item
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		InvGameItem item = new InvGameItem(index, baseItem);

		// Int Random.Range excludes maxQuality, giving 0 to 11.
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
