using UnityEngine;

/// <summary>
/// Specialized version of the UI Item Slot designed to handle Item Storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Reference to the item storage that contains this inventory slot.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// Which slot of the item storage does this instance of UI Item Slot manage?
	/// </summary>

	public int slot;

	/// <summary>
	/// Observe the specified storage's slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the existing item, returning the old one.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
