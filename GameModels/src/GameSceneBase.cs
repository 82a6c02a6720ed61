/*
 * Sets up the in-game scene. Setup builds one of each listed controller, registers each in the
 * container and runs InjectAll, then creates and registers the game, player and arena view models.
 * Quit moves to the world scene.
 */
using UnityEngine;

public class GameSceneBase : SceneManager
{
    /// <summary>
    /// Handed as-is to the world scene on Quit; its _Scenes array is the scene list passed along.
    /// </summary>
    public WorldSceneSettings _QuitTransition = new WorldSceneSettings();
    public GameSceneSettings _GameSceneSettings = new GameSceneSettings();

    public override void Setup()
    {
		base.Setup();

		LocationController = new LocationController();
		Container.RegisterInstance(LocationController, false);
		MarketMadnessGameController = new MarketMadnessGameController();
		Container.RegisterInstance(MarketMadnessGameController, false);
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
		GoalController = new GoalController();
		Container.RegisterInstance(GoalController, false);
		AchievementController = new AchievementController();
		Container.RegisterInstance(AchievementController, false);
		ArenaController = new ArenaController();
		Container.RegisterInstance(ArenaController, false);

		// InjectAll runs only after all ten controllers here are registered, so the injection pass
		// can see each of them.
		Container.InjectAll();

		// View models are built only after injection, so the controllers creating them already
		// have their injected properties set when Create runs.
		Container.RegisterInstance<MarketMadnessGameViewModel>(MarketMadnessGameController.CreateMarketMadnessGame(), false);
		Container.RegisterInstance<PlayerViewModel>(PlayerController.CreatePlayer(), false);
		Container.RegisterInstance<ArenaViewModel>(ArenaController.CreateArena(), false);
    }

    public LocationController LocationController {get; set;}
    public MarketMadnessGameController MarketMadnessGameController {get; set;}
    public PowerUpController PowerUpController {get; set;}
    public PlayerController PlayerController {get; set;}
    public TradeController TradeController {get; set;}
    public MissionController MissionController {get; set;}
    public ChallengeController ChallengeController {get; set;}
    public GoalController GoalController {get; set;}
    public AchievementController AchievementController {get; set;}
    public ArenaController ArenaController {get; set;}

    public virtual void Quit()
    {
        // The lambda sets the target scene's _WorldSceneSettings to this very _QuitTransition
        // object, a shared reference rather than a copy, and the same object's _Scenes is passed
        // as the scene list.
        GameManager.SwitchGameAndLevel<WorldScene>(container => container._WorldSceneSettings = _QuitTransition, _QuitTransition._Scenes);
    }
}
