/*
 * Keeps the client's player, location, mission and trade view models in step with a server
 * profile. BackEndSyncCR runs as a Unity coroutine loop. Each pass fetches the profile through
 * BackEndServiceManager and overwrites player fields, then rebuilds settings, achievements and
 * power-ups. It then clears and re-merges the main and Galmelor trade locations, recomputes star
 * strings and the XP cap, and waits. SyncTradeCenter merges a single TradeCenter into the view's
 * Locations and then restarts the loop, first stopping the loop it started before, which it holds
 * in syncLoop. Other code, and SyncTradeCenter itself, reach this component through the static
 * instance set in Awake, while the controllers come from MarketMadnessGameController.instance.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using GameModels.Game;

/// <summary>
/// A ViewComponent that holds no game data of its own beyond the running sync coroutine; all its
/// members read and write view models owned by MarketMadnessGameController.instance and by the
/// view's own view model.
/// </summary>
public class GameDataSync : ViewComponent  {

	/// <summary>
	/// Assigned in Awake, so it is null until this component has awoken, and if several
	/// GameDataSync components awake, the last one to do so is held here.
	/// </summary>
	public static GameDataSync instance;

	// The sync loop SyncTradeCenter started last.
	private UnityEngine.Coroutine syncLoop;

	/// <summary>
	/// A direct cast of the view's view model, so a view model of another type throws
	/// InvalidCastException. SyncTradeCenter searches the Locations of this object, while
	/// BackEndSyncCR works on LocationController.Locations instead.
	/// </summary>
	public virtual MarketMadnessGameViewModel MarketMadnessGame
	{
		get
		{
			return (MarketMadnessGameViewModel)this.View.ViewModelObject;
		}
	}

	public override void Awake()
	{
		// base.Awake runs before the instance is published, so the base setup is done by the time
		// other code can reach this component through instance.
		base.Awake();
		GameDataSync.instance = this;
	}

	/// <summary>
	/// Each pass pulls the whole profile and rebuilds player fields, settings, achievements and
	/// power-ups. It then merges trading locations, missions and trades, and waits 900 seconds
	/// before the next pass. A pass that gets no status, a status other than OK, no profile or no
	/// trade centers ends the coroutine there.
	/// </summary>
	public IEnumerator BackEndSyncCR()
	{
		//steady state cycle

		while(true)
		{
			UnityEngine.Debug.Log ("@@@@@ - starting get all user data ");

			// status starts as a fresh non-null object, so the null check below fires only when
			// the callback ran and the response carried a null StatusMessage.
			ServiceStatusViewModel status = new ServiceStatusViewModel ();
			PlayerDataResponse pdata = null;

			// Yielding the started coroutine suspends this pass until the request coroutine
			// finishes; the callback fills the captured pdata and status locals, which are read
			// only after that.
			yield return StartCoroutine(BackEndServiceManager.Instance.GetPlayerDataCoroutine (b => {
				pdata = b;
				status = pdata.StatusMessage;
			}));

			if (status == null)
			{
				// Ending here stops the loop for good; within this file only SyncTradeCenter
				// starts BackEndSyncCR again.
				yield break;
			}

			if (status.Code != ServiceStatusViewModel.OK || pdata.Response == null)
			{
				//If we are here it's because we can't get the data that the server is giving us.
				//This may happen if there is an issue with the service and we need to update our client to adjust to it.
				Console.WriteLine("@@@@@ - GET all user data fail ");
				yield break;
			}

			// From here on the pass writes straight into live view models, so a pass that stops
			// part way leaves the fields it already wrote in place.
			PlayerData data = pdata.Response;

			// Both controllers come from MarketMadnessGameController.instance, which must be set
			// before the first pass reaches this point.
			PlayerViewModel Player = MarketMadnessGameController.instance.Player;
			LocationController LocationController=MarketMadnessGameController.instance.LocationController;
			Player.Capital = data.Capital;
			Player.Commission = data.Commission;
			Player.CurrentLocationId=data.CurrentLocationId;
			Player.Gender=data.Gender;
			Player.GraphExposureDuration=data.GraphExposureDuration;
			Player.Id=data.Id;
			Player.IsAuthorized=data.IsAuthorized;
			Player.IsSoundOn=data.IsSoundOn;
			Player.RelativeChange=data.RelativeChange;
			Player.Rounds=data.Rounds;
			Player.RoundScore=data.RoundScore;
			Player.Score=data.Score;
			Player.CurrentLevel=data.CurrentLevel;
			Player.UserName=data.UserName;
			Player.AddCommissionToCapital=data.AddCommissionToCapital;
			// The XP values are narrowed with explicit casts, so the player view model holds them
			// as int.
			Player.NextLevelXPPoints=(int)data.NextLevelXpPoints;
			Player.XPPoints=(int)data.XpPoints;
			Player.LastUpdateTime=data.LastUpdateTime;
			Player.HighestScore=data.HighestScore;
			Player.AlgoName=data.AlgoName;
			// Reset runs even when Settings is null. The settings that follow are applied in
			// response order, so for a repeated name the value from the later entry is applied
			// last.
			Player.PlayerSettings.Reset();
			if(data.Settings!=null)
			{
				foreach(Setting setting in data.Settings)
				{
					Player.PlayerSettings.UpdateSetting(setting.Name,setting.Value);
				}
			}

			//Achievements
			Player.Achievements.Clear();
			// Achievements was cleared just above, so each pass rebuilds the list from the
			// response, and a null list leaves the player with none.
			if(data.Achievements != null)
			{
				foreach(Achievement achievement in data.Achievements)
				{
					AchievementViewModel achievementVM=LocationController.PlayerController.AchievementController.CreateAchievement();
					// Trim needs AssetType to be non-null; a null there throws and ends the
					// coroutine.
					achievementVM.AssetType=achievement.AssetType.Trim();
					achievementVM.AchievementType=(AchievementTypeENUM)achievement.AchievementType;
					  
					// Each nullable field is copied only when the server sent a value; otherwise
					// the achievement keeps what CreateAchievement gave it.
					if(achievement.IsActive != null)
					    achievementVM.IsActive = (bool)achievement.IsActive;

					if(achievement.IsCompleted != null)
					    achievementVM.IsCompleted = (bool)achievement.IsCompleted;

					if(achievement.Value != null)
					    achievementVM.Value = (int)achievement.Value;

					if(achievement.GoalValue != null)
					    achievementVM.GoalValue = (int)achievement.GoalValue;

					Player.Achievements.Add(achievementVM);
				}
			}

			//Asset PowerUps
			Player.PowerUps.Clear();
			// As with achievements, PowerUps was cleared first, so a response without the power-up
			// param leaves the player with an empty list.
			if(data.RuntimeAssetParams != null)
			{
				foreach(RuntimeAssetParam p in data.RuntimeAssetParams)
				{
					// Each param with this name adds one entry per catalog power-up, so two such
					// params would add the catalog twice.
					if(p.Name==GlobalsVariableNames.POW_ASSET_POWERUPS)
					{
						// A value without CSH_SEP, including a single pair on its own, is skipped
						// whole, and no power-ups are added for it.
						if(p.Value!=null && p.Value.Contains(GlobalsVariableNames.CSH_SEP))
						{
							//update local powerups based on p.Value string
							string[] assetNumberPowerUpLabels=p.Value.Split(GlobalsVariableNames.CSH_SEP.ToCharArray());
							int powUpID=0;
							string powUpLabel="";
							PowerUpViewModel powUp;
							bool found;
							// Each catalog entry in AllPowerUps yields exactly one player
							// power-up: a copy labelled from the first matching pair, or a copy
							// with an empty label when no pair matches.
							foreach(var pow in LocationController.AllPowerUps)
							{
								found=false;
								foreach(string assetNumberPowerUpLabel in assetNumberPowerUpLabels)
								{
									// Pieces that do not split into exactly two parts, such as an
									// empty piece, are passed over.
									if(assetNumberPowerUpLabel.Split(GlobalsVariableNames.CSH_PAIR_SEP.ToCharArray()).Length!=2){continue;}
									powUpID=0;powUpLabel="";
									// int.Parse throws on a non-numeric id, which ends the
									// coroutine mid-pass with PowerUps only partly rebuilt.
									// Example: with one piece made of 3, the pair separator and
									// Gold, and one made of 5 and the pair separator alone,
									// catalog id 3 gets the label Gold. Id 5 splits into two
									// parts, but its empty label fails the length test, so it gets
									// the blank copy.
									powUpID=int.Parse((assetNumberPowerUpLabel.Split(GlobalsVariableNames.CSH_PAIR_SEP.ToCharArray()))[0]);
									powUpLabel=(assetNumberPowerUpLabel.Split(GlobalsVariableNames.CSH_PAIR_SEP.ToCharArray()))[1];
									// Both the id and a non-empty label must match; the break
									// below makes the first matching pair win when an id appears
									// more than once.
									if(powUpID==pow.PowerUpBaseId && powUpLabel.Length>0)
									{
										found=true;
										powUp=LocationController.PlayerController.PowerUpController.CreatePowerUp();
										powUp.PowerUpBaseId=pow.PowerUpBaseId;
										powUp.IsReal=pow.IsReal;
										powUp.AssetType=pow.AssetType;
										powUp.Description=pow.Description;
										powUp.IsActive=pow.IsActive;
										powUp.IsPlayerPurchaseEnabled=pow.IsPlayerPurchaseEnabled;
										powUp.PowerUpOldPrice=pow.PowerUpOldPrice;
										powUp.PowerUpPrice=pow.PowerUpPrice;
										powUp.PowerUpRelativeParamsDefenition=pow.PowerUpRelativeParamsDefenition;
										powUp.PowerUpType=pow.PowerUpType;
										powUp.WaitingTime=pow.WaitingTime;
										powUp.Label=powUpLabel;
										powUp.ActionExecutionCounter=pow.ActionExecutionCounter;
										powUp.TimeStarted=pow.TimeStarted;
										powUp.Timer=pow.Timer;
										Player.PowerUps.Add(powUp);
										break;
									}
								}
								// The unmatched copy carries the same catalog fields, with Label
								// set to an empty string.
								if(!found)
								{
									powUp=LocationController.PlayerController.PowerUpController.CreatePowerUp();
									powUp.PowerUpBaseId=pow.PowerUpBaseId;
									powUp.IsReal=pow.IsReal;
									powUp.AssetType=pow.AssetType;
									powUp.Description=pow.Description;
									powUp.IsActive=pow.IsActive;
									powUp.IsPlayerPurchaseEnabled=pow.IsPlayerPurchaseEnabled;
									powUp.PowerUpOldPrice=pow.PowerUpOldPrice;
									powUp.PowerUpPrice=pow.PowerUpPrice;
									powUp.PowerUpRelativeParamsDefenition=pow.PowerUpRelativeParamsDefenition;
									powUp.PowerUpType=pow.PowerUpType;
									powUp.WaitingTime=pow.WaitingTime;
									powUp.Label="";
									powUp.ActionExecutionCounter=pow.ActionExecutionCounter;
									powUp.TimeStarted=pow.TimeStarted;
									powUp.Timer=pow.Timer;
									Player.PowerUps.Add(powUp);									
								}
							}
						}
					}
				}
			}

			//Initialize All The TradeCenter
			foreach(LocationViewModel location in LocationController.Locations)
			{
				// Every main location is locked and emptied before the merge, so a location
				// missing from the response stays locked with no missions after this pass.
				location.IsUnlocked=false;
				location.Missions.Clear();
				location.HasOpenTrade=false;
			}
			
			int starsNum=0;
			// Ending here leaves the main locations in the cleared state set just above and skips
			// the commission, XP and wait steps at the end of the pass.
			if(data.TradeCenters==null)
			{
				yield break;
			}
			
			foreach(TradeCenter tradeCenter in data.TradeCenters)
			{
				// Locations are matched on TradCenterId; FirstOrDefault takes the first one if ids
				// repeat.
				LocationViewModel loadedLoc = LocationController.Locations.Where(l => l.TradCenterId == tradeCenter.Id).FirstOrDefault();
				if (loadedLoc == null)
				{
					LocationViewModel location=LocationController.CreateLocation();
					location.Name=tradeCenter.Name;
					location.TradCenterId=tradeCenter.Id;
					location.Code=tradeCenter.Code;
					location.ClientIconId=tradeCenter.ClientIconId;
					
					// Missions must be non-null, since Count, Any and the loops read it without a
					// check.
					location.TotalMissionNumber=tradeCenter.Missions.Count;
					if (tradeCenter.Missions.Any())
					{
						location.IsUnlocked=true;
					}
					
					// Status is compared as uint against the Open value of EntryStatus; one open
					// mission is enough to flag the location.
					if(tradeCenter.Missions.Any(m => m.Status==(uint)EntryStatus.Open))
					{
						location.HasOpenTrade=true;
					}
					
					foreach(GameModels.Game.Mission mission in tradeCenter.Missions)
					{
						// Missions are read in server order, and break, not continue, ends the
						// loop, so the first mission whose CompleteLevelXp is above Score plus 150
						// hides every mission after it. Example: with a Score of 1000, a mission
						// needing 1150 is kept and one needing 1151 stops the loop.
						if(Player.Score+150<mission.CompleteLevelXp)
						{
							break;
						}
						
						MissionViewModel missionVM=LocationController.MissionController.CreateMission();
						missionVM.TradeCenterVM=location;
						missionVM.Capital=mission.Capital;
						missionVM.InitCapital=mission.InitCapital;
						missionVM.HighestCapital=(int)mission.HighestCapital;
						missionVM.Star=(int)mission.Star;
						missionVM.Status=(EntryStatus)((int)mission.Status);
						missionVM.Id=mission.Id;
						missionVM.Time=(int)mission.Time;
						missionVM.Commission=mission.Commission;
						missionVM.Goal=(int)mission.Goal;
						missionVM.IsTreadeLimit=mission.IsTradeLimit;
						// No clamping is applied: a limit of 10 with 3 trades done gives 7, and
						// with 12 done gives -2.
						missionVM.RemainsTradesCount=(int)mission.TradeLimit-mission.TradesCount;
						// Dividing before the cast drops the fraction, so 90500 gives 90.
						missionVM.MissionTimer=(int)(mission.Time/1000);
				
						foreach(Trade trade in mission.Trades)
						{
							TradeViewModel tradeVM=LocationController.MissionController.TradeController.CreateTrade();
							tradeVM.AssetId=trade.AssetId;
							tradeVM.Id=(int)(trade.Id);
							tradeVM.Payoff=(int)trade.Payoff;
							tradeVM.PayBackPercent=(int)trade.PayBackPercent;
							tradeVM.GraphState=(EntryStatus)((int)trade.Status);
							tradeVM.BetDuration=trade.Time/1000;
							tradeVM.Mission=missionVM;
							missionVM.Trades.Add(tradeVM);
						}
						
						starsNum+=missionVM.Star;

						location.Missions.Add(missionVM);
					}
					
					//mission's mentor
					MentorViewModel mentor;
					// The mentor index is the digits of Code read as one number, minus one: a Code
					// of A12 gives 11. int.Parse throws if Code has no digits at all.
					int id= int.Parse(System.Text.RegularExpressions.Regex.Replace(tradeCenter.Code, @"\D","")) -1; 
					// An index at or past the end of Mentors falls back to Mentors[0] after an
					// alert, so Mentors must hold at least one entry.
					if( id < LocationController.Mentors.Count )
					{
						mentor = LocationController.Mentors[id];
					}
					else
					{
						DebugHack.Alert("", "mentor not found for-City-Code:" + tradeCenter.Code + " - finall id: " + id, "GameDataSync Error");
						mentor = LocationController.Mentors[0]; 
					}
					
					location.Mentor=mentor;
					// ToList iterates a copy; every mission now in the location, including those
					// just added, gets the mentor's IconName.
					location.Missions.ToList().ForEach(delegate(MissionViewModel m)
							{
								m.MentorIconName = mentor.IconName;
							});
				}
				else
				{
					
					
					// The existing location object is updated in place, so references to it stay
					// valid; its Missions list was emptied by the reset above.
					loadedLoc.Name = tradeCenter.Name;
					loadedLoc.TradCenterId = tradeCenter.Id;
					loadedLoc.Code = tradeCenter.Code;
					loadedLoc.ClientIconId = tradeCenter.ClientIconId;
					loadedLoc.TotalMissionNumber = tradeCenter.Missions.Count;
					// IsUnlocked and HasOpenTrade were reset to false above, so setting them only
					// when true still gives the right value for this pass.
					if (tradeCenter.Missions.Any())
					{
						loadedLoc.IsUnlocked = true;
					}
					
					if(tradeCenter.Missions.Any(m => m.Status == (uint)EntryStatus.Open))
					{
						loadedLoc.HasOpenTrade = true;
					}
					
					foreach(GameModels.Game.Mission mission in tradeCenter.Missions)
					{
						if(Player.Score + 150 < mission.CompleteLevelXp)
						{
							break;
						}
						
						// Because the reset emptied this location's Missions, the lookup matches
						// only a mission id that already appeared earlier in this same list, and
						// the update branch below is reached only in that case.
						MissionViewModel loadedMission = loadedLoc.Missions.Where(m => m.Id == mission.Id).FirstOrDefault();
						if (loadedMission == null)
						{
							
							
							loadedMission = LocationController.MissionController.CreateMission();
							loadedMission.TradeCenterVM = loadedLoc;
							loadedMission.Capital = mission.Capital;
							loadedMission.InitCapital = mission.InitCapital;
							loadedMission.HighestCapital = (int)mission.HighestCapital;
							loadedMission.Star = (int)mission.Star;
							// IsTreadeLimit and MissionTimer are set only on creation; the update
							// branch leaves them as they were.
							loadedMission.IsTreadeLimit = mission.IsTradeLimit;
							loadedMission.MissionTimer = (int)(mission.Time / 1000);
							loadedMission.RemainsTradesCount = (int)mission.TradeLimit - mission.TradesCount;
							loadedMission.Status = (EntryStatus)((int)mission.Status);
							loadedMission.Id = mission.Id;
							loadedMission.Time = (int)mission.Time;
							loadedMission.Commission = mission.Commission;
							loadedMission.Goal = (int)mission.Goal;
							// This name does not last: the mentor step after the missions
							// overwrites MentorIconName on every mission of the location.
							loadedMission.MentorIconName = "mentor" + loadedLoc.ClientIconId;
							
							foreach(Trade trade in mission.Trades)
							{
							
								// Trades are matched by id widened to long, so a repeated trade id
								// updates one entry instead of adding a second.
								TradeViewModel loadedTrade = loadedMission.Trades.Where(t => t.Id == (long)trade.Id).FirstOrDefault();

								if (loadedTrade == null)
								{
									loadedTrade = LocationController.MissionController.TradeController.CreateTrade();
									loadedTrade.Mission = loadedMission;
									loadedMission.Trades.Add(loadedTrade);
								}
								loadedTrade.AssetId = trade.AssetId;
								loadedTrade.Id = (int)(trade.Id);
								loadedTrade.Payoff = (int)trade.Payoff;
								loadedTrade.PayBackPercent = (int)trade.PayBackPercent;
								loadedTrade.GraphState = (EntryStatus)((int)trade.Status);
								loadedTrade.BetDuration = trade.Time / 1000;
								loadedTrade.Mission = loadedMission;
							}
							// The mission is added after its trades are filled, so it enters the
							// location complete.
							loadedLoc.Missions.Add(loadedMission);
						}
						else
						{
							loadedMission.Capital = mission.Capital;
							loadedMission.InitCapital = mission.InitCapital;
							loadedMission.HighestCapital = (int)mission.HighestCapital;
							loadedMission.Star = (int)mission.Star;
							loadedMission.RemainsTradesCount = (int)mission.TradeLimit - mission.TradesCount;
							loadedMission.Status = (EntryStatus)((int)mission.Status);
							loadedMission.Id = mission.Id;
							loadedMission.Time = (int)mission.Time;
							loadedMission.Commission = mission.Commission;
							loadedMission.Goal = (int)mission.Goal;
							loadedMission.MentorIconName = "mentor" + loadedLoc.ClientIconId;
							
							foreach(Trade trade in mission.Trades)
							{
							
								TradeViewModel loadedTrade = loadedMission.Trades.Where(t => t.Id == (long)trade.Id).FirstOrDefault();

								if (loadedTrade == null)
								{
									loadedTrade = LocationController.MissionController.TradeController.CreateTrade();
									loadedTrade.Mission = loadedMission;
									loadedMission.Trades.Add(loadedTrade);
								}
								loadedTrade.AssetId = trade.AssetId;
								loadedTrade.Id = (int)(trade.Id);
								loadedTrade.Payoff = (int)trade.Payoff;
								loadedTrade.PayBackPercent = (int)trade.PayBackPercent;
								loadedTrade.GraphState = (EntryStatus)((int)trade.Status);
								loadedTrade.BetDuration = trade.Time / 1000;
								loadedTrade.Mission = loadedMission;
							}
						}
					}
					
					MentorViewModel mentor;
					int id= int.Parse(System.Text.RegularExpressions.Regex.Replace(tradeCenter.Code, @"\D","")) -1; 
					if( id < LocationController.Mentors.Count )
					{
						mentor = LocationController.Mentors[id];
					}
					else
					{
						DebugHack.Alert("", "mentor not found for-City-Code:" + tradeCenter.Code + " - finall id: " + id, "GameDataSync Error");
						mentor = LocationController.Mentors[0]; 
					}
					
					loadedLoc.Mentor=mentor;
					loadedLoc.Missions.ToList().ForEach(delegate(MissionViewModel m)
							{
								m.MentorIconName = mentor.IconName;
							});
				}
			}
			// Star strings are rebuilt for every main location, not only for those in the
			// response.
			foreach(LocationViewModel location in LocationController.Locations)
			{
				int NumTotalStarsForLocation=0;
				foreach(MissionViewModel mission in location.Missions)
				{
					NumTotalStarsForLocation+=mission.Star;
				}
				if(location.IsUnlocked)
				{
					// Multiplication binds before the string concatenation: missions with 3 and 1
					// stars and a CurrentMissionNumber of 4 give "4/12".
					location.StarsString=NumTotalStarsForLocation+"/"+location.CurrentMissionNumber*3;
				}
				else
				{
					// Locked locations show MinimumStars instead of a star count.
					location.StarsString=location.MinimumStars.ToString();
				}
			}

			//Initialize All The TradeCenter
			foreach(LocationViewModel location in LocationController.GalmelorTradeLocations)
			{
				// Galmelor locations get the same reset before their own merge.
				location.IsUnlocked=false;
				location.Missions.Clear();
				location.HasOpenTrade=false;
			}

			// A null Galmelor list ends the pass here, after the main locations were merged but
			// before the commission and XP steps and the wait.
			if(data.GalmelorTradeCenters==null)
			{
				yield break;
			}
			
			foreach(TradeCenter tradeCenter in data.GalmelorTradeCenters)
			{
				// The lookup searches only GalmelorTradeLocations, never the main Locations, so
				// the two lists are merged independently.
				LocationViewModel loadedLoc = LocationController.GalmelorTradeLocations.Where(l => l.TradCenterId == tradeCenter.Id).FirstOrDefault();
				if (loadedLoc == null)
				{
					LocationViewModel location=LocationController.CreateLocation();
					location.Name=tradeCenter.Name;
					location.TradCenterId=tradeCenter.Id;
					location.Code=tradeCenter.Code;
					location.ClientIconId=tradeCenter.ClientIconId;
					
					location.TotalMissionNumber=tradeCenter.Missions.Count;
					if (tradeCenter.Missions.Any())
					{
						location.IsUnlocked=true;
					}
					
					if(tradeCenter.Missions.Any(m => m.Status==(uint)EntryStatus.Open))
					{
						location.HasOpenTrade=true;
					}
					
					// Unlike the main locations, Galmelor missions are not filtered by score.
					foreach(GameModels.Game.Mission mission in tradeCenter.Missions)
					{
						// Galmelor missions and trades come from GalmelorTradeMissionController, not
						// MissionController.
						MissionViewModel missionVM=LocationController.GalmelorTradeMissionController.CreateMission();
						missionVM.TradeCenterVM=location;
						missionVM.Capital=mission.Capital;
						missionVM.InitCapital=mission.InitCapital;
						missionVM.HighestCapital=(int)mission.HighestCapital;
						missionVM.Star=(int)mission.Star;
						missionVM.Status=(EntryStatus)((int)mission.Status);
						missionVM.Id=mission.Id;
						missionVM.Time=(int)mission.Time;
						missionVM.Commission=mission.Commission;
						missionVM.Goal=(int)mission.Goal;
						missionVM.IsTreadeLimit=mission.IsTradeLimit;
						missionVM.RemainsTradesCount=(int)mission.TradeLimit-mission.TradesCount;
						missionVM.MissionTimer=(int)(mission.Time/1000);
				
						foreach(Trade trade in mission.Trades)
						{
							TradeViewModel tradeVM=LocationController.GalmelorTradeMissionController.TradeController.CreateTrade();
							tradeVM.AssetId=trade.AssetId;
							tradeVM.Id=(int)(trade.Id);
							tradeVM.Payoff=(int)trade.Payoff;
							tradeVM.PayBackPercent=(int)trade.PayBackPercent;
							tradeVM.GraphState=(EntryStatus)((int)trade.Status);
							tradeVM.BetDuration=trade.Time/1000;
							tradeVM.Mission=missionVM;
							missionVM.Trades.Add(tradeVM);
						}

						location.Missions.Add(missionVM);
					}

					//mission's mentor
					MentorViewModel mentor;
					int id= int.Parse(System.Text.RegularExpressions.Regex.Replace(tradeCenter.Code, @"\D","")) -1; 
					// Indexes GalmelorTradeMentors with the same digits-minus-one rule.
					if( id < LocationController.GalmelorTradeMentors.Count )
					{
						mentor = LocationController.GalmelorTradeMentors[id];
					}
					else
					{
						DebugHack.Alert("", "mentor not found for-city controller galmelor-Code:" + tradeCenter.Code + " - finall id: " + id, "GameDataSync Error");
						// The fallback reads GalmelorTradeMentors[0], so that list must hold at
						// least one entry.
						mentor = LocationController.GalmelorTradeMentors[0]; 
					}					
					location.Mentor=mentor;
					location.Missions.ToList().ForEach(delegate(MissionViewModel m)
							{
								m.MentorIconName = mentor.IconName;
							});
				}
				else
				{
					
					
					loadedLoc.Name = tradeCenter.Name;
					loadedLoc.TradCenterId = tradeCenter.Id;
					loadedLoc.Code = tradeCenter.Code;
					loadedLoc.ClientIconId = tradeCenter.ClientIconId;
					loadedLoc.TotalMissionNumber = tradeCenter.Missions.Count;
					if (tradeCenter.Missions.Any())
					{
						loadedLoc.IsUnlocked = true;
					}
					
					if(tradeCenter.Missions.Any(m => m.Status == (uint)EntryStatus.Open))
					{
						loadedLoc.HasOpenTrade = true;
					}
					
					foreach(GameModels.Game.Mission mission in tradeCenter.Missions)
					{
						// As in the main merge, the reset above left Missions empty, so only a
						// mission id repeated within this list reaches the update branch.
						MissionViewModel loadedMission = loadedLoc.Missions.Where(m => m.Id == mission.Id).FirstOrDefault();
						if (loadedMission == null)
						{
							
							
							loadedMission = LocationController.GalmelorTradeMissionController.CreateMission();
							loadedMission.TradeCenterVM = loadedLoc;
							loadedMission.Capital = mission.Capital;
							loadedMission.InitCapital = mission.InitCapital;
							loadedMission.HighestCapital = (int)mission.HighestCapital;
							loadedMission.Star = (int)mission.Star;
							loadedMission.IsTreadeLimit = mission.IsTradeLimit;
							loadedMission.MissionTimer = (int)(mission.Time / 1000);
							loadedMission.RemainsTradesCount = (int)mission.TradeLimit - mission.TradesCount;
							loadedMission.Status = (EntryStatus)((int)mission.Status);
							loadedMission.Id = mission.Id;
							loadedMission.Time = (int)mission.Time;
							loadedMission.Commission = mission.Commission;
							loadedMission.Goal = (int)mission.Goal;
							// Overwritten by the mentor step below, which sets each mission's
							// MentorIconName to the mentor's IconName.
							loadedMission.MentorIconName = "mentor" + loadedLoc.ClientIconId;
							
							foreach(Trade trade in mission.Trades)
							{
							
								TradeViewModel loadedTrade = loadedMission.Trades.Where(t => t.Id == (long)trade.Id).FirstOrDefault();

								if (loadedTrade == null)
								{
									loadedTrade = LocationController.GalmelorTradeMissionController.TradeController.CreateTrade();
									loadedTrade.Mission = loadedMission;
									loadedMission.Trades.Add(loadedTrade);
								}
								loadedTrade.AssetId = trade.AssetId;
								loadedTrade.Id = (int)(trade.Id);
								loadedTrade.Payoff = (int)trade.Payoff;
								loadedTrade.PayBackPercent = (int)trade.PayBackPercent;
								loadedTrade.GraphState = (EntryStatus)((int)trade.Status);
								loadedTrade.BetDuration = trade.Time / 1000;
								loadedTrade.Mission = loadedMission;
							}
							loadedLoc.Missions.Add(loadedMission);
						}
						else
						{
							loadedMission.Capital = mission.Capital;
							loadedMission.InitCapital = mission.InitCapital;
							loadedMission.HighestCapital = (int)mission.HighestCapital;
							loadedMission.Star = (int)mission.Star;
							loadedMission.RemainsTradesCount = (int)mission.TradeLimit - mission.TradesCount;
							loadedMission.Status = (EntryStatus)((int)mission.Status);
							loadedMission.Id = mission.Id;
							loadedMission.Time = (int)mission.Time;
							loadedMission.Commission = mission.Commission;
							loadedMission.Goal = (int)mission.Goal;
							loadedMission.MentorIconName = "mentor" + loadedLoc.ClientIconId;
							
							foreach(Trade trade in mission.Trades)
							{
							
								TradeViewModel loadedTrade = loadedMission.Trades.Where(t => t.Id == (long)trade.Id).FirstOrDefault();

								if (loadedTrade == null)
								{
									loadedTrade = LocationController.GalmelorTradeMissionController.TradeController.CreateTrade();
									loadedTrade.Mission = loadedMission;
									loadedMission.Trades.Add(loadedTrade);
								}
								loadedTrade.AssetId = trade.AssetId;
								loadedTrade.Id = (int)(trade.Id);
								loadedTrade.Payoff = (int)trade.Payoff;
								loadedTrade.PayBackPercent = (int)trade.PayBackPercent;
								loadedTrade.GraphState = (EntryStatus)((int)trade.Status);
								loadedTrade.BetDuration = trade.Time / 1000;
								loadedTrade.Mission = loadedMission;
							}
						}
					}

					MentorViewModel mentor;
					int id= int.Parse(System.Text.RegularExpressions.Regex.Replace(tradeCenter.Code, @"\D","")) -1; 
					if( id < LocationController.GalmelorTradeMentors.Count )
					{
						mentor = LocationController.GalmelorTradeMentors[id];
					}
					else
					{
						DebugHack.Alert("", "mentor not found for-Galmelor-City-Code:" + tradeCenter.Code + " - finall id: " + id, "GameDataSync Error");
						mentor = LocationController.GalmelorTradeMentors[0]; 
					}
					
					loadedLoc.Mentor=mentor;
					loadedLoc.Missions.ToList().ForEach(delegate(MissionViewModel m)
							{
								m.MentorIconName = mentor.IconName;
							});
				}
			}
			
			// Reset here, so XpCapIndex counts only the stars of Galmelor locations.
			starsNum=0;
			foreach(LocationViewModel location in LocationController.GalmelorTradeLocations)
			{
				int NumTotalStarsForLocation=0;
				foreach(MissionViewModel mission in location.Missions)
				{
					NumTotalStarsForLocation+=mission.Star;
				}
				if(location.IsUnlocked)
				{
					// Unlocked Galmelor locations show the plain star total with no maximum.
					location.StarsString=NumTotalStarsForLocation.ToString();
				}
				else
				{
					// Locked Galmelor locations show this fixed label instead of MinimumStars.
					location.StarsString="مقفل";
				}
				// The total is added for locked and unlocked locations alike, but a locked one has
				// no missions after the reset and so adds 0.
				starsNum+=NumTotalStarsForLocation;
			}
			
			UnityEngine.Debug.Log ("@@@@@ - GET all user data success ");

			//Captial / commission & stars number
			LocationController.UpdateCommissionAndCapital ();
			// Example: an XpCapIndex of 12 with Galmelor stars now at 14 sets it to 14 and
			// refreshes XP and GamePlayCap, while an unchanged 12 skips both calls. XpCapIndex is
			// set first, so the two calls run with the new value already in place.
			if(!Player.XpCapIndex.Equals(starsNum))
			{
				Player.XpCapIndex=starsNum;
				LocationController.PlayerController.UpdatePlayerXp();
				LocationController.PlayerController.GamePlayCap=LocationController.PlayerController.GetLocationIcon();
			}

			// WaitForSeconds counts scaled game time, so the 900-second gap stretches with a lower
			// Time.timeScale, and the loop stalls while timeScale is 0.
			yield return new UnityEngine.WaitForSeconds(900);
		}
	}

	/// <summary>
	/// Builds a fresh mission and its trades from the main MissionController. Unlike the sync loop,
	/// it also fills Star2MinVal and Star3MinVal, and it leaves TradeCenterVM and MentorIconName
	/// for the caller to set.
	/// </summary>
	public MissionViewModel GetNewMissionViewModel(GameModels.Game.Mission mission)
	{
		MissionViewModel missionVM=MarketMadnessGameController.instance.LocationController.MissionController.CreateMission();
		missionVM.Capital=mission.Capital;
		missionVM.InitCapital=mission.InitCapital;
		missionVM.HighestCapital=(int)mission.HighestCapital;
		missionVM.Star=(int)mission.Star;
		missionVM.Star2MinVal=(int)mission.Star2MinVal;
		missionVM.Star3MinVal=(int)mission.Star3MinVal;
		missionVM.Status=(EntryStatus)((int)mission.Status);
		missionVM.Id=mission.Id;
		missionVM.Time=(int)mission.Time;
		missionVM.Commission=mission.Commission;
		missionVM.Goal=(int)mission.Goal;
		missionVM.IsTreadeLimit=mission.IsTradeLimit;
		missionVM.RemainsTradesCount=(int)mission.TradeLimit-mission.TradesCount;
		// Here Time is cast to int before the division; the result matches the sync loop's
		// divide-then-cast unless Time lies outside the int range.
		missionVM.MissionTimer=(int)mission.Time/1000;

		foreach(Trade trade in mission.Trades)
		{
			TradeViewModel tradeVM=MarketMadnessGameController.instance.LocationController.MissionController.TradeController.CreateTrade();
			tradeVM.AssetId=trade.AssetId;
			tradeVM.Id=(int)(trade.Id);
			tradeVM.Payoff=(int)trade.Payoff;
			tradeVM.PayBackPercent=(int)trade.PayBackPercent;
			tradeVM.GraphState=(EntryStatus)((int)trade.Status);
			tradeVM.BetDuration=trade.Time/1000;
			tradeVM.Mission=missionVM;
			missionVM.Trades.Add(tradeVM);
		}
		return missionVM;
	}

	/// <summary>
	/// Merges one trade center without the clear BackEndSyncCR does first, so missions from earlier
	/// calls stay and are matched by id. An unknown trade center id returns before anything
	/// changes, including the loop restart at the end.
	/// </summary>
	internal void SyncTradeCenter(TradeCenter tradeCenter)
	{
		LocationViewModel tradeCenterVM = MarketMadnessGame.Locations.Where(l => l.TradCenterId == tradeCenter.Id).FirstOrDefault();
		if (tradeCenterVM == null)
		{
			return;
		}

		tradeCenterVM.Name = tradeCenter.Name;
		tradeCenterVM.TradCenterId = tradeCenter.Id;
		tradeCenterVM.ClientIconId = tradeCenter.ClientIconId;
		tradeCenterVM.Specialize = tradeCenter.Specialize;
		tradeCenterVM.MinimumStars = (int)tradeCenter.MinimumStars;
		tradeCenterVM.RelevantGameState = (GameState)tradeCenter.RelevantGameState;
		// IsUnlocked and HasOpenTrade are assigned outright, so a trade center that has lost all
		// its missions becomes locked again.
		tradeCenterVM.IsUnlocked = tradeCenter.Missions.Any();
		tradeCenterVM.HasOpenTrade = tradeCenter.Missions.Any(m => m.Status == (uint)EntryStatus.Open);

		// No score filter applies here, so every mission in the response is merged.
		foreach(GameModels.Game.Mission mission in tradeCenter.Missions)
		{
			MissionViewModel loadedMission = tradeCenterVM.Missions.Where(m => m.Id == mission.Id).FirstOrDefault();
			if (loadedMission == null)
			{
				// A new mission gets all its trades from GetNewMissionViewModel, so the trade
				// merge below runs only for missions already present.
				loadedMission = GetNewMissionViewModel(mission);
				loadedMission.TradeCenterVM = tradeCenterVM;
				loadedMission.MentorIconName = "mentor" + tradeCenterVM.ClientIconId;
				tradeCenterVM.Missions.Add(loadedMission);
			}
			else
			{
				loadedMission.Capital = mission.Capital;
				loadedMission.InitCapital = mission.InitCapital;
				loadedMission.HighestCapital = (int)mission.HighestCapital;
				loadedMission.Star = (int)mission.Star;
				loadedMission.Star2MinVal = (int)mission.Star2MinVal;
				loadedMission.Star3MinVal = (int)mission.Star3MinVal;
				// This branch refreshes Star2MinVal and Star3MinVal but leaves IsTreadeLimit and
				// MissionTimer as they were.
				loadedMission.RemainsTradesCount = (int)mission.TradeLimit - mission.TradesCount;
				loadedMission.Status = (EntryStatus)((int)mission.Status);
				loadedMission.Id = mission.Id;
				loadedMission.Time = (int)mission.Time;
				loadedMission.Commission = mission.Commission;
				loadedMission.Goal = (int)mission.Goal;
				loadedMission.MentorIconName = "mentor" + tradeCenterVM.ClientIconId;

				foreach(Trade trade in mission.Trades)
				{
					// Trades already on the mission but absent from the response are kept; only
					// matching ids are updated, and new ones are appended.
					TradeViewModel loadedTrade = loadedMission.Trades.Where(t => t.Id == (long)trade.Id).FirstOrDefault();

					if (loadedTrade == null)
					{
						loadedTrade = MarketMadnessGameController.instance.LocationController.MissionController.TradeController.CreateTrade();
						loadedTrade.Mission = loadedMission;
						loadedMission.Trades.Add(loadedTrade);
					}
					loadedTrade.AssetId = trade.AssetId;
					loadedTrade.Id = (int)(trade.Id);
					loadedTrade.Payoff = (int)trade.Payoff;
					loadedTrade.PayBackPercent = (int)trade.PayBackPercent;
					loadedTrade.GraphState = (EntryStatus)((int)trade.Status);
					loadedTrade.BetDuration = trade.Time / 1000;
					loadedTrade.Mission = loadedMission;
				}
			}
		}

		int starsNum = 0;
		// ToList gives a copy for ForEach, and the lambda adds each mission's stars into the
		// captured starsNum.
		tradeCenterVM.Missions.ToList().ForEach(m => starsNum += m.Star);
		if (tradeCenterVM.IsUnlocked)
		{
			// Here the maximum uses Missions.Count rather than CurrentMissionNumber: missions with
			// 3, 2 and 0 stars give "5/9".
			tradeCenterVM.StarsString = starsNum + "/" + tradeCenterVM.Missions.Count * 3;
		}
		else
		{
			tradeCenterVM.StarsString = tradeCenterVM.MinimumStars.ToString();
		}

		// Follows the single-location merge with a full sync through BackEndSyncCR, in place of the
		// one an earlier call started.
		if (syncLoop != null) StopCoroutine(syncLoop);
		// The enumerator comes from instance but runs on this component. StartCoroutine runs it up
		// to its first yield before returning, so the nested profile coroutine has already started
		// when this method returns.
		syncLoop = StartCoroutine(GameDataSync.instance.BackEndSyncCR());
	}
}
