/*
 * Drives the lobby's dialogs end to end, as a player would. Each test starts a fresh game with
 * Lobby.Start and sends text commands through Run. Commands name scene objects by path and call
 * methods on their components, and "wait" commands advance game time so delayed steps such as
 * submissions and popups finish before the asserts. Results are read from Show, from the captured
 * log, from the game's singletons and from the player document that Lobby.ServerLogin reads back
 * from the server. Within a test the steps build on each other: a form is filled before Submit,
 * and later asserts depend on the player data that earlier steps saved.
 */
using System;
using System.IO;
using System.Linq;
using GameRunner;
using UnityEngine;
using Xunit;

// The lobby's dialogs driven as a player does, through the host's scenes and the stand-in server.
[Collection("Engine")]
public class LobbyDialogTests
{
    /// <summary>
    /// Prefix that calls a method on the MarketMadnessGameView component of the root object; each
    /// command appends the method name and any argument.
    /// </summary>
    const string View = "call MarketMadnessGame MarketMadnessGameView.";

    [Fact]
    public void LeadButtonOpensItsFormWhichRefusesBadFieldsThenRegistersAndOpensTheIframePage()
    {
        var game = Lobby.Start();
        // OpenArena and then RealBtn show the arena's signup page, which carries its source in the
        // query.
        game.Run(View + "OpenArena", "click RealBtn");
        Assert.Contains("web page shown: https://broker.example/signup?src=arena", game.Show());
        // On a narrower screen the page, shown again, stands where it stood the first time.
        var page = Host.Objects().Select(o => o.GetComponent<RealLeadPage>()).First(p => p != null && p.WebViewGO.GetComponent<UniWebView>().isShown);
        // The case under test: the trade centre's width is narrowed to 915 before the page is laid
        // out again.
        MarketMadnessGameView.instance.tradeCenter.width = 915;
        page.Hide();
        game.Run("click RealBtn");
        // Records the container's vertical position after the first show on the narrow width; a
        // second hide and show must leave it where it was, so repeated layouts don't keep moving
        // the page.
        float y = page.WebViewContainerGO.transform.localPosition.y;
        page.Hide();
        game.Run("click RealBtn");
        Assert.Equal(y, page.WebViewContainerGO.transform.localPosition.y);

        // Returns from the arena before opening the lead form; only the name is typed, so the
        // first refusal is for the empty email.
        game.Run(View + "ExecuteReturn", View + "OpenLeadPage lead_lobby_mission_up", "type nameLabel Ann Smith", "call Lead(Clone) Lead.Submit");
        Assert.Contains("resultLabel: Email Not Valid.", game.Show());
        // Four digits are refused, and the next step refuses five digits as well, with a wait so a
        // delayed result has time to settle.
        game.Run("type emailLabel ann@mail.com", "type phoneLabel 5555", "call Lead(Clone) Lead.Submit");
        Assert.Contains("resultLabel: Phone Not Valid.", game.Show());
        game.Run("type phoneLabel 12345", "call Lead(Clone) Lead.Submit", "wait 1");
        Assert.Contains("resultLabel: Phone Not Valid.", game.Show());

        // Ten digits pass, and the stored number gains a +1 prefix (5551234567 becomes
        // +15551234567); the wait covers the registration round trip.
        game.Run("type phoneLabel 5551234567", "call Lead(Clone) Lead.Submit", "wait 3");
        // The email is URL-encoded in the signup address, with @ written as %40.
        Assert.Contains("web page shown: https://broker.example/signup?email=ann%40mail.com&password=", game.Show());
        Assert.Equal("+15551234567", AppData.instance.playerData.PhoneNumber);
        Assert.True(AppData.instance.playerData.LeftLead);
        // A successful submit destroys the form, so no Lead(Clone) is left in the scene.
        Assert.Null(GameObject.Find("Lead(Clone)"));
        // The typed name reaches the server as the player's dn field.
        Assert.Equal("Ann Smith", (string)Lobby.ServerLogin()["Player"]["dn"]);
    }

