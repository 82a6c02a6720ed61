using UnityEngine;

/// <summary>
/// Button that opens the lead page of the form with ButtonId.
/// </summary>
public class ButtonTestLead : MonoBehaviour
{
	public string ButtonId;

	void OnClick()
	{
		MarketMadnessGameView.instance.OpenLeadPage(ButtonId);
	}
}
