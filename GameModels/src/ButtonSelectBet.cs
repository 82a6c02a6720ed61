using UnityEngine;

/// <summary>
/// Up or down button of a graph: a click bets that way.
/// </summary>
public class ButtonSelectBet : MonoBehaviour
{
	public Bet bet;
	public GraphView GraphView;

	void OnClick()
	{
		GraphView.StartBet(bet);
	}
}
