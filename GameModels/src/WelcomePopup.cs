/*
 * Shows a money amount formatted as currency. When hidden, it rewinds its tweens and runs the
 * callback passed to Show.
 */
using System;
using UnityEngine;


public class WelcomePopup : PopupBase {
	public UISprite powerUpSprite;
	public UILabel label;
	private int MoneyCount;
	private Action actionOnClose;
	public override bool DestroyInHide {
		get {
			return true;	//will load again asset if open again
		}
	}

	public override void Hide()
	{
		base.Hide();

		// Rewinding lets the tweens play from the start the next time the popup opens.
		UITweener[] components = GetComponents<UITweener>();
		for (int index = 0; index < components.Length; ++index)
		{
			components[index].ResetToBeginning();
		}
		if(actionOnClose!=null){ actionOnClose(); }
	}

	public void Show(int moneyCount,Action actionOnClose) {		
		base.Show();
		this.actionOnClose = actionOnClose;
		this.MoneyCount = moneyCount;
		// "C0" uses the current culture's currency symbol with no decimals, so 1500 shows as
		// $1,500 under en-US.
		label.text = moneyCount.ToString("C0");
	}
}
