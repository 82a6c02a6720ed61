using UnityEngine;

/// <summary>
/// One trade's icon in the GraphIcons strip: asset sprite, zoom glow and the bet's timer ring.
/// </summary>
public class GraphIconContainer : MonoBehaviour
{
	public UISprite IconSprite;
	public GameObject glow;
	public UISprite colorSprite;
	public UILabel timerLabel;

	public GraphIcon Icon { get; set; }

	void OnClick()
	{
		Icon.OnClick();
	}
}
