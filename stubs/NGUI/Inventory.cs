// Stand-in for NGUI's inventory example types (InvBaseItem, InvGameItem, InvEquipment, InvDatabase,
// UIItemSlot, UIItemStorage) as far as the game files call them.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body }

    public int id;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}

public class InvGameItem
{
    public enum Quality { Lowest = 0, Highest = 11 }

    public int id;
    public InvBaseItem baseItem;
    public Quality quality;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }
}

public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        return mItems.TryGetValue(slot, out item) ? item : null;
    }

    // Puts item in the slot and gives back the one it held.
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvGameItem prev = GetItem(slot);
        // NGUI's Replace refuses an item whose base item belongs to another slot and hands it
        // back. This stub stores any item in any slot.
        mItems[slot] = item;
        return prev;
    }
}

public class InvDatabase : MonoBehaviour
{
    static readonly List<InvDatabase> mAll = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    // The enabled databases.
    public static InvDatabase[] list { get { return mAll.ToArray(); } }

    void OnEnable() { mAll.Add(this); }

    void OnDisable() { mAll.Remove(this); }

    public static InvBaseItem FindByID(int id)
    {
        // NGUI splits the id into a database id in the upper bits and an item id in the lower
        // bits. This stub instead compares the whole id with each item's id in every enabled
        // database.
        foreach (var db in mAll)
            foreach (var item in db.items)
                if (item.id == id) return item;
        return null;
    }
}

public abstract class UIItemSlot : MonoBehaviour
{
    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);
}

public class UIItemStorage : MonoBehaviour
{
    readonly Dictionary<int, InvGameItem> mItems = new Dictionary<int, InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        InvGameItem item;
        return mItems.TryGetValue(slot, out item) ? item : null;
    }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        InvGameItem prev = GetItem(slot);
        mItems[slot] = item;
        return prev;
    }
}
