/*
 * Collects a player's first name, last name, email and phone in a popup. Fields are filled from
 * stored player data, and the phone prefix is filled once a country is known. Submit runs local
 * checks first, then asks the backend to validate the phone asynchronously. Only inside that
 * callback are the details sent, an event logged and the popup hidden.
 */
using System;
using System.Collections;
using UnityEngine;

public class WelcomeLead : PopupBase {
	public UILabel titlelbl1, titlelbl2;
	public UISprite pic;
	public LabelLanguage firstNameLabel;
	public LabelLanguage lastNameLabel;
	public UILabel emailLabel, phoneLabel, PrefixphoneLabel, resultLabel;
	public GameObject FBConnectbtn;
	public override bool DestroyInHide {
		get {
			return true;	//will load again asset if open again
		}
	}

	public void ClearError() {
		resultLabel.text = string.Empty;
	}

	public override void Show()
	{
		base.Show();

		// For Arabic, both titles are mirrored horizontally by negating their x (for example, 120
		// becomes -120), and the logo sprite is swapped.
		if (LanguageManager.instance.currentLanguage == LanguageManager.Language.ar) {
			titlelbl1.transform.localPosition = new Vector2(-1 * titlelbl1.transform.localPosition.x, titlelbl1.transform.localPosition.y);
			titlelbl2.transform.localPosition = new Vector2(-1 * titlelbl2.transform.localPosition.x, titlelbl2.transform.localPosition.y);
			pic.spriteName = "logo_R";
		}
		MarketMadnessGameView.instance.LogEvent( "WelcomeLead", "Opened",string.Empty);

		// Filling runs as a coroutine because the phone prefix may not be known yet.
		StartCoroutine(initInputs());
	}

	public override bool isCloseableFromBack {
		get {
			return false;
		}
	}

	public void FBConnect() {
		// After the login callback the inputs are filled again, so data loaded by the login can
		// replace what was shown.
		BackEnd.instance.FirstLoginToFacbook( () => {
			StartCoroutine(initInputs());
		});
	}
	/// <summary>
	/// The country prefix text is joined directly to the typed digits, with no separator.
	/// </summary>
	private string phonenumber {
		get {
			return PrefixphoneLabel.text+phoneLabel.text;
		}
	}

	IEnumerator initInputs()
	{
		FBConnectbtn.SetActive(!MarketMadnessFacebook.instance.IsFBUser);

		// Only the first two space-separated parts are used, so "Ann Marie Lee" gives first "Ann"
		// and last "Marie".
		if (AppData.instance.playerData.Name.Contains(" ")) {
			firstNameLabel.text = AppData.instance.playerData.Name.Split(' ')[0];
			lastNameLabel.text = AppData.instance.playerData.Name.Split(' ')[1];
		}
		if (!string.IsNullOrEmpty(AppData.instance.playerData.Email))
		{
			emailLabel.text = AppData.instance.playerData.Email;
		}
		if (!string.IsNullOrEmpty(AppData.instance.playerData.PhoneNumber))
		{
			phoneLabel.text = AppData.instance.playerData.PhoneNumber;
		}

		// Polls once per fixed update until the country is set, and the prefix label keeps its
		// text until then.
		while (AppData.instance.Country == null) {
			yield return new WaitForFixedUpdate ();
		}
		PrefixphoneLabel.text = AppData.instance.Country.CountryPhoneCode;
	}
	public void Submit() {
		// Checks run in order, and only the first failure is shown.
		if (!IsValidName()) {
			resultLabel.text = "Name Not Valid.";
			return;
		}
		if(!IsValidEmail(emailLabel.text) ){
			resultLabel.text = "Email Not Valid.";
			return;
		}
		if(!IsValidPhone(phoneLabel.text) ){
			resultLabel.text = "Phone Not Valid.";
			return;
		}

		resultLabel.text = "Submitting...";
		StartCoroutine(BackEnd.instance.ValidatePhoneNumber(phoneLabel.text,(result) =>{
			var response = JSON.Parse(result);
			// A missing "valid" field does not reject the number; only an explicit false stops the
			// submit.
			if(response["valid"] != null && !response["valid"].AsBool){
				resultLabel.text = "Phone Not Valid.";
				MarketMadnessGameView.instance.LogEvent("PhoneValidation", phonenumber, "not valid");
				return;
			}

			string phoneToSend = phonenumber;
			// When the service returns an international format, it replaces the locally joined
			// prefix and number.
			if(response["international_format"] != null && !string.IsNullOrEmpty(response["international_format"].Value)){
				phoneToSend = response["international_format"].Value;
				MarketMadnessGameView.instance.LogEvent("PhoneValidation", phoneToSend, "valid");
			}

			//send details to server
			BackEnd.instance.SendWelcomeDetails(emailLabel.text,firstNameLabel.text+" "+lastNameLabel.text,phoneToSend);
			MarketMadnessGameView.instance.LogEvent("Lead", "WelcomeSubmited",string.Empty);
			Hide();
		}));
	}

	private bool IsValidName(){
		return IsValidFName() && IsValidLName();
	}

	/// <summary>
	/// Text equal to the localized placeholder counts as not filled in.
	/// </summary>
	private bool IsValidFName(){
		return !string.IsNullOrEmpty(firstNameLabel.text) && firstNameLabel.text != LanguageManager.instance.GetValue("WelcomeLeadFirstName");
	}

	private bool IsValidLName(){
		return !string.IsNullOrEmpty(lastNameLabel.text) && lastNameLabel.text != LanguageManager.instance.GetValue("WelcomeLeadLastName");
	}

	private bool IsValidEmail(string email){
		return new System.Text.RegularExpressions.Regex(@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Match(email).Success;
	}
	
	private bool IsValidPhone(string phone){
		// Rejects a number in which one character repeats length minus one times in a row, so
		// "55555" matches (.)\1{3}. Otherwise the number needs more than four characters and the
		// label must differ from the localized tip.
		if (System.Text.RegularExpressions.Regex.IsMatch(phone, "(.)\\1{" + (phone.Length - 2) + "}"))
			return false;
		else
			return (phone.Length > 4 && phoneLabel.text != LanguageManager.instance.GetValue("dedPhoneTip"));
	}
}
