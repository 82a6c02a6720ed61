/*
 * Drives the lobby UI of the trading game. It reacts to each change of running game state by
 * switching panels, buttons and sound. It hosts popups under the hover panel. It routes purchases,
 * tutorial bonuses and lead forms into player data, the top bar's capital animation and analytics.
 * Awake publishes a single instance, which the other methods also use. StartCR waits for the
 * shared app data to report ready before it scales and shows the bars. InitIFrameLeadPage must
 * build the lead pages before any lookup in leadPages can succeed.
 */
using System;
using System.Collections;
using GameModels.Game;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using DarkTonic.MasterAudio;

public class MarketMadnessGameView : MarketMadnessGameViewBase
{
    public GameObject RealBtn;
    public GameObject finishBtn;
    public GameObject tutorialFinish;
    public GameObject RealAcountBubble;
    public GameObject loadingGO;

    /// <summary>
    /// Set in Awake; the methods below reach their own popups, panels and analytics through it as
    /// well as through this.
    /// </summary>
    public static MarketMadnessGameView instance;

    public UIWidget bottomBar;
    public UIWidget tradeCenter;
    public UIWidget topBar;

    public UIPanel locations;
    public UIPanel quitDialog;
    public UIPanel connectDialog;
    public UIPanel networkDialog;
    public UIPanel hoverPanel;

    public GameObject BackBtn;
    public GameObject blockCollider;
    
   
    public GameObject weekEndPnl;


    public GameObject SpecialOfferGO;

    public UIPanel arenaPanel;

    public GoogleAnalyticsV4 googleAnalytics;
    public GameObject showWaitGO;
    public RealMoneyLeadForm LeadToShowAfterMission;

	/// <summary>
	/// Filled by LocationsAdded in arrival order; TutorialStep2 relies on the first entry being the
	/// first location.
	/// </summary>
	List<LocationViewBase> locationsView = new List<LocationViewBase>();


	/// <summary>
	/// One prebuilt page per distinct IFrameUrl, filled by InitIFrameLeadPage; the indexer lookups
	/// below throw if the URL was never registered.
	/// </summary>
	Dictionary<string,RealLeadPage> leadPages = new Dictionary<string, RealLeadPage>();

