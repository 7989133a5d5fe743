// NGUI's inventory example (--scene inventory): a database of items, a character that EquipItems
// equips at start (one id unknown), and a button whose tap equips a random item on it.
using UnityEngine;

namespace Example
{
	public static class InventoryScene
	{
		public static void Build()
		{
			InvDatabase db = new GameObject("Database").Add<InvDatabase>();
			string[] names = { "Sword", "Shield", "Chainmail", "Pauldrons", "Bracers", "Boots", "Ring" };
			for (int i = 0; i < names.Length; i++)
				db.items.Add(new InvBaseItem { id16 = i, name = names[i], slot = (InvBaseItem.Slot)(i + 1), minItemLevel = 1 + i * 5, maxItemLevel = 10 + i * 5 });
			GameObject player = new GameObject("Player");
			InvEquipment equipment = player.Add<InvEquipment>();
			player.Add<EquipItems>().itemIDs = new[] { 0, 2, 5, 99 };
			GameObject button = new GameObject("Equip Random Item");
			button.Box();
			button.Add<EquipRandomItem>().equipment = equipment;
		}
	}
}
