using UnityEngine;

/// <summary>
/// Tells the player that a newer version is in the store; ShowPopup only makes it, so it shows
/// itself.
/// </summary>
public class NewVersionPopupView : PopupBase
{
	public void Start()
	{
		Show();
	}
}