    [Fact]
    public void EducationDownloadAndOptionFormsDoWhatTheirTypeSays()
    {
        var game = Lobby.Start();
        // An education lead needs no fields; its submit only opens the learning page.
        game.Run(View + "OpenLeadPage lead_education", "call Lead(Clone) Lead.Submit", "wait 2");
        Assert.Contains("web page shown: https://broker.example/learn?src=game", game.Show());

        // Logged captures console output while the commands run; a download lead opens an outside
        // URL that carries the player's UserId as afp.
        Assert.Contains("OpenURL: https://broker.example/app?src=game&afp=" + AppData.instance.playerData.UserId, game.Logged(View + "OpenLeadPage lead_download", "call Lead(Clone) Lead.Submit"));

        // The wait lets the download step finish before the options lead opens.
        game.Run("wait 3", View + "OpenLeadPage lead_ctoption", "call Lead(Clone) Lead.Submit");
        Assert.Contains(": Options account", game.Show());
        // Name, email and phone are all valid here, yet the options form still refuses while the
        // password is missing.
        game.Run("type nameLabel Ann Smith", "type emailLabel ann@mail.com", "type phoneLabel 5551234567", "call Lead(Clone) Lead.Submit");
        Assert.Contains(": Password Not Valid.", game.Show());
        game.Run("type PasswordLbl secret1", "call Lead(Clone) Lead.Submit", "wait 3");
        // Once the options submit succeeds, the player's capital stands at 75000.
        Assert.Equal(75000m, MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital);
    }

    [Fact]
    public void WelcomeLeadSendsTheDetailsAndFacebookLoginMeetsTheNotLoggedInAnswer()
    {
        var game = Lobby.Start();
        // An address with no dot after the @ is refused.
        game.Run(View + "ShowFacebookDialog", "type firstNameLabel Ann", "type lastNameLabel Smith", "type emailLabel ann@mail", "call WelcomeLead(Clone) WelcomeLead.Submit");
        Assert.Contains("resultLabel: Email Not Valid.", game.Show());
        // A two-digit phone number is refused.
        game.Run("type emailLabel Ann@Mail.com", "type phoneLabel 12", "call WelcomeLead(Clone) WelcomeLead.Submit", "wait 1");
        Assert.Contains("resultLabel: Phone Not Valid.", game.Show());
        game.Run("type phoneLabel 5551234567", "call WelcomeLead(Clone) WelcomeLead.Submit", "wait 2");
        Assert.Null(GameObject.Find("WelcomeLead(Clone)"));
        // The email is stored with the case it was typed in.
        Assert.Equal("Ann@Mail.com", AppData.instance.playerData.Email);
        Assert.Equal("+15551234567", AppData.instance.playerData.PhoneNumber);
        // Opened again, the form holds the name given; a corrected first name is what is sent.
        game.Run(View + "ShowFacebookDialog", "type firstNameLabel Anna", "type phoneLabel 5551234567", "call WelcomeLead(Clone) WelcomeLead.Submit", "wait 2");
        Assert.Equal("Anna Smith", (string)Lobby.ServerLogin()["Player"]["dn"]);

        // The server answers a Facebook login with not logged in: the dialog closes and the player
        // is not marked as a Facebook user.
        game.Run(View + "ShowPopup FacebookDialog", "call FacebookDialog(Clone) FacebookDialog.OnLogin", "wait 2");
        Assert.Null(GameObject.Find("FacebookDialog(Clone)"));
        Assert.False(AppData.instance.playerData.IsFbUser);
    }

    [Fact]
    public void RateUsTakesTheStarsAndSendsTheCommentToTheServer()
    {
        var game = Lobby.Start();
        // The welcome lead is filled and sent first, so the rate flow has a saved phone number to
        // prefill.
        game.Run(View + "ShowFacebookDialog", "type firstNameLabel Ann", "type lastNameLabel Smith", "type emailLabel ann@mail.com", "type phoneLabel 5551234567", "call WelcomeLead(Clone) WelcomeLead.Submit", "wait 2");
        // Pressing the third star and then Rate closes the rate popup and opens the details form.
        game.Run(View + "OpenRateUsPopup", "call star3 RateStarPopup.OnPress True", "call RatePopup(Clone) RatePopup.Rate");
        Assert.Null(GameObject.Find("RatePopup(Clone)"));
        // The details form opens with the phone number saved by the welcome lead already filled
        // in.
        Assert.Contains("phoneLabel: +15551234567", game.Show());
        game.Run("type commentLbl Great game", "call RateUsLeaveDetails(Clone) RateUsLeaveDetails.Submit", "wait 2");
        Assert.Null(GameObject.Find("RateUsLeaveDetails(Clone)"));
        // A sent comment sets the RateUs preference to 1 and is stored on the player's server
        // document.
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs", 0));
        Assert.Equal("Great game", (string)Lobby.ServerLogin()["Player"]["RateUs"]["Comment"]);
    }

