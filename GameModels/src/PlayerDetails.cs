/*
 * Popup showing a player's picture, name, capital and level at a given x position, and closing
 * itself after a delay.
 */
using UnityEngine;

public class PlayerDetails : PopupBase 
{
	public UITexture pic;
	public UILabel playerName,capital,level;


	public void SetPic(UITexture pic)
	{
		this.pic.mainTexture = pic.mainTexture ;
	}

	/// <summary>
	/// capital must parse as a long and is shown as currency with no decimals. Calling CancelInvoke
	/// before Invoke restarts the 6-second auto-close on every call.
	/// </summary>
	public void SetLabels(string name,string capital,string level,float x)
	{
		playerName.text = name;
		this.capital.text = long.Parse(capital).ToString("C0");
		this.level.text = "Level: "+level;
		gameObject.SetActive (true);

		Vector3 v = gameObject.transform.localPosition;
		v.x = x;
		gameObject.transform.localPosition = v;
		TweenAlpha.Begin(gameObject, 0.6f, 1f);
		CancelInvoke ("OnClose");
		Invoke ("OnClose", 6);

		Show ();

	}

	public void OnClose()
	{
		Hide ();
	}

}
