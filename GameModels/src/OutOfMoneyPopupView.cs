using System;

/// <summary>
/// Arena pop-up for a player under the minimum stake; its button resets the capital through the
/// given callback.
/// </summary>
public class OutOfMoneyPopupView : PopupBase
{
	private Action _onReset;

	public override bool DestroyInHide {
		get {
			return true;
		}
	}

	public void Show(Action onReset)
	{
		base.Show();
		_onReset = onReset;
	}

	public void ResetClick()
	{
		Hide();
		_onReset();
	}
}
