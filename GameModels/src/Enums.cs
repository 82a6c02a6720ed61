/// <summary>
/// State of a mission or of a trade's graph. The numbers are the server's (Running is 1, which
/// LocationController's HasOpenTrade test reads; Open is 2), so they must not be reordered.
/// </summary>
public enum EntryStatus
{
	None = 0,
	Running = 1,
	Open = 2,
	Close = 3,
	NoTime = 4,
	Won = 5,
	Lose = 6,
	Tie = 7,
	Forfeit = 8,
	Locked = 9
}

/// <summary>
/// Direction of a bet; None until the player picks one.
/// </summary>
public enum Bet
{
	None,
	Up,
	Down
}

/// <summary>
/// Screen the game is on. The pop-up states share the values of the states that ReturnHelper
/// acts on, so returning from the end window behaves as after a won or lost mission.
/// </summary>
public enum RunningGameState
{
	Init,
	Login,
	SelectLocation,
	SelectMission,
	InMission,
	WonMission,
	LostMission,
	Arena,
	PopUpMissionWin = WonMission,
	PopUpMissionLoss = LostMission
}

public enum GameState
{
	Regular = 0,
	Practice = 1
}

public enum PowerUpType
{
	DoubleUp = 0,
	Exit = 1,
	Forfeit = 2
}

public enum MissionType
{
}

public enum BundleType
{
	Coins = 0,
	Double = 1,
	Exit = 2,
	Forfeit = 3,
	AllPowerUps = 4,
	TradeCenter = 5
}

public enum LeadFormType
{
	NameEmailPhone = 0,
	WelcomeNameEmailPhone = 1,
	NameEmailPhonePassword = 2,
	NameEmailPassword = 3,
	NameEmail = 4,
	IFrame = 5,
	Education = 6,
	DownloadAplication = 7,
	CTOption = 8
}

/// <summary>
/// What a lead form does first; 0 opens the form straight away.
/// </summary>
public enum LeadFormAction
{
	NoFunds = 1
}

public enum TradeCenterTypes
{
	Millionaires = 1
}

/// <summary>
/// Build the client runs as; Mobile is the default of LoadView's field.
/// </summary>
public enum ProductName
{
	Mobile,
	WebGLArena,
	WebGLFacebook
}

public enum FriendProfitStatus
{
	Created
}

public enum MentorTypes
{
}

public enum AchievementTypeENUM
{
}

public enum PurchaseType
{
}
