using UnityEngine;

/// <summary>
/// Click on this object to create a new random item and equip it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
    public InvEquipment equipment;

    void OnClick ()
    {
        if (equipment == null) return;

        // Only the first database is used, so InvDatabase.list must hold at least one entry.
        var items = InvDatabase.list[0].items;
        if (items.Count == 0) return;

        int maxQuality = 12;
        // The list index is also passed as the item ID.
        int itemID = Random.Range(0, items.Count);

        InvBaseItem baseItem = items[itemID];
		
		InvGameItem item = new InvGameItem(itemID, baseItem);
        // Quality falls in 0–11, because the maximum is exclusive.
        item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

        item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
        equipment.Equip(item);
    }
}
