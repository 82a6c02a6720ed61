using UnityEngine;

/// <summary>
/// Specialized version of the UI Item Slot designed to handle equipment pieces.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Reference to the equipment that contains this inventory slot.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Which piece of the equipment contains this inventory slot?
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Observe the specified equipment's slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the existing item, returning the old one.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
