/*
 * Popup announcing a newly opened trade center; it is destroyed on hide.
 */
using UnityEngine;


public class NewTradeCenterDialog :  PopupBase  {

	public UISprite tcSprite;
	public UILabel label,bunosLbl;
	private System.Action action;

	private int Bonus;


	public override bool DestroyInHide {
		get
		{
			return true;
		}
	}


	/// <summary>
	/// Takes the current center's opening bonus off PersonalCapital up front and shows it as
	/// currency. Hide later passes the bonus to the top bar's AddPersonalCapital and then runs the
	/// given callback.
	/// </summary>
	public void Show (LocationViewModel tcCurr,LocationViewModel tcNext, System.Action action) {

		Bonus = tcCurr.BonusWhenOpened;
		MarketMadnessGameView.instance.MarketMadnessGame.Player.PersonalCapital -=Bonus;
		bunosLbl.text = Bonus.ToString ("C0");
		this.action = action;
		base.Show();

		// The label shows the next center's minimum stars, while the sprite comes from the current
		// center's icon id.
		label.text = MonoSingleton<LanguageManager>.instance.GetValue("dedOpensAt")+" "+tcNext.MinimumStars;
		tcSprite.spriteName = "mentor" + tcCurr.ClientIconId.ToString();
	}
	
	
	public override void Hide()
	{
			var oldVal = MarketMadnessGameView.instance.MarketMadnessGame.Player.PersonalCapital;
			((LobbyTopBar)MarketMadnessGameView.instance.topBar.GetComponent(typeof(LobbyTopBar))).AddPersonalCapital(oldVal,Bonus);
		action.Invoke ();
		base.Hide();
		
	}
	
	
	public void OnShare()
	{
		print ("OnShare");
	}


}