    [Fact]
    public void BackStepsBackFromEachStateAndOnTheLobbyAsksToQuit()
    {
        var game = Lobby.Start();
        var model = MarketMadnessGameController.instance.MarketMadnessGame;
        // Entering the first location moves the model from choosing a location to choosing a
        // mission.
        game.Run("call MarketMadnessGame/locations/grid/LocationView(Clone)#1 LocationViewHUD.ExecuteGoToLocation");
        Assert.Equal(RunningGameState.SelectMission, model.RunningGameState);
        game.Run(View + "ExecuteReturn");
        Assert.Equal(RunningGameState.SelectLocation, model.RunningGameState);
        // Returning from the arena lands on the location list and goes no further back.
        game.Run(View + "OpenArena", View + "ExecuteReturn");
        Assert.Equal(RunningGameState.SelectLocation, model.RunningGameState);
        // While the rate popup is open, return only closes it; the quit dialog stays shut.
        game.Run(View + "OpenRateUsPopup", View + "ExecuteReturn");
        Assert.Null(GameObject.Find("RatePopup(Clone)"));
        Assert.DoesNotContain("popup open: MarketMadnessGame/quitDialog", game.Show());

        // On the lobby itself, return opens the quit dialog, and Escape closes it again.
        game.Run(View + "ExecuteReturn");
        Assert.Contains("popup open: MarketMadnessGame/quitDialog", game.Show());
        game.Run("key Escape");
        Assert.DoesNotContain("popup open: MarketMadnessGame/quitDialog", game.Show());
        game.Run(View + "ExecuteReturn");
        // Confirming quit ends the application; Run hands back the output of the last command.
        Assert.EndsWith("application quit", game.Run("call quitDialog QuitDialog.OnYes"));
    }

    [Fact]
    public void NewVersionPopupShowsWhenTheServersVersionIsAboveTheBundles()
    {
        // The seed sets the latest Android version to 1.5, which the test expects to be above the
        // bundle's, so the popup opens at start; the default seed opens none.
        var game = Lobby.Start(Lobby.Seed(seed => seed["Settings"]["AndroidApkLatestVersion"] = 1.5));
        Assert.Contains("popup open: MarketMadnessGame/hoverPanel/NewVersionPopupView(Clone)", game.Show());
        game = Lobby.Start();
        Assert.DoesNotContain("NewVersionPopupView", game.Show());
    }

    [Fact]
    public void SavedLanguageIsPickedAtStartAndResetLanguageRelabelsTheLabels()
    {
        // The prefs action runs before the game starts, so the saved French choice is the language
        // picked at start.
        var game = Lobby.Start(prefs: () => PlayerPrefs.SetInt("Language", (int)LanguageManager.Language.fr));
        // The short wait lets the form's labels be localised before Show reads them.
        game.Run(View + "OpenLeadPage lead_lobby_mission_up", "wait 0.1");
        Assert.Contains("phoneLabel: Votre numéro de téléphone", game.Show());
        // Switching to English relabels the open form and writes the new choice back to the
        // Language preference.
        game.Run("call LanguageManager LanguageManager.ReSetLanguage en");
        Assert.Contains("phoneLabel: Your phone number", game.Show());
        Assert.Equal((int)LanguageManager.Language.en, PlayerPrefs.GetInt("Language"));
    }

