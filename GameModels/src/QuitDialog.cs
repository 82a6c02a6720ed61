/*
 * Quit confirmation that replaces PopupBase's Show and Hide. It switches the shared block collider
 * on and off itself, and OnYes exits the application.
 */
using UnityEngine;

public class QuitDialog : PopupBase 
{

	public GameObject popUpPrefab;

	public void OnYes()
	{
		Application.Quit();
	}

	public override void Hide()
	{
		// The block collider stays on while the game view's popupBase is set.
		if (MarketMadnessGameView.instance.popupBase==null)
			MarketMadnessGameView.instance.blockCollider.SetActive(false);
		Destroy(GetComponent<TweenScale>());
		gameObject.SetActive (false);
	}

	public override void Show()
	{
	
		gameObject.SetActive (true);
		TweenScale.Begin(gameObject, 0.5f, Vector2.one);
		MarketMadnessGameView.instance.blockCollider.SetActive(true);
	}


	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MarketMadnessGameView.instance.quitDialog.GetComponent<QuitDialog>().Hide();
		}
	}
}
