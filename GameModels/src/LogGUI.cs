using UnityEngine;

public class LogGUI : MonoBehaviour
{
		public UILabel title, text;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Hides the log panel by deactivating its GameObject rather than destroying it.
	/// </summary>
	public void exit()
	{
		this.gameObject.SetActive(false);
	}
}
