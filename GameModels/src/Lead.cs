/*
 * Drives a lead-capture popup. Show lays out the form for the given RealMoneyLeadForm's type and
 * fills the fields from stored player data through initInputs. Submit then checks the entries
 * before SubmitCR validates the phone with the backend and registers the lead. The form passed to
 * Show is kept in realMoneyLeadForm and read again by Submit and SubmitCR, so Show must run first.
 * Education and download forms skip the inputs and only open a page or URL. Finished paths close
 * the popup, mostly through Close, which animates it away and destroys it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameModels.Game;
using UnityEngine;
using System.Text.RegularExpressions;
using DarkTonic.MasterAudio;

public class Lead : PopupBase {

    public LabelLanguage nameLabel;
    public UILabel emailLabel;
    public UILabel phoneLabel;
    public UILabel PrefixphoneLabel;
    public UILabel resultLabel;
    public UILabel titleLbl;
    public UILabel PasswordLbl;
    public UILabel subTitleLbl;
    public UILabel submitLbl;
    public UILabel riskLbl;
    public UITexture texture;
    public GameObject passwordGA;
    public GameObject phoneGA;
    public GameObject nameGO;
    public GameObject emailGO;
    public UIGrid grid;
    public UITexture logo;
    public GameObject FBConnectbtn;
    public GameObject ExitGO;
    public UISprite SubmitButton;


    GameModels.Game.RealMoneyLeadForm realMoneyLeadForm;

    public override bool isCloseableFromBack
    {
        get
        {
            return false;
        }
    }

    public void HideExitGO()
    {
        ExitGO.SetActive(false);
    }

    /// <summary>
    /// Joins the country prefix label and the local number label with no separator, e.g. "44" and
    /// "7700900" give "447700900".
    /// </summary>
    string phonenumber
    {
        get { return PrefixphoneLabel.text + phoneLabel.text; }
    }

    public override void Hide()
    {

        MarketMadnessGameView.instance.Block(false);
        Close();
    }

    /// <summary>
    /// Chains three steps: shrink, start the PingPong TweenScale, then move toward a point 20 units
    /// in from the lower-left corner before destroying the object. With a 1280x720 screen the
    /// target is (-620, -340), because the halves use integer division.
    /// </summary>
    public void Close()
    {
        MarketMadnessGameView.instance.blockCollider.SetActive(false);
        transform.scaleTo(0.5f, 0.2f).setonIterationEndHandler(s =>
        {
            TweenScale t = GetComponent<TweenScale>();
            t.from = new Vector2(0.1f, -0.2f);
            t.to = new Vector2(0f, 0.2f);
            t.style = UITweener.Style.PingPong;
            t.PlayForward();

            transform.localPositionTo(1.5f, new Vector2(20 - Screen.width / 2, 20 - Screen.height / 2)).setonIterationEndHandler(d =>
            {
                Destroy(gameObject);
            });

        });
    }

    /// <summary>
    /// After the Facebook login callback, initInputs runs again so the name and Facebook button
    /// reflect the new login state.
    /// </summary>
    public void FBConnect()
    {
        MonoSingleton<BackEnd>.instance.FirstLoginToFacbook(() =>
        {
            initInputs();
        });
    }

    public void Show(GameModels.Game.RealMoneyLeadForm RealMoneyLeadForm)
    {

        base.Show();
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Lead", "Opened", string.Empty);
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GameAnalyticsSDK.Events.GA_Design.NewEvent("Lead:Opened");
        realMoneyLeadForm = RealMoneyLeadForm;

        // CTOption is laid out like WelcomeNameEmailPhone. Submit still reads the unmapped
        // FormType, so CTOption takes its own branch there.
        LeadFormType formType = RealMoneyLeadForm.FormType == LeadFormType.CTOption ? LeadFormType.WelcomeNameEmailPhone : RealMoneyLeadForm.FormType;
        string title = RealMoneyLeadForm.Title;
        string subTitle = RealMoneyLeadForm.SubTitle;
        MarketMadnessGameView.instance.StartCoroutine(MarketMadnessGameView.instance.initLogo(RealMoneyLeadForm.LogoUrl, logo, 672, 836));
        subTitleLbl.text = subTitle;
        titleLbl.text = title;
        submitLbl.text = RealMoneyLeadForm.Body;

        switch (formType)
        {
            case LeadFormType.NameEmailPhone:
            case LeadFormType.WelcomeNameEmailPhone:
                passwordGA.SetActive(false);
                // Taller cells spread the remaining rows once a row is hidden. Two hidden rows in
                // NameEmail double the height instead.
                grid.cellHeight *= 1.2f;
                break;

            case LeadFormType.NameEmailPhonePassword:
                break;

            case LeadFormType.NameEmailPassword:
                phoneGA.SetActive(false);
                grid.cellHeight *= 1.2f;
                break;

            case LeadFormType.NameEmail:
                passwordGA.SetActive(false);
                phoneGA.SetActive(false);
                grid.cellHeight *= 2f;
                break;

            // These two types hide every input, enlarge the subtitle to carry the body text, and
            // return before initInputs, so no player data is loaded into the hidden fields.
            case LeadFormType.Education:
            case LeadFormType.DownloadAplication:
                passwordGA.SetActive(false);
                phoneGA.SetActive(false);
                nameGO.SetActive(false);
                emailGO.SetActive(false);
                FBConnectbtn.SetActive(false);

                subTitleLbl.height = 600;
                subTitleLbl.width = 670;
                subTitleLbl.transform.localPosition = new Vector2(subTitleLbl.transform.localPosition.x, 0);
                subTitleLbl.GetComponentInChildren<UISprite>().gameObject.SetActive(false);

                if(formType == LeadFormType.DownloadAplication)
                {
                    subTitleLbl.height = 480;
                    subTitleLbl.transform.localPosition = new Vector2(subTitleLbl.transform.localPosition.x, 80);

                    // The download button becomes a store badge, chosen by platform: the Android
                    // sprite on Android, the other sprite everywhere else.
                    SubmitButton.height = 176;
                    SubmitButton.transform.localPosition = new Vector2(SubmitButton.transform.localPosition.x, -325);
                    if (Application.platform == RuntimePlatform.Android)
                        SubmitButton.spriteName = "GoogleStore";
                    else
                        SubmitButton.spriteName = "appStore";
                }
                return;

            default:
                break;
        }

        initInputs();
    }


    private void initInputs()
    {
        // The stored number loses leading and trailing '+' signs and then the country code if it
        // starts with it. For example, "+447700900" with code "44" becomes "7700900", and the code
        // goes into the prefix label below.
        if (!string.IsNullOrEmpty(AppData.instance.playerData.PhoneNumber))
        {
            // Clearing the key makes SetLabelValue return early, so the assigned number is not
            // replaced by a localized placeholder.
            phoneLabel.GetComponent<LabelLanguage>().Key = string.Empty;
            string phone = AppData.instance.playerData.PhoneNumber.Trim(new char[] { '+' });
            if (AppData.instance.Country != null && !string.IsNullOrEmpty(AppData.instance.Country.CountryPhoneCode) && phone.StartsWith(AppData.instance.Country.CountryPhoneCode))
            {
                phone = phone.Remove(0, AppData.instance.Country.CountryPhoneCode.Count());
            }
            phoneLabel.text = phone;
        }

        if (MonoSingleton<MarketMadnessFacebook>.instance.IsFBUser)
        {
            nameLabel.Key = string.Empty;
            FBConnectbtn.SetActive(false);

            // With the Facebook button hidden, the subtitle slides 90 units lower over 0.2.
            subTitleLbl.transform.localPositionTo(0.2f, new Vector2(subTitleLbl.transform.localPosition.x, subTitleLbl.transform.localPosition.y - 90));
        }
        else
        {
            FBConnectbtn.SetActive(true);
        }

        // Only a name containing a space is copied in. SubmitCR applies the same test when it
        // picks which name to send.
        if (AppData.instance.playerData.Name.Contains(" "))
        {
            nameLabel.text = AppData.instance.playerData.Name;
        }

        if (AppData.instance.Country != null && !string.IsNullOrEmpty(AppData.instance.Country.CountryPhoneCode))
        {
            PrefixphoneLabel.text = AppData.instance.Country.CountryPhoneCode;
        }

        if (!string.IsNullOrEmpty(AppData.instance.playerData.Email))
        {
            emailLabel.text = AppData.instance.playerData.Email;
        }
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, writing its message to
    /// resultLabel. The order is name, email, phone (only for the two phone form types), then
    /// password (only for the password form types). Education and download forms never reach these
    /// checks.
    /// </summary>
    public void Submit()
    {
        LeadFormType formType = realMoneyLeadForm.FormType;
        if (formType == LeadFormType.Education)
        {
            if (!string.IsNullOrEmpty(realMoneyLeadForm.IFrameUrl))
            {
                MarketMadnessGameView.instance.OpenIFrameLeadPage(realMoneyLeadForm.IFrameUrl);
            }
            Close();
            return;
        }

        if (formType == LeadFormType.DownloadAplication)
        {
            if (!Debug.isDebugBuild)
                AppsFlyer.trackRichEvent("DownloadAplicationClick", new System.Collections.Generic.Dictionary<string, string>());
            MarketMadnessGameView.instance.LogEvent("DownloadAplicationClick", realMoneyLeadForm.IFrameUrl, string.Empty);
            Application.OpenURL(realMoneyLeadForm.IFrameUrl+"&afp="+AppData.instance.playerData.UserId);
            Close();
            return;
        }
        resultLabel.text = string.Empty;
        if (realMoneyLeadForm.FormType == LeadFormType.CTOption)
        {
            MarketMadnessGameView.instance.OpenLeadPage("CTOption");
            base.Hide();
            return;
        }

        if (!IsValidName(nameLabel.text))
            resultLabel.text = "Name Not Valid.";
        else if (!IsValidEmail(emailLabel.text))
            resultLabel.text = "Email Not Valid.";
        else if (formType.MatchOne(new LeadFormType[] { LeadFormType.NameEmailPhone,LeadFormType.NameEmailPhonePassword}) && !IsValidPhone(phoneLabel.text))
            resultLabel.text = "Phone Not Valid.";
        else
        {
            if(formType.MatchOne(new LeadFormType[] { LeadFormType.NameEmailPhonePassword, LeadFormType.NameEmailPassword }))
            {
                // The literal "Password" is treated as the unfilled placeholder and rejected like
                // an empty entry.
                if (string.IsNullOrEmpty(PasswordLbl.text) || PasswordLbl.text == "Password")
                {
                    resultLabel.text = "Password Not Valid.";
                    return;
                } 
            }
            resultLabel.text = "Submitting...";
            SubmitCR();
        }
    }

    bool IsValidName(string name)
    {
        // Reads nameLabel directly rather than the argument. The localized "dedNameTip"
        // placeholder counts as no name.
        return !string.IsNullOrEmpty(nameLabel.text) && nameLabel.text != MonoSingleton<LanguageManager>.instance.GetValue("dedNameTip");
    }

    bool IsValidEmail(string email)
    {
        Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
        Match match = regex.Match(email);
        return match.Success;
    }

    bool IsValidPhone(string phone)
    {
        // Rejects numbers made almost entirely of one repeated character. For "5555557" (length
        // 7), the pattern becomes (.)\1{5}, which matches six identical characters in a row.
        if (Regex.IsMatch(phone, @"(.)\1{" + (phone.Length - 2) + "}"))//full of similar numbers 
            return false;
        return phone.Length > 4 && phoneLabel.text != MonoSingleton<LanguageManager>.instance.GetValue("dedPhoneTip");
    }

    void SubmitCR()
    {
        // The backend is given only the local number without the prefix. A reply without "valid"
        // is treated as valid, and only an explicit false stops the registration.
        StartCoroutine(MonoSingleton<BackEnd>.instance.ValidatePhoneNumber(phoneLabel.text, result =>
        {
            if (JSON.Parse(result)["valid"] != null && !JSON.Parse(result)["valid"].AsBool)
            {
                
                resultLabel.text = "Phone Not Valid.";
                MarketMadnessGameView.instance.LogEvent("PhoneValidation", phonenumber, "not valid");
            }
            else
            {
                // Prefers the backend's "international_format" when present and non-empty.
                // Otherwise it falls back to prefix plus local number.
                string phonenumberInternationalFormat = phonenumber;
                if(JSON.Parse(result)["international_format"] != null && !string.IsNullOrEmpty(JSON.Parse(result)["international_format"].Value))
                {
                    phonenumberInternationalFormat = JSON.Parse(result)["international_format"].Value;   
                }

                string name = AppData.instance.playerData.Name.Contains(" ") ? AppData.instance.playerData.Name : nameLabel.text;
                MonoSingleton<BackEnd>.instance.RegisterLead(emailLabel.text, name, phonenumberInternationalFormat, realMoneyLeadForm.FormType, PrefixphoneLabel.text, PasswordLbl.text, wwwtext =>
                {
                    resultLabel.text = "submit completed";
                    if (realMoneyLeadForm.FormType == LeadFormType.CTOption)
                    {
                        MarketMadnessGameView.instance.OpenLeadPage("CTOption");
                    }
                    if (!string.IsNullOrEmpty(realMoneyLeadForm.IFrameUrl))
                    {
                            // Every "?" in the URL gets the escaped email and the returned token
                            // (with surrounding quotes trimmed) inserted after it. For example,
                            // "...page?a=1" becomes "...page?email=a%40b.com&password=TOKEN&a=1".
                            // A URL without "?" is left unchanged.
                            var sb = new System.Text.StringBuilder();
                        sb.Append(realMoneyLeadForm.IFrameUrl);                            
                            sb.Replace("?", "?email=" + WWW.EscapeURL(emailLabel.text) + "&password=" + wwwtext.Trim(new char[] { '"' }) + "&");
                        MarketMadnessGameView.instance.OpenIFrameLeadPage(realMoneyLeadForm.IFrameUrl, sb.ToString());



                    }
                    // When the button id is "CTOption", 25000 is taken from the stored capital and
                    // mirrored to the running game's player.
                    if(realMoneyLeadForm.ButtonId == "CTOption")
                    {
                        AppData.instance.playerData.Capital -= 25000;
                        MarketMadnessGameView.instance.MarketMadnessGame.Player.PersonalCapital = AppData.instance.playerData.Capital;
                    }
                    Close();
                });
            }
        }));
    }

    /// <summary>
    /// Returns the index of the first space, or -1 for null, empty or space-free names.
    /// </summary>
    public int NameSpaceIndex(string Username)
    {
        if (!String.IsNullOrEmpty(Username))
        {
            return Username.IndexOf(" ");
        }
        else return -1;
    }
    /// <summary>
    /// "Ann Lee Smith" gives "Ann". A name without a space is returned whole, and null is returned
    /// as null.
    /// </summary>
    public string FirstName(string Username)
    {
        int spaceIndex = NameSpaceIndex(Username);
        if (spaceIndex == -1)
        {
            return Username;
        }
        else
        {
            return Username.Substring(0, spaceIndex);

        }
    }
    /// <summary>
    /// "Ann Lee Smith" gives "Lee Smith", everything after the first space. Without a space, the
    /// whole name is returned, the same result as FirstName.
    /// </summary>
    public string LastName(string Username)
    {
        int spaceIndex = NameSpaceIndex(Username);
        if (spaceIndex == -1)
        {
            return Username;
        }
        else
        {
            return Username.Substring(spaceIndex + 1);
        }
    }

}
