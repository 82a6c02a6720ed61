/*
 * Turns backend trade centers into location view models, opens a location's mission window, and
 * exposes lists and helpers for profile sync. CreateLocation copies the center's fields and builds
 * one mission view model per mission through GameDataSync. It also derives the unlock, open-trade
 * and star summary values from those missions.
 */
using GameModels.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocationController : LocationControllerBase
{
	public LocationController() : base()
	{
	}

	public override void InitializeLocation(LocationViewModel location) {
	}

    public LocationViewModel CreateLocation(TradeCenter tradeCenter)
    {
        LocationViewModel locationViewModel = CreateLocation();
        locationViewModel.BonusWhenOpened = tradeCenter.BonusWhenOpened;
        locationViewModel.Name = tradeCenter.Name;
        locationViewModel.TradCenterId = tradeCenter.Id;
        locationViewModel.ClientIconId = tradeCenter.ClientIconId;
        locationViewModel.Specialize = tradeCenter.Specialize;
        locationViewModel.MinimumStars = (int)tradeCenter.MinimumStars;
        locationViewModel.RelevantGameState = tradeCenter.RelevantGameState;
        // A location counts as unlocked once it has any missions, and it has an open trade when
        // any mission's status is Running.
        locationViewModel.IsUnlocked = tradeCenter.Missions.Any();
        locationViewModel.HasOpenTrade = tradeCenter.Missions.Any(m => m.Status == (uint) EntryStatus.Running);
        locationViewModel.NameInStore = tradeCenter.NameInStore;
        foreach (Mission mission in tradeCenter.Missions)
        {
            MissionViewModel missionViewModel = GameDataSync.instance.GetNewMissionViewModel(mission);
            missionViewModel.TradeCenterVM = locationViewModel;
            // Mentor icon names are built from the location's client icon id; for example, id 4
            // gives "mentor4".
            missionViewModel.MentorIconName = "mentor" + locationViewModel.ClientIconId;
            locationViewModel.Missions.Add(missionViewModel);
        }
        int starsNum = 0;
        locationViewModel.Missions.ToList().ForEach(m => { starsNum += m.Star; });
        // Unlocked locations show earned over possible stars at three per mission, so missions
        // with 3, 2, 0 and 1 stars give "6/12". Locked locations show MinimumStars alone.
        if (locationViewModel.IsUnlocked)
            locationViewModel.StarsString = string.Format("{0}/{1}", starsNum, locationViewModel.Missions.Count * 3);
        else
            locationViewModel.StarsString = locationViewModel.MinimumStars.ToString();
            
        return locationViewModel;
    }

    public override void GoToLocation(LocationViewModel location)
    {
        base.GoToLocation(location);
        // Setting SelectMission makes the back handler in MarketMadnessGameController close this
        // window and return to location selection.
        MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState = RunningGameState.SelectMission;
        MonoSingleton<TradeCenterWindow>.instance.ShowWindowFor(location);
        // Analytics events are skipped on WebGL builds.
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GameAnalyticsSDK.Events.GA_Design.NewEvent("GoToLocation:" + location.Name);
    }

    #region Profile sync
    // Used by GameDataSync's steady-state sync.
    [Inject]
    public PlayerController PlayerController { get; set; }

    public ICollection<LocationViewModel> Locations
    {
        // Reads through to the game view model's collection rather than holding a list of its own.
        get { return MarketMadnessGameController.instance.MarketMadnessGame.Locations; }
    }

    public List<MentorViewModel> Mentors = new List<MentorViewModel>();

    public List<PowerUpViewModel> AllPowerUps = new List<PowerUpViewModel>();

    public List<LocationViewModel> GalmelorTradeLocations = new List<LocationViewModel>();

    public List<MentorViewModel> GalmelorTradeMentors = new List<MentorViewModel>();

    /// <summary>
    /// Galmelor missions are built by the one mission controller there is.
    /// </summary>
    public MissionController GalmelorTradeMissionController
    {
        get { return MissionController; }
    }

    /// <summary>
    /// Shows the capital that the last sync brought.
    /// </summary>
    public void UpdateCommissionAndCapital()
    {
        PlayerViewModel player = MarketMadnessGameController.instance.MarketMadnessGame.Player;
        player.PersonalCapital = player.Capital;
    }
    #endregion
}
