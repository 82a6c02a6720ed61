using System;

/// <summary>
/// Asks the player to approve registering with the details already given; approving runs the
/// callback.
/// </summary>
public class ApproveRegLead : PopupBase
{
	private Action _onApprove;

	public override bool DestroyInHide {
		get {
			return true;
		}
	}

	public void Show(Action onApprove)
	{
		base.Show();
		_onApprove = onApprove;
	}

	public void ApproveClick()
	{
		Hide();
		_onApprove();
	}
}
