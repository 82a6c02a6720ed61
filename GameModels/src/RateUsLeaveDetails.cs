/*
 * A rate-us popup that collects a name, email, phone number and comment and sends them to the back
 * end. Show prefills the labels from stored player data where it exists. Submit starts SubmitCR
 * and marks the rating as done in PlayerPrefs. SubmitCR builds a GET URL from the label texts and
 * waits for the response, then hides the popup on success or shows the error.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;


public class RateUsLeaveDetails : PopupBase
{

    public LabelLanguage nameLabel;
    public UILabel emailLabel;
    public UILabel phoneLabel;
    public UILabel PrefixphoneLabel;
    public UILabel resultLabel;
    public UILabel commentLbl;


    /// <summary>
    /// The full number is the prefix label's text directly followed by the number label's text,
    /// with no separator.
    /// </summary>
    private string phonenumber
    {
        get { return this.PrefixphoneLabel.text +  this.phoneLabel.text; }
    }
    public override void Show()
    {
        base.Show();

        // Each prefill runs only when its source is non-empty; otherwise the label keeps its
        // current text.
        if (!string.IsNullOrEmpty(AppData.instance.playerData.PhoneNumber))
        {
            this.phoneLabel.GetComponent<LabelLanguage>().Key = string.Empty;
            this.phoneLabel.text = AppData.instance.playerData.PhoneNumber;
        }


        if (MonoSingleton<MarketMadnessFacebook>.instance.IsFBUser)
        {
            nameLabel.Key = string.Empty;
            nameLabel.text = MarketMadnessGameView.instance.MarketMadnessGame.Player.Name;
        }
        
        


        // Country may be null, so it is checked before its phone code is read.
        if (AppData.instance.Country != null && !string.IsNullOrEmpty(AppData.instance.Country.CountryPhoneCode))
            this.PrefixphoneLabel.text  = AppData.instance.Country.CountryPhoneCode;


        if (!string.IsNullOrEmpty(AppData.instance.playerData.Email))
            this.emailLabel.text = AppData.instance.playerData.Email;
    }


    public void Submit()
    {
        this.resultLabel.text = string.Empty;
        this.resultLabel.text = "Submitting...";
        StartCoroutine(SubmitCR());

     

        // This is written as soon as the request starts, so the flag is set whether or not the
        // upload later succeeds.
        PlayerPrefs.SetInt("RateUs", 1);
    }



    bool IsValidEmail(string email)
    {
        Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
        Match match = regex.Match(email);
        return match.Success;
    }



    bool IsValidPhone(string phone)
    {
        long phonenumber;
        long.TryParse(phone, out phonenumber);
        return  (phonenumber > 100000);
    }


    IEnumerator SubmitCR()
    {
        
        StringBuilder sb = new StringBuilder();
        sb.Append(MonoSingleton<BackEnd>.instance.GetBaseUrl());
        sb.Append("/phonedata/rateus");
        sb.Append("?leadsource=mobile");
        sb.Append("&" + MonoSingleton<BackEnd>.instance.GetAccessCode());
        sb.Append("&userId=");
        sb.Append(WWW.EscapeURL(AppData.instance.playerData.Id));
        sb.Append("&userEmail=");
        sb.Append(WWW.EscapeURL(emailLabel.text));
        sb.Append("&username=");
        sb.Append(WWW.EscapeURL(nameLabel.text));
        sb.Append("&phoneNumber=");
		sb.Append(WWW.EscapeURL(phonenumber));
        sb.Append("&Comment=");
        sb.Append(WWW.EscapeURL(commentLbl.text));
        string url = sb.ToString();
        // A new Guid makes each request URL distinct.
        url += "&guid="+System.Guid.NewGuid();

        WWW www = new WWW(url);
        yield return www;
        // A null error means success, so the popup closes; otherwise the popup stays open and
        // resultLabel shows the error text.
        if (www.error == null)
        {
            resultLabel.text = "submit completed";
            Hide();
        }
        else
        {
            resultLabel.text = www.error;
        }
        www.Dispose();
    }
}
