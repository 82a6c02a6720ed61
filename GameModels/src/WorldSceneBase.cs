/*
 * Sets up the world scene: Setup creates and registers nine controllers, runs InjectAll, then
 * builds the player and main menu view models. Play switches to the game scene. WorldSceneSettings
 * carries the scene name array that GameSceneBase passes when it quits back here.
 */
using System;
using UnityEngine;

/// <summary>
/// Marked Serializable so the scene name array can be stored with the object; _Scenes starts null
/// when the object is created with new.
/// </summary>
[Serializable]
public sealed class WorldSceneSettings
{
	public string[] _Scenes;
}

public class WorldSceneBase : SceneManager
{
    public GameSceneSettings _PlayTransition = new GameSceneSettings();
    /// <summary>
    /// The game scene's Quit replaces this with its own _QuitTransition object, so the two scenes
    /// then share one instance.
    /// </summary>
    public WorldSceneSettings _WorldSceneSettings = new WorldSceneSettings();

    public override void Setup()
    {
		base.Setup();

		LocationController = new LocationController();
		Container.RegisterInstance(LocationController, false);
		PowerUpController = new PowerUpController();
		Container.RegisterInstance(PowerUpController, false);
		PlayerController = new PlayerController();
		Container.RegisterInstance(PlayerController, false);
		TradeController = new TradeController();
		Container.RegisterInstance(TradeController, false);
		MissionController = new MissionController();
		Container.RegisterInstance(MissionController, false);
		ChallengeController = new ChallengeController();
		Container.RegisterInstance(ChallengeController, false);
		MentorController = new MentorController();
		Container.RegisterInstance(MentorController, false);
		MarketMadnessMainMenuController = new MarketMadnessMainMenuController();
		Container.RegisterInstance(MarketMadnessMainMenuController, false);
		AchievementController = new AchievementController();
		Container.RegisterInstance(AchievementController, false);

		// Injection runs after all nine registrations and before the view models are created, the
		// same order GameSceneBase uses.
		Container.InjectAll();

		Container.RegisterInstance<PlayerViewModel>(PlayerController.CreatePlayer(), false);
		Container.RegisterInstance<MarketMadnessMainMenuViewModel>(MarketMadnessMainMenuController.CreateMarketMadnessMainMenu(), false);
    }

    public LocationController LocationController {get; set;}
    public PowerUpController PowerUpController {get; set;}
    public PlayerController PlayerController {get; set;}
    public TradeController TradeController {get; set;}
    public MissionController MissionController {get; set;}
    public ChallengeController ChallengeController {get; set;}
    public MentorController MentorController {get; set;}
    public MarketMadnessMainMenuController MarketMadnessMainMenuController {get; set;}
    public AchievementController AchievementController {get; set;}

    public virtual void Play()
    {
		// The lambda sets the game scene's _GameSceneSettings to this _PlayTransition object
		// itself, and its _Scenes is passed as the scene list.
		GameManager.SwitchGameAndLevel<GameScene>(container => container._GameSceneSettings = _PlayTransition, _PlayTransition._Scenes);
    }

}