    /// <summary>
    /// Clearing IsReady makes the StartCR of the freshly loaded view wait again for data before
    /// showing the bars.
    /// </summary>
    public void RestartGame()
    {

        StopAllCoroutines();
        AppData.instance.IsReady = false;
        AppData.instance.ItemsBundle = new List<ItemsBundle>();
        Destroy(gameObject);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Only animates the top bar from the current capital; it does not change the player's
    /// PersonalCapital itself.
    /// </summary>
    public void AddPersonalCapital(decimal CapitalToAdd)
    {
        decimal oldValue = MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital;
       
        GameObject.Find("TopBar").GetComponent<LobbyTopBar>().AddPersonalCapital(oldValue, CapitalToAdd);
    }
    /// <summary>
    /// Moves capital in 25 equal steps with growing pauses (0, 0.005 … 0.12 s, about 1.5 s in
    /// total), e.g. 100 to 350 adds 10 per step. The final assignment removes any rounding left by
    /// the division.
    /// </summary>
    public IEnumerator ChangePersonalCapitalCR(decimal NewCapital)
    {

        decimal oldCapital = instance.MarketMadnessGame.Player.PersonalCapital;
        decimal step = (NewCapital - oldCapital) / 25;
        for (int i = 0; i < 25; i++)
        {
            instance.MarketMadnessGame.Player.PersonalCapital += step;
            yield return new WaitForSeconds(0.005f * i);
        }
        instance.MarketMadnessGame.Player.PersonalCapital = NewCapital;
    }

    /// <summary>
    /// Inside a mission, the mission's return and this view's return run first. The switch to Arena
    /// is deferred to the end of the frame so those returns are handled before it.
    /// </summary>
    public void OpenArena()
    {
        if (MarketMadnessGame.RunningGameState == RunningGameState.InMission)
        {
            MarketMadnessGameController.instance.LocationController.MissionController.MissionView.ExecuteRetrun();
            ExecuteReturn();
            StartCoroutine(OpenArenaCR());
        }
        else
            MarketMadnessGame.RunningGameState = RunningGameState.Arena;
    }

    IEnumerator OpenArenaCR()
    {
        yield return new WaitForEndOfFrame();
        MarketMadnessGame.RunningGameState = RunningGameState.Arena;
    }


  
    /// <summary>
    /// States not matched here (e.g. Arena or SelectLocation) ignore the click.
    /// </summary>
    public void BackErrorConectionClick()
    {
        if (MarketMadnessGame.RunningGameState.MatchOne(RunningGameState.InMission, RunningGameState.WonMission, RunningGameState.LostMission))
            MarketMadnessGame.Mission.Retrun.Execute();
        else if (MarketMadnessGame.RunningGameState == RunningGameState.SelectMission)
            ExecuteReturn();
        else if (MarketMadnessGame.RunningGameState == RunningGameState.Login)
            Application.Quit();
    }

    /// <summary>
    /// Takes the last trade center, in dictionary order, that has missions, is not the Millionaires
    /// type and belongs to the current game state, and reads its last mission's starting capital.
    /// Last() throws when none match.
    /// </summary>
    public decimal BonusToCollect
    {
        get
        {
            return AppData.instance.tradeCenters.Values.Where(l => l.Missions.Any() && l.TradeCenterType != TradeCenterTypes.Millionaires && l.RelevantGameState == AppData.instance.CurrGameState.Current).Last().Missions.Last().InitCapital;

        }

    }

    public void InviteFriends()
    {
        MarketMadnessFacebook.instance.CallAppRequestAsFriendSelector();       
    }


    public override void Awake()
    {
        base.Awake();
        instance = this;
        // With no saved Volume the listener plays at full volume.
        AudioListener.volume = (float)PlayerPrefs.GetInt("Volume", 1);
    }

    public void ShowInsertDedailsFirst()
    {
        RealMoneyLeadForm lead = AppData.instance.RealMoneyLeadForms["InsertDedailsFirst"];
        // The form is instantiated under the view root, not the hover panel, with its exit control
        // hidden.
        Lead leadScript = NGUITools.AddChild(instance.gameObject, (GameObject)Resources.Load("Lead")).GetComponent<Lead>();
        leadScript.HideExitGO();
        leadScript.Show(lead);
    }

    public void ShowInitialBunos(int val)
    {
        // Unity names an instantiated prefab with a "(Clone)" suffix, so this check stops a second
        // welcome popup while one is open.
        if (!GameObject.Find("WelcomePopup(Clone)"))
        {
            ShowPopup<WelcomePopup>().Show(val, () =>
            {
                TutorialStep(val);
            });
        }
    }

    /// <summary>
    /// Adds the bonus to the saved capital (cast to uint) but sets, rather than adds, the in-game
    /// PersonalCapital. The top bar then animates from the saved capital read before the addition.
    /// </summary>
    public void TutorialStep(decimal capital)
    {
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("tutorial:Start:Step1_GetStartBonus");
        instance.googleAnalytics.LogEvent("Tutorial", "Start", "GetStartBonu", 0);
        decimal oldValue = (decimal)AppData.instance.playerData.Capital;
        AppData.instance.playerData.Capital += (uint)capital;
        MarketMadnessGame.Player.PersonalCapital = capital;
        ((LobbyTopBar)topBar.GetComponent(typeof(LobbyTopBar))).AddPersonalCapital(oldValue, capital);
        if (AppData.instance.playerData.IsTutorialMode)
            TutorialStep2();
    }

    /// <summary>
    /// Hooks the tutorial onto the first location: entering it locks unlocking and logs analytics,
    /// and entering its first mission turns off the top bar's block collider. It does nothing until
    /// a location has been added.
    /// </summary>
    public void TutorialStep2()
    {
        if (locationsView == null || locationsView.FirstOrDefault() == null)
            return;
        GameObject loc = locationsView.First().GetComponent<LocationViewHUD>().gameObject;
        loc.GetComponent<LocationViewHUD>().Location.GoToLocation.OnCommandExecuted += () =>
        {
            locationsView.First().GetComponent<LocationViewHUD>().Location.CanUnlock = false;
            instance.googleAnalytics.LogEvent("Tutorial", "Start", "GoToLocation", 0);
            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("tutorial:Start:Step2_GoToLocation");
        };


        MissionViewModel missionViewModel = loc.GetComponent<LocationViewHUD>().Location.Missions.First();

        missionViewModel.GoToMission.OnCommandExecuted += () =>
            {
                topBar.GetComponent<LobbyTopBar>().blockColider.SetActive(false);
            };
    }


  
   
    /// <summary>
    /// Opens a fixed external page in the system browser.
    /// </summary>
    public void RateAppAndroid()
    {
        Application.OpenURL("https://secure.broker.example?mo1=marketmadness&mo2=<for you>");
    }

    /// <summary>
    /// Besides registering the location, it shrinks each one to 80% and shows the weekend panel
    /// only in Practice. In Practice it also resets the scroll of the locations panel to the
    /// origin.
    /// </summary>
    public override void LocationsAdded(LocationViewBase location)
    {
        base.LocationsAdded(location);
        
       
        locationsView.Add(location);

        location.transform.localScale = new Vector2(0.8f, 0.8f);
        weekEndPnl.SetActive(AppData.instance.CurrGameState.Current == GameState.Practice);
      
       
        location.transform.parent.GetComponent<UIGrid>().Reposition();
        if (AppData.instance.CurrGameState.Current == GameState.Practice)
            locations.transform.localPosition = Vector2.zero;
    }

    /// <summary>
    /// The prefab is loaded by name from Resources and added as the grid's last child. The
    /// Reposition call lays it out with the others.
    /// </summary>
    public void AddRealLocation()
    {
        GameObject realLocation = (GameObject)Resources.Load("RealReadingLocation");
        UIGrid grid = locations.GetComponentInChildren<UIGrid>();
        NGUITools.AddChild(grid.gameObject, realLocation);

        grid.Reposition();
    }

    public void restart()
    {
        StartCoroutine(restartCR());
    }



    /// <summary>
    /// Rebuilds the game: the back end restarts, existing locations are dropped, and the game loop
    /// runs again. Afterwards a return is issued unless the loop left the game in SelectMission.
    /// </summary>
    public IEnumerator restartCR()
    {
        yield return StartCoroutine(BackEnd.instance.Restart());
        MarketMadnessGame.Locations.Clear();
        yield return StartCoroutine(MarketMadnessGameController.instance.GameLoop());
        if (MarketMadnessGame.RunningGameState != RunningGameState.SelectMission)
            ExecuteReturn();
    }

    public override void Start()
    {
        base.Start();
        StartCoroutine(StartCR());
    }

    public IEnumerator StartCR()
    {
        // Scale factors use the trade center width: 1820 for the shared ScaleTo, 1830 for the
        // bars. E.g. width 915 gives a bar scale of 0.5. The top bar is then raised by half its
        // height and the bottom bar lowered by a quarter of its height, so they stay at the screen
        // edges.
        AppData.instance.ScaleTo = Vector3.one * (tradeCenter.width / 1820f);

        while (!AppData.instance.IsReady)
            yield return new WaitForEndOfFrame();
        
        float scale = ((float)(tradeCenter.width) / (float)1830);
        
        topBar.transform.localScale = Vector2.one * scale;
        bottomBar.transform.localScale = Vector2.one * scale;
        topBar.transform.localPosition = new Vector2(0, topBar.transform.localPosition.y + (1 - scale) * topBar.height);
        bottomBar.transform.localPosition = new Vector2(0, bottomBar.transform.localPosition.y - ((1 - scale) * bottomBar.height) / 2f);

        topBar.gameObject.SetActive(true);
        hoverPanel.gameObject.SetActive(true);
        topBar.GetComponent<LobbyTopBar>().playerDetails.SetActive(true);
        // In arena-only mode the bottom bar stays hidden and the tutorial hook is skipped.
        if (AppData.instance.IsArenaOnly)
        {
            OpenArena();
            yield break;
        }
        bottomBar.gameObject.SetActive(true);
        if (MarketMadnessGame.Player.PersonalCapital > 0)
            if (AppData.instance.playerData.IsTutorialMode)
                TutorialStep2();
            
        if (Debug.isDebugBuild)
            Debug.Log("StartCR");
       
   }
   


    /// <summary>
    /// While a closable popup is registered through Block, Back only hides that popup; otherwise
    /// normal navigation runs.
    /// </summary>
    public override void ExecuteReturn()
    {
        if (popupBase != null && MarketMadnessGameView.instance.popupBase.isCloseableFromBack)
        {
            popupBase.Hide();
            return;
        }
        base.ExecuteReturn();
    }

    /// <summary>
    /// Needs a prefab in Resources whose name equals the type name and that carries a component of
    /// that type. The prefab is parented under the hover panel.
    /// </summary>
    public T ShowPopup<T>()
    {
        print(typeof(T).Name);
        return NGUITools.AddChild(hoverPanel.gameObject, (GameObject)Resources.Load(typeof(T).Name)).GetComponent<T>();
    }

    public void OpenRateUsPopup()
    {
        var ratePopup = ShowPopup<RatePopup>();
        ratePopup.Show();
    }

    public void OpenShopClick()
    {
        var shop = ShowPopup<StoreView>();
        shop.Show();
    }

    /// <summary>
    /// Source is not used; the shop is shown and returned to the caller.
    /// </summary>
    public StoreView OpenShop(string Source)
    {
        StoreView shop = ShowPopup<StoreView>();
        shop.Show();
        return shop;
    }

    public void LoginToFacbook()
    {
        BackEnd.instance.FirstLoginToFacbook(()=> {
            topBar.GetComponent<LobbyTopBar>().SetFacePic();
        });
        
    }


    void hideBubble()
    {
        RealAcountBubble.SetActive(false);
    }


    /// <summary>
    /// Skipped during the tutorial and when there is no special bundle.
    /// </summary>
    public void ShowSpecialItemIfNeeded()
    {
        if (!AppData.instance.playerData.IsTutorialMode && AppData.instance.SpecialItemsBundle != null)
        {
            // The saved timer is reduced by the whole seconds since the bundle date, which moves on by
            // as many, and the offer is cleared once that reaches zero or less.
            int elapsed = (int)(DateTime.Now - AppData.instance.SpecialItemsBundle.Date).TotalSeconds;
            AppData.instance.SpecialItemsBundle.timer -= elapsed;
            AppData.instance.SpecialItemsBundle.Date = AppData.instance.SpecialItemsBundle.Date.AddSeconds(elapsed);
            if (AppData.instance.SpecialItemsBundle.timer > 0)
                SpecialOfferGO.GetComponent<SpecialOffer>().Show();
            else
                PlayerPrefs.SetString("SpecialOfferItem", null);


        }
    }
    /// <summary>
    /// Runs on every state change. Analytics logs the screen, then any pending after-mission lead
    /// is shown once and cleared. Store label, arena, trade center and special offer are reset
    /// before the state-specific branch below.
    /// </summary>
    public override void RunningGameStateChanged(RunningGameState value)
    {
        instance.googleAnalytics.LogScreen(value.ToString());
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("RunningGameStateChanged:" + value.ToString());
        if (this.LeadToShowAfterMission != null)
        {
            if (LeadToShowAfterMission.FormType == LeadFormType.IFrame)
            {
                instance.OpenIFrameLeadPage(LeadToShowAfterMission);
            }
            else
            {
                ShowPopup<Lead>().Show(this.LeadToShowAfterMission);
               
            }
            this.LeadToShowAfterMission = null;
        }
        topBar.GetComponent<LobbyTopBar>().Storelbl.gameObject.SetActive(true);
        arenaPanel.gameObject.SetActive(false);
        tradeCenter.alpha = 0;
        if (SpecialOfferGO)
            SpecialOfferGO.SetActive(false);

        if (value == RunningGameState.SelectLocation)
        {
            ShowSpecialItemIfNeeded();
            locations.alpha = 1;
            if (AppData.instance.CurrGameState.Current == GameState.Regular)
            {
                // Walks locations in child order and keeps the last one before the first
                // unlockable. It presses that one; if the very first can unlock, nothing is
                // pressed.
                LocationViewHUD lastOpenLoc = null;
                var locations = this.locations.GetComponentsInChildren<LocationViewHUD>();
                for (int i = 0; i < locations.Count(); i++)
                {
                    if (locations[i].Location.CanUnlock)
                        break;
                    lastOpenLoc = locations[i];
                }
				if(lastOpenLoc!=null){
                    lastOpenLoc.OnPress(true);
				}
                var currLocWidth = locations.First().spriteMentor.GetComponent<UIWidget>().localSize.x + 40;
                // Scroll offset is the number of trade centers with missions minus two, replaced
                // by TradesCount above five. E.g. slot width 240 and 6 such centers give offset 4,
                // so x = 480 − 960 = −480.
                int offsetOpenLocations = AppData.instance.tradeCenters.Where(x => x.Value.Missions.Any()).Count() - 2;
                if (offsetOpenLocations > 5)
                    offsetOpenLocations = AppData.instance.TradesCount;
                Transform scrollTransform = this.locations.GetComponent<UIScrollView>().gameObject.transform;
                Vector3 pos = scrollTransform.localPosition;
                pos.x = currLocWidth*2 - currLocWidth * (offsetOpenLocations);
                scrollTransform.localPosition = pos;
            }
            locations.GetComponentInChildren<UIGrid>().Reposition();
            bottomBar.gameObject.SetActive(true);          
            MasterAudio.PlaySound("back to world map");
            RealBtn.SetActive(false);
            BackBtn.SetActive(false);


        }
        else if (value == RunningGameState.SelectMission)
        {
            tradeCenter.alpha = 1;
            locations.alpha = 0;
            bottomBar.gameObject.SetActive(false);            
            RealBtn.SetActive(false);
            BackBtn.SetActive(true);
          
            

        }
        else if (value == RunningGameState.InMission)
        {
            // The real-money button appears only when a matching lead form was loaded; its text
            // and id come from that form.
            if (AppData.instance.RealMoneyLeadForms.ContainsKey("lead_lobby_mission_up"))
            {
                RealBtn.SetActive(true);
                RealBtn.GetComponentInChildren<LabelLanguage>().text = AppData.instance.RealMoneyLeadForms["lead_lobby_mission_up"].BtnText;
                RealBtn.GetComponent<ButtonTestLead>().ButtonId = "lead_lobby_mission_up";
            }
            BackBtn.SetActive(true);

        }
        else if (value == RunningGameState.Login)
        {
          
        }
        else if (value == RunningGameState.Arena)
        {
            if (AppData.instance.RealMoneyLeadForms.ContainsKey("ArenaUp"))
            {
                RealBtn.SetActive(true);
                RealBtn.GetComponent<ButtonTestLead>().ButtonId = "ArenaUp";
                RealBtn.GetComponentInChildren<LabelLanguage>().text = AppData.instance.RealMoneyLeadForms["ArenaUp"].BtnText;
            }
            // Back is hidden when the arena is the only mode, since there is nothing to return to.
            BackBtn.SetActive(!AppData.instance.IsArenaOnly);
            arenaPanel.gameObject.SetActive(true);
            locations.alpha = 0;
            bottomBar.gameObject.SetActive(false);
            tradeCenter.alpha = 0;
            
        }

        // The flag is consumed, so one request shows the rate popup on a single state change only.
        if (ShowRateUsPopUp)
        {
            ShowRateUsPopUp = false;
            ShowPopup<RatePopup>().Show();
        }
    }

    public bool ShowRateUsPopUp { get; set; }

    public void ShowFacebookDialog()  
    {       
        if (AppData.instance.ShowWelcomeLead)
            ShowPopup<WelcomeLead>().Show();
        else ShowPopup("FacebookDialog"); 
    }

    /// <summary>
    /// The named prefab must carry a PopupBase component for Show to be called.
    /// </summary>
    public void ShowPopup(string popupName)
    {
        GameObject newpopup = NGUITools.AddChild(hoverPanel.gameObject, (GameObject)Resources.Load(popupName));
        newpopup.GetComponent<PopupBase>().Show();

    }
    public PopupBase popupBase { get; set; }
    /// <summary>
    /// Calling without a popup clears the registered one, so Unblock also stops Back from closing a
    /// popup in ExecuteReturn.
    /// </summary>
    public void Block(bool val, PopupBase popupBase = null, bool showWait = false) 
    {
        this.popupBase = popupBase;
        blockCollider.gameObject.SetActive(val);
        showWaitGO.SetActive(showWait);
    }

    public void DoBlock() { Block(true); }
    public void Unblock() { Block(false); }

    /// <summary>
    /// Looks in AppData's cache by URL and gives a hit its own copy of the cached texture.
    /// Otherwise it downloads into a new texture of the given size and caches it. Failed downloads
    /// are not cached, so a later call retries.
    /// </summary>
    public IEnumerator initLogo(string logoUrl,UITexture LogoTexture, int Width, int Height)
    {
        if (string.IsNullOrEmpty(logoUrl))
            yield break;
        if (AppData.instance.LogoTextures.ContainsKey(logoUrl)) // if texture of the logo already laod -> loaded it from the cash
        {
            LogoTexture.mainTexture = GameObject.Instantiate(AppData.instance.LogoTextures[logoUrl].mainTexture);
            yield break;
        }
        
        WWW www = new WWW(logoUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D logo = new Texture2D(Width, Height, www.texture.format, false);
            LogoTexture.mainTexture = logo;

            www.LoadImageIntoTexture(logo);
            AppData.instance.LogoTextures[logoUrl] = new UITexture();
            AppData.instance.LogoTextures[logoUrl].mainTexture = LogoTexture.mainTexture;
        }
        www.Dispose();
    }

    /// <summary>
    /// Unknown ids and a missing form table are ignored silently. IFrame forms reuse a page built
    /// by InitIFrameLeadPage; other forms get a new Lead object each time.
    /// </summary>
    public void OpenLeadPage(string btnId)
    {
        if (AppData.instance.RealMoneyLeadForms == null)
            return;
        if (!AppData.instance.RealMoneyLeadForms.ContainsKey(btnId))
            return;
        if (Application.platform != RuntimePlatform.WebGLPlayer)
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("OpenLeadPageClick:" + btnId);
        instance.googleAnalytics.LogEvent("Lead", "OpenLeadPage", btnId, 0);
        RealMoneyLeadForm lead = AppData.instance.RealMoneyLeadForms[btnId];
        if (lead.FormType == LeadFormType.IFrame)
        {
            leadPages[lead.IFrameUrl].Show();
        }
        else
        {
            GameObject leadObject = NGUITools.AddChild(instance.gameObject, (GameObject)Resources.Load("Lead"));
            Lead leadScript = leadObject.GetComponent<Lead>();
            leadScript.Show(lead);
        }
    }

    /// <summary>
    /// Resets the logo cache and starts downloads of the small logo, logo and banner for every
    /// form. It then builds one lead page per distinct non-empty IFrameUrl, initialised from the
    /// first form with that URL.
    /// </summary>
    public void InitIFrameLeadPage()
    {
        AppData.instance.LogoTextures = new Dictionary<string, UITexture>();
        AppData.instance.RealMoneyLeadForms.Values.ToList().ForEach(a => {
            if (!AppData.instance.LogoTextures.ContainsKey(a.SmallLogoUrl))
                StartCoroutine(initLogo(a.SmallLogoUrl, new UITexture(), 340, 42));
            if (!AppData.instance.LogoTextures.ContainsKey(a.LogoUrl))
                StartCoroutine(initLogo(a.LogoUrl, new UITexture(), 672, 836));
            if (!AppData.instance.LogoTextures.ContainsKey(a.BottomLeftBannerUrl))
                StartCoroutine(initLogo(a.BottomLeftBannerUrl, new UITexture(), 278, 316));
                }
            );
        
        AppData.instance.RealMoneyLeadForms.Values.Where(a =>!string.IsNullOrEmpty( a.IFrameUrl)).GroupBy(a => a.IFrameUrl).Select(grp => grp.First()).ToList()
            .ForEach(lead => {
                if (!string.IsNullOrEmpty(lead.IFrameUrl))
                {
                    RealLeadPage leadPage = NGUITools.AddChild(instance.gameObject, (GameObject)Resources.Load("RealLeadPage")).GetComponent<RealLeadPage>();
                    leadPages[lead.IFrameUrl] = leadPage;
                    leadPage.Init(lead);
     
                }
            }
            );
    }
    /// <summary>
    /// NoFunds first shows the conversion popup, whose continue callback opens the page. Other
    /// actions open the page only when it exists.
    /// </summary>
    public void OpenIFrameLeadPage(RealMoneyLeadForm lead)
    {
        switch (lead.Action)
        {
            case LeadFormAction.NoFunds:
                GameObject wontDeposit = NGUITools.AddChild(instance.hoverPanel.gameObject, (GameObject)Resources.Load("conversionToOpenAcount"));
                wontDeposit.GetComponent<WontDeposit>().Show(() => { leadPages[lead.IFrameUrl].Show(); },lead);
                break;
          
            default:
                if(leadPages.ContainsKey(lead.IFrameUrl))
                    leadPages[lead.IFrameUrl].Show();
                break;
        }
    }

    
    /// <summary>
    /// When a new URL is given, the page is shown first and then reloaded with it.
    /// </summary>
    public void OpenIFrameLeadPage(string leadUrl, string newUrl = null)
    {
        print("OpenIFrameLeadPage:" + leadUrl);
        print("OpenIFrameLeadPage:" + newUrl);
        leadPages[leadUrl].Show();
        if (newUrl != null)
            leadPages[leadUrl].Reload(newUrl);

    }


    public void purchaseSucceededEvent(ItemsBundle itemsBundle, GooglePurchase item)
    {
        StartCoroutine(purchaseSucceededEventCR(itemsBundle, item));   
    }

    /// <summary>
    /// Waiting one frame lets the purchase flow finish first. Reporting happens only outside debug
    /// builds; GameAnalytics gets the price in cents (4.99 becomes 499) and Google Analytics gets
    /// the micros amount.
    /// </summary>
    public IEnumerator purchaseSucceededEventCR(ItemsBundle itemsBundle, GooglePurchase item)
    {
        yield return new WaitForEndOfFrame();
        if (!Debug.isDebugBuild)
        {
            Debug.Log("purchaseSucceededEventCR:" + itemsBundle.Price.ToString());
            instance.googleAnalytics.LogTransaction(item.orderId, AppData.instance.playerData.Campaign, (double)(itemsBundle.priceAmountMicros), 0, 0, itemsBundle.currencyCode);

            GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(itemsBundle.currencyCode, (int)(itemsBundle.Price*100),itemsBundle.Type.ToString(),  item.productId, "", "",item.signature);
            instance.LogEvent("Purchase", "purchaseSucceeded", item.productId, 0);
            AppsFlyer.setCurrencyCode(itemsBundle.currencyCode);
            AppsFlyer.trackEvent("Purchase", itemsBundle.Price.ToString());
        }
    }
    

    /// <summary>
    /// Coins add to the saved capital only when the congratulations dialog's callback runs, and
    /// action is handed to the top bar animation before returning early. Power-up bundles add Base
    /// + Bonus at once, then action runs and the dialog opens.
    /// </summary>
    public void purchaseSucceededEvent(ItemsBundle item, Action action = null)
    {
        BackEnd.instance.OrderCompleted(item);
        
      
      congratulationsDialog congratulationsDialog =  instance.ShowPopup<congratulationsDialog>();
        int capitalToAdd;
        switch (item.Type)
        {
            case BundleType.Coins:

                capitalToAdd = item.Base+item.Bonus;

                congratulationsDialog.powerUpSprite.spriteName = item.ClientIconId;
                congratulationsDialog.label.text = ((decimal)capitalToAdd).GetKNotation();
                congratulationsDialog.Show(capitalToAdd, () =>
                    {
                        decimal oldValue = (decimal)AppData.instance.playerData.Capital;
                        AppData.instance.playerData.Capital += (uint)capitalToAdd;
                        ((LobbyTopBar)topBar.GetComponent(typeof(LobbyTopBar))).AddPersonalCapital(oldValue, capitalToAdd, action);
                    }
                );
                
                return;
            case BundleType.Double:
                MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.DoubleUp).Amount += item.Bonus + item.Base;
                break;
            case BundleType.Exit:
                MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Exit).Amount += item.Bonus + item.Base;
                break;
            case BundleType.Forfeit:
                MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Forfeit).Amount += item.Bonus + item.Base;
                break;
            // Each of the three power-ups receives the full amount, e.g. Base 100 and Bonus 20
            // give 120 apiece.
            case BundleType.AllPowerUps:

                MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Exit).Amount += item.Bonus + item.Base;
                MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.DoubleUp).Amount += item.Bonus + item.Base;
                MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Forfeit).Amount += item.Bonus + item.Base;
                break;
            default:
                ;
                break;
        }


        if (action != null)
            action();
        congratulationsDialog.powerUpSprite.spriteName = item.ClientIconId;
        congratulationsDialog.label.text = ((decimal)(item.Base + item.Bonus)).GetKNotation();
        congratulationsDialog.Show();
    }

    /// <summary>
    /// Sends one event to Google Analytics through the hit builder and, off WebGL, a
    /// "category:action" design event with the same value to GameAnalytics.
    /// </summary>
    internal void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
    {
        EventHitBuilder builder = new EventHitBuilder();
        builder.SetEventAction(eventAction)
            .SetEventCategory(eventCategory)
            .SetEventLabel(eventLabel)
            .SetEventValue(value);
        instance.googleAnalytics.LogEvent(builder);
        if (Application.platform != RuntimePlatform.WebGLPlayer)
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventCategory+":"+eventAction, value);
    }
}
