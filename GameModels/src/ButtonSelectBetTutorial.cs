using UnityEngine;

/// <summary>
/// The tutorial's stand-in for ButtonSelectBet: a click goes through StartBetTutorial.
/// </summary>
public class ButtonSelectBetTutorial : MonoBehaviour
{
	public Bet bet;
	public GraphView GraphView;

	void OnClick()
	{
		GraphView.StartBetTutorial(bet);
	}
}
