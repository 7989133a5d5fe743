using UnityEngine;

/// <summary>
/// In order to test the inventory system, equip these items on the target.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Database IDs to equip on Start; null or empty equips nothing.
	/// </summary>
	public int[] itemIDs;

	void Start ()
	{
		// Equipment is only added when there are items to equip.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// All items need to be placed in an equipment script that implements the Equip() function
			InvEquipment equipment = GetComponent<InvEquipment>();
			// Adds InvEquipment when the object lacks one, so Equip always has a target.
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// Highest quality level
			int maxQuality = 12;

			// IDs that do not resolve are logged and skipped, and the rest are still equipped.
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemID, baseItem);
					// Random.Range with ints excludes the max, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}

		// Removes only this component after the single run; the equipment stays.
		Destroy(this);
	}
}
