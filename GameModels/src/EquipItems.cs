/*
 * Equips a configured list of items onto this object's InvEquipment at startup, adding that
 * component if it is missing, and then removes itself. Each ID is looked up in InvDatabase, given
 * a random quality and an item level within the base item's range, and equipped in array order.
 * IDs that cannot be found only log a warning.
 */
using UnityEngine;

/// <summary>
/// Example script showing how a set of items can be placed into the player's equipment automatically.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment inv = GetComponent<InvEquipment>();

            if (inv == null)
            {
                inv = gameObject.AddComponent<InvEquipment>();
            }

            int maxQuality = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int itemID = itemIDs[i];
                InvBaseItem baseItem = InvDatabase.FindByID(itemID);

                if (baseItem != null)
                {
                    InvGameItem item = new InvGameItem(itemID, baseItem);
                    // Random.Range on ints excludes its upper bound, so quality is one of 0
                    // through 11.
                    item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

                    item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
                    inv.Equip(item);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + itemID);
            }
        }

        Destroy(this);
    }
}
