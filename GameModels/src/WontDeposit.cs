using System;
using GameModels.Game;

/// <summary>
/// Asked before a no-funds lead page: it shows the form's texts, and continuing opens the page.
/// </summary>
public class WontDeposit : PopupBase
{
	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UILabel buttonLabel;

	private Action _onContinue;

	public override bool DestroyInHide {
		get {
			return true;
		}
	}

	public void Show(Action onContinue, RealMoneyLeadForm lead)
	{
		base.Show();
		_onContinue = onContinue;
		titleLabel.text = lead.Title;
		bodyLabel.text = lead.Body;
		buttonLabel.text = lead.BtnText;
	}

	public void ContinueClick()
	{
		Hide();
		_onContinue();
	}
}