    [Fact]
    public void QuitGoesToTheWorldSceneAndPlayComesBackToTheLobby()
    {
        var game = Lobby.Start();
        // Quitting unloads the lobby and leaves the world scene's main menu, with no
        // MarketMadnessGame object.
        game.Run(View + "ExecuteQuit", "wait 1");
        Assert.Equal("world scene: main menu", game.Show());
        Assert.Null(GameObject.Find("MarketMadnessGame"));

        // Play builds the lobby again, and the wait covers the load; New York is once more the
        // first location.
        game.Run("call MainMenu MainMenuView.ExecutePlay", "wait 5");
        Assert.Equal(RunningGameState.SelectLocation, MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState);
        Assert.Contains("location MarketMadnessGame/locations/grid/LocationView(Clone)#1: New York", game.Show());
    }

    [Fact]
    public void AfterAMissionTheServersLeadFormOpensAndRegisters()
    {
        // This seed, read from the test's folder, has the server ask for a lead after a mission,
        // so the Lead form opens over the mission list.
        var game = Lobby.StartPlayed(Path.Combine(AppContext.BaseDirectory, "lead-after-mission.json"));
        game.Run(Lobby.NewYork);
        game.StartMission(1);
        game.EndMission();
        Assert.Contains("popup open: MarketMadnessGame/hoverPanel/Lead(Clone)", game.Show());
        // Registering through that form closes it and saves the email.
        game.Run("type nameLabel Ann Smith", "type emailLabel ann@mail.com", "type phoneLabel 5551234567", "call Lead(Clone) Lead.Submit", "wait 3");
        Assert.Null(GameObject.Find("Lead(Clone)"));
        Assert.Equal("ann@mail.com", AppData.instance.playerData.Email);
    }

    [Fact]
    public void AfterAMissionAPlayerWithNoLeadIsAskedToRegisterAndOnceRegisteredIsNotAskedAgain()
    {
        // On the default seed, a played player with no lead gets the ApproveRegLead prompt after a
        // mission.
        var game = Lobby.StartPlayed();
        game.Run(Lobby.NewYork);
        game.StartMission(1);
        game.EndMission();
        // Approving registers the lead, so the end of the next mission brings no prompt.
        game.Run("call ApproveRegLead(Clone) ApproveRegLead.ApproveClick", "wait 2");
        Assert.True(AppData.instance.playerData.LeftLead);
        game.StartMission(1);
        game.EndMission();
        Assert.Null(GameObject.Find("ApproveRegLead(Clone)"));
    }

    [Fact]
    public void WithTheWelcomeLeadPromptOffTheMissionListOpensInFullAfterAMission()
    {
        // With ShowWelcomeLead false the prompt is skipped, and the log shows that the New York
        // mission list opened.
        var game = Lobby.StartPlayed(Lobby.Seed(seed => seed["Settings"]["ShowWelcomeLead"] = false));
        game.Run(Lobby.NewYork);
        game.StartMission(1);
        // These are the same steps as EndMission, run directly so that the log of just this span
        // can be captured.
        Assert.Contains("LocationOpened/New York", game.Logged("call MissionHUD(Clone) MissionView.FinishMissionClick", "wait 8",
            "call EndMissionWindow(Clone) MissionEndWindow.ButtonClicked", "wait 3"));
        Assert.Null(GameObject.Find("ApproveRegLead(Clone)"));
    }

    [Fact]
    public void AfterACentresLastMissionRateUsOpensAtTheNextScreenButNotOnceRated()
    {
        var game = Lobby.StartPlayed();
        // New York's last mission, then back: the register prompt closes, then the map.
        Action lastMission = () =>
        {
            game.Run(Lobby.NewYork);
            game.StartMission(3);
            game.EndMission();
            game.Run(View + "ExecuteReturn", View + "ExecuteReturn");
        };
        lastMission();
        Assert.Contains("popup open: MarketMadnessGame/hoverPanel/RatePopup(Clone)", game.Show());
        // Rating and submitting the details, with no comment typed, marks the player as rated, so
        // a second last mission opens no rate popup.
        game.Run("call star3 RateStarPopup.OnPress True", "call RatePopup(Clone) RatePopup.Rate", "call RateUsLeaveDetails(Clone) RateUsLeaveDetails.Submit", "wait 2");
        lastMission();
        Assert.Null(GameObject.Find("RatePopup(Clone)"));
    }
}
