/*
 * Drives the mission screen: the capital progress bar with three star thresholds, the timer or
 * trade counter, the per-trade graphs, and the scripted tutorial steps for missions 0 and 1. Start
 * scales and binds the graphs, places the star markers and, for an open mission, shows a
 * YourMissionView popup. Its confirm callback deducts the entry capital in the top bar, flies
 * coins and popup parts to their labels, and counts the mission capital up. For trade-limited
 * missions it also starts the mission on the backend. Afterwards CapitalChanged sets the targets
 * that UpdateProgressCR eases the label and bar toward, awards stars and toggles the finish
 * buttons. Finishing clicks collect on every ended trade before handing over to the base class.
 */
using UnityEngine;
using System.Collections;

using System.Linq;
using System.Collections.Generic;

using System;
using GameAnalyticsSDK.Events;
using DarkTonic.MasterAudio;


public class MissionView : MissionViewBase {
	
	private float smoothTime = 0.3F;
	private float smoothTime2 = 0.3F;
	public GameObject BlockColider;
	
	public GameObject BlockColiderForAnimation;
	public GameObject finger;
	public GameObject chooseGraphGO;
	public GameObject tutorialStar;
	public bool IsFinishClicked { get; set;}
	public GameObject GraphContainer;
	public UIWidget blockInFinishTutorial;

	public UIProgressBar levelProgressBar;
	public UILabel mentorCapitalLabel;
	public UISprite MissionTimerFillStrpit;
	public UILabel missionTimerLabel;
	public StarIcon[] starIcons;
	public GameObject buttonBack;
	public GameObject buttonFinish;
	public GameObject missionTimerContainer;
	public GameObject TradesContainer;
	public GameObject tutorialFinish;

	public GraphIcons graphIcons;
	public Transform startTransform, endTransform;

	/// <summary>
	/// Targets set by CapitalChanged. The _current value is what the label shows while
	/// UpdateProgressCR eases toward _targetCapital.
	/// </summary>
	private float _targetBarValue;
	private decimal _currentCapital;
	private decimal _targetCapital;
	/// <summary>
	/// Top of the progress bar in capital units: 120% of the three-star threshold, rounded.
	/// </summary>
	private int _maxCapital;



	public UIPanel TradeContainer;

	public LabelLanguage RealLbl;

	public UITexture LogoTexture;
	public UITexture BottomLeftBannerTexture;
	private decimal PersonalCapital;
	/// <summary>
	/// SmoothDamp velocity state for the capital label and the bar respectively. They must persist
	/// between frames.
	/// </summary>
	private float yVelocity;
	private float yVelocity2;
	/// <summary>
	/// Handle of the running UpdateProgressCR, kept so CapitalChanged can stop it before starting a
	/// new one.
	/// </summary>
	private Coroutine progressCR;
	public override void Start()
	{
		initLogo();


		Instantiated = true;
		base.Start();

		PersonalCapital = MarketMadnessGameView.instance.MarketMadnessGame.Player.PersonalCapital;

		InitMissionGraphsCR();




		// Example: Star3MinVal 1000 gives a max of 1200. A Goal of 600 then puts the first star
		// marker halfway up the bar, and the third star sits at 1000/1200 ≈ 0.83.
		_maxCapital = Mathf.RoundToInt(Mission.Star3MinVal * 1.2f);
		SetStarPos(0, (float) Mission.Goal / _maxCapital);
		SetStarPos(1, (float) Mission.Star2MinVal / _maxCapital);
		SetStarPos(2, (float) Mission.Star3MinVal / _maxCapital);

		missionTimerContainer.SetActive(!Mission.IsTreadeLimit);
		TradesContainer.SetActive(Mission.IsTreadeLimit);


		// An open mission the player cannot fully fund first shows an extra YourMissionView. Its
		// callback then opens the normal start popup. An affordable open mission goes straight to
		// that popup. A running mission in tutorial mode ends the tutorial instead.
		if (Mission.Status == EntryStatus.Open	&& PersonalCapital < Mission.Capital)
		{
			BlockColider.SetActive(true);
			GameObject yourMissionGO = NGUITools.AddChild(this.gameObject, UFrame.ViewManager.FindView("Your Mission"));
			yourMissionGO.GetComponent<YourMissionView>().
			Show(Mission, PersonalCapital,
			     () =>
			{
				OpenYourMissionPopup();
			});
		}
		else if (Mission.Status == EntryStatus.Open)
		{
			OpenYourMissionPopup();
		}
		else if(Mission.Status == EntryStatus.Running && AppData.instance.playerData.IsTutorialMode)
		{
			BackEnd.instance.SkipTutorial();
		}
	}
	private void OpenYourMissionPopup()
	{
		BlockColider.SetActive(true);
		GameObject yourMissionGO = NGUITools.AddChild(this.gameObject, UFrame.ViewManager.FindView("Your Mission"));
		// The popup receives these label transforms as its targets. FirstUpdateProgressCR later
		// reparents popup pieces under them and tweens them to their origin.
		yourMissionGO.GetComponent<YourMissionView>().missionTimerLabelTransform = missionTimerLabel.transform;
		yourMissionGO.GetComponent<YourMissionView>().mentorCapitalLabelTransform = mentorCapitalLabel.transform;
		yourMissionGO.GetComponent<YourMissionView>().tradesCounterLabelTransform = TradesContainer.transform;
		yourMissionGO.GetComponent<YourMissionView>().
		Show(Mission, PersonalCapital,
		     () =>
		{
			
			// Passing a non-null empty callback keeps the top bar from enabling and resetting its
			// money-container tweens. The negative Mission.Capital counts the player's capital
			// down.
			MarketMadnessGameView.instance.topBar.GetComponent<LobbyTopBar>().AddPersonalCapital(PersonalCapital,-Mission.Capital, () =>
			                                                                                     {
			});
			
			StartCoroutine(AnimateCollect(15, startTransform.localPosition, endTransform.localPosition));
			StartCoroutine(FirstUpdateProgressCR(yourMissionGO));
			// Trade-limited missions are started on the backend and marked Running here. Timed
			// missions only begin easing the progress display.
			if(Mission.IsTreadeLimit )
			{
				StartCoroutine(BackEnd.instance.StartMission(Mission));
				Mission.Status = EntryStatus.Running;
			}
			else
			{
				progressCR = StartCoroutine(UpdateProgressCR());
			}

			
			MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "StartMission", Mission.TradeCenterVM.Name + ":" + Mission.Id, 0);
			
			if(Application.platform != RuntimePlatform.WebGLPlayer)
			{
				GA_Design.NewEvent("StartMission:"+Mission.TradeCenterVM.Name + ":" + Mission.Id);
			}
		});
	}


	public IEnumerator AnimateCollect(int counter, Vector2 startPos, Vector2 endPos)
	{
		// In tutorial mission 0, only the first graph stays visible, and the tutorial star prompt
		// appears before the coins fly.
		if(AppData.instance.playerData.IsTutorialMode && Mission.Id==0)
		{
			GameObject first = GraphContainer.GetComponentsInChildren<GraphView>().ToList<GraphView>()[0].gameObject;
			
			List<GraphView> GraphViewGO = GraphContainer.GetComponentsInChildren<GraphView>().ToList<GraphView>();
			for(int i = 1; i<GraphViewGO.Count;i++)
			{
				GraphViewGO[i].gameObject.SetActive(false);
			}


			tutorialStar.SetActive(true);
		}
		// Spawns one coin every 0.1 s under the progress bar at startPos, drawn above other
		// widgets at depth 1005. AnimateCollectHelp moves, fades and destroys each coin
		// independently. Example: 15 coins take about 1.5 s to spawn.
		for (int i = 0; i < counter; i++)
		{
			GameObject bonusEffect = NGUITools.AddChild(levelProgressBar.gameObject, (GameObject) Resources.Load("coin"));

			bonusEffect.GetComponent<UISprite>().depth = 1005;
			
			bonusEffect.transform.localPosition = 
				startPos;
			AnimateCollectHelp(bonusEffect, endPos);
			yield return new WaitForSeconds(0.1f);
		}
		// Tutorial mission 1 plays a chained finger animation. The finger moves, shrinks and
		// selects the first graph icon, then starts the second tutorial on every graph. It then
		// grows, moves down, shrinks, selects icon 1, and finally hides itself and the blockers.
		// Each step starts only in the previous tween's end handler.
		if(AppData.instance.playerData.IsTutorialMode && Mission.Id==1)
		{
			finger.gameObject.SetActive(true);
			chooseGraphGO.SetActive(true);
			BlockColiderForAnimation.SetActive(true);
			finger.transform.localPositionTo(1f, new Vector2(20f, 30f))
				.setonIterationEndHandler(t =>finger.transform.scaleTo(0.5f, 0.5f)
				                          .setonIterationEndHandler(e=>{
					graphIcons.icons.First<GraphIcon>().OnClick();
					GraphContainer.GetComponentsInChildren<GraphView>().ToList<GraphView>()
						.ForEach((GraphView gr)=>	
					         {
						gr.startTutorail2();
					});
					finger.transform.scaleTo(0.5f, 1f)
						.setonIterationEndHandler(s=> finger.transform.localPositionTo(1f, new Vector2(20f, -80f))
					    .setonIterationEndHandler(tt=>finger.transform.scaleTo(0.5f, 0.5f)
					    .setonIterationEndHandler(ee=>{
					
						graphIcons.icons[1].OnClick();
						finger.transform.scaleTo(1f, 1f)
							.setonIterationEndHandler(sss=>
							                          {
							finger.SetActive(false);
							BlockColiderForAnimation.SetActive(false);
							chooseGraphGO.SetActive(false);
							if(Application.platform != RuntimePlatform.WebGLPlayer)
							{
								GA_Design.NewEvent("tutorial:Mission2:Step1_selectGraph");
							}
							MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission2", "selectGraph", 0);
						});
					})));
				}));
			
			// These subscriptions are removed again in OnDisable. The capital handler also removes
			// itself once the goal is reached.
			Mission.CollectAllTrades.OnCommandExecuted += CollectAllTrades_OnCommandExecuted;
			Mission._CapitalProperty.PropertyChanged += _CapitalProperty_PropertyChanged; 
		}
	}
	void CollectAllTrades_OnCommandExecuted ()
	{
		if(Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GA_Design.NewEvent("tutorial:Mission2:Step4_Finish");
		}
		MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission2", "Finish", 0);
		// Collecting all trades in the mission 1 tutorial ends the tutorial on the backend.
		BackEnd.instance.SkipTutorial();
	}
	public void TutorialAfterStarTutorial()
	{
		if(Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GA_Design.NewEvent("tutorial:Mission1:Step1_MissionStar");
		}
		MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission1", "MissionStar", 0);
		tutorialStar.SetActive(false);
		finger.gameObject.SetActive(true);
		BlockColiderForAnimation.SetActive(true);
		// The finger moves to the graph, then clicks the first icon. That graph's bet buttons stop
		// pulsing, snap back to scale 1 and lose their collider and button, so they can't be
		// pressed. Once the finger has shrunk back, the graph's own tutorial starts.
		finger.transform.localPositionTo(2f, new Vector2(-500f, 250f))
			.setonIterationEndHandler(t =>finger.transform.scaleTo(1f, 0.5f)
			                          .setonIterationEndHandler(e=> {
			graphIcons.icons.First<GraphIcon>().OnClick();
			GraphView graph = GraphContainer.GetComponentInChildren<GraphView>();
			graph.buttonBetUp.GetComponent<TweenScale>().enabled = false;
			graph.buttonBetUp.gameObject.transform.localScale = Vector2.one;
			
			graph.buttonBetDown.GetComponent<TweenScale>().enabled = false;
			graph.buttonBetDown.gameObject.transform.localScale = Vector2.one;
			
			graph.buttonBetUp.GetComponent<BoxCollider>().enabled = false;
			graph.buttonBetUp.GetComponent<UIButton>().enabled = false;
			graph.buttonBetDown.GetComponent<BoxCollider>().enabled = false;
			graph.buttonBetDown.GetComponent<UIButton>().enabled = false;
			

			finger.transform.scaleTo(1f, 1f)
				.setonIterationEndHandler(s=>
			                          {
				finger.SetActive(false);
				BlockColiderForAnimation.SetActive(false);
				if(Application.platform != RuntimePlatform.WebGLPlayer)
				{
					GA_Design.NewEvent("tutorial:Mission1:Step2_TradeZoom");
				}
				MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission1", "TradeZoom", 0);
				graph.startTutorail();
				tutorialStar.SetActive(false);
			});
		}));
		Mission._CapitalProperty.PropertyChanged += _CapitalProperty_PropertyChanged;
	}
	public override void OnDisable()
	{
		base.OnDisable();
		Mission._CapitalProperty.PropertyChanged -= _CapitalProperty_PropertyChanged;
		Mission.CollectAllTrades.OnCommandExecuted -= CollectAllTrades_OnCommandExecuted;
	}
	void _CapitalProperty_PropertyChanged(object value)
	{
		// This fires only once: it unsubscribes as soon as capital reaches the goal. Only mission
		// 0 then shows the finish-tutorial overlays and the input blocker.
		if((decimal)value >= Mission.Goal)
		{
			Mission._CapitalProperty.PropertyChanged -= _CapitalProperty_PropertyChanged;

			if(Mission.Id ==0)
			{
				tutorialFinish.SetActive(true);
				MarketMadnessGameView.instance.tutorialFinish.SetActive(true);
				BlockColiderForAnimation.SetActive(true);
			}
		}
	}
	public void FinishMissionTutorial()
	{
		MarketMadnessGameView.instance.tutorialFinish.SetActive(false);
		if(Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GA_Design.NewEvent("tutorial:Mission1:Step6_FinishMission");
		}
		MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission1", "FinishMission", 0);
		ExecuteCollectAllTrades();
	}
	public void AnimateCollectHelp(GameObject bonusEffect, Vector2 endPos)
	{
		// Each coin moves for 1 s, then fades to alpha 0 over another 1 s, and is destroyed when
		// the fade finishes.
		TweenPosition.Begin(bonusEffect, 1f, endPos)
			.AddOnFinished(() =>
		{
				TweenAlpha.Begin(bonusEffect,1f,0f)
				.AddOnFinished(()=>
				               {
					Destroy(bonusEffect);
				});
		});
	}
	IEnumerator FirstUpdateProgressCR(GameObject yourMissionGO)
	{
		YourMissionView yourMissionView = yourMissionGO.GetComponent<YourMissionView>();
		BlockColider.SetActive(false);
				
		// The popup's capital element is parented under the mission capital label, so it survives
		// the popup's own fade until the fade callback destroys it.
		yourMissionView.@get.transform.parent = mentorCapitalLabel.transform;
		
		if(Mission.IsTreadeLimit)
		{
			yourMissionView.TradesCounter.transform.parent = TradesContainer.transform;
			// The counter or timer icon tweens to local zero under its new parent, which lands it
			// on the matching label, and is destroyed when it arrives. The null check avoids
			// destroying an object already removed by the fade callback.
			TweenPosition.Begin(yourMissionView.TradesCounter.gameObject, 1f, Vector2.zero)
				.AddOnFinished( () => {	
					if(yourMissionView.TradesCounter.gameObject) 
						Destroy(yourMissionView.TradesCounter.gameObject);
				});
		}
		else
		{
			yourMissionView.IconMissionTime.transform.parent = missionTimerLabel.transform;
			TweenPosition.Begin(yourMissionView.IconMissionTime.gameObject, 1f, Vector2.zero)
				.AddOnFinished( () => {	
					if(yourMissionView.IconMissionTime.gameObject) 
						Destroy(yourMissionView.IconMissionTime.gameObject);
				});
		}
		

		
		// The popup fades to 0.1 over 1 s. It is then destroyed along with any of its moved pieces
		// that still exist.
		TweenAlpha.Begin(yourMissionView.gameObject, 1f, 0.1f)
			.AddOnFinished( () => {	
				Destroy(yourMissionView.gameObject);
				
				if(yourMissionView.IconMissionTime != null)
					Destroy(yourMissionView.IconMissionTime.gameObject);
				
				if(yourMissionView.@get != null)
					Destroy(yourMissionView.@get.gameObject);
			});
		
		// The step is taken from the target at this moment, and Mission.Capital restarts from 0.
		// Example: a target of 500 raises Mission.Capital by 20 every 0.08 s, reaching 500 after
		// about 2 s.
		decimal step = _targetCapital/25;
		Mission.Capital = 0;
		
		for(var i = 0; i < 25; i++)
		{
			Mission.Capital = Mission.Capital + step;
			yield return new WaitForSeconds(0.08f);
		}
		
		
	}
	IEnumerator UpdateProgressCR()
	{
		// Runs until SmoothDamp lands on the target, which the label then shows exactly.
		while(_targetCapital != _currentCapital)
		{
			yield return new WaitForEndOfFrame();
			var newCapital = Mathf.SmoothDamp((float)_currentCapital, (float)_targetCapital, ref yVelocity, smoothTime);
			// SmoothDamp works in float. Snapping to the exact decimal target once the float
			// matches lets the loop condition become true. Without the snap, the value converted
			// back from float could differ slightly from the decimal target.
			_currentCapital = newCapital == (float)_targetCapital ? _targetCapital : (decimal)(double)newCapital;
			mentorCapitalLabel.text = _currentCapital.ToString("C0");
			// The bar eases toward _targetBarValue with its own velocity. It can still be moving
			// when the loop stops, because only the capital decides the exit.
			var newProgressValue = Mathf.SmoothDamp(levelProgressBar.value, _targetBarValue,ref yVelocity2,smoothTime2);
			levelProgressBar.value = newProgressValue;
		}
	}
	private void SetStars(int numStars)
	{
		// Fills the first numStars icons and empties the rest up to three. starIcons therefore
		// needs at least three entries.
		for (var i=0;i<numStars;i++)
		{ 
			SetStar(i, true);
		}
		for (var i=numStars;i<3;i++)
		{ 
			SetStar(i, false);
		}
	}
	private void Update()
	{
		// Re-placing the markers every frame keeps them aligned with the thresholds and with the
		// bar's current world corners.
		SetStarPos(0, (float) Mission.Goal / _maxCapital);
		SetStarPos(1, (float) Mission.Star2MinVal / _maxCapital);
		SetStarPos(2, (float) Mission.Star3MinVal / _maxCapital);
	}
	public void SetStar(int index, bool fill)
	{
		starIcons[index].empty.SetActive(!fill);
		starIcons[index].full.SetActive(fill);
	}

	private void SetStarPos(int index, float perc)
	{
		var position = starIcons[index].transform.position;
		// worldCorners[0] is the bar's bottom-left and worldCorners[2] its top-right, so y =
		// bottom + height × perc. Example: perc 0.5 puts the marker midway. The x and z positions
		// are left unchanged.
		position.y =levelProgressBar.backgroundWidget.worldCorners[0].y + (levelProgressBar.backgroundWidget.worldCorners[2].y-levelProgressBar.backgroundWidget.worldCorners[0].y)*perc;
		starIcons[index].transform.position = position;
	}
	public override void OnEnable()
	{
		base.OnEnable();
	}

	private void initLogo()
	{
		// Without the lead form entry, the logo, banner and label keep their scene state.
		if(!AppData.instance.RealMoneyLeadForms.ContainsKey("lead_lobby_mission_LeftSide"))
			return;
		string logoUrl =AppData.instance.RealMoneyLeadForms["lead_lobby_mission_LeftSide"].SmallLogoUrl;
		StartCoroutine(MarketMadnessGameView.instance.initLogo(logoUrl, LogoTexture, 210, 105));
		string bannerUrl =AppData.instance.RealMoneyLeadForms["lead_lobby_mission_LeftSide"].BottomLeftBannerUrl;
		
		StartCoroutine(MarketMadnessGameView.instance.initLogo(bannerUrl, BottomLeftBannerTexture, 278, 316));
		
		RealLbl.text = AppData.instance.RealMoneyLeadForms["lead_lobby_mission_LeftSide"].BtnText;
	}
	public void InitMissionGraphsCR()
	{
		var graphViews = GraphContainer.GetComponentsInChildren<GraphView>();

		foreach (GraphView trade in graphViews)
		{
			var gameObject = trade.gameObject;

			// Each graph tweens from its current scale to the TradeScaleTo value computed by
			// LobbyTopBar.Start.
			TweenScale scale = gameObject.GetComponent<TweenScale>();
			scale.from = gameObject.transform.localScale;
			scale.to = AppData.instance.TradeScaleTo;
			scale.ResetToBeginning();
			scale.PlayForward();

			// Every graph gets the mentor sprite for the mission's client icon, a visible line and
			// a back-reference to this view.
			gameObject.GetComponent<GraphView>().Mentor.spriteName = "mentor" + this.Mission.TradeCenterVM.ClientIconId.ToString();
			gameObject.GetComponent<LineGenerator>().ShowLine(true);

			gameObject.GetComponent<GraphView>().missionView = this;
		}
		// The backend refresh runs over a copy of the mission's trades. InitGraphScale then sizes
		// the icons.
		StartCoroutine(BackEnd.instance.UpdateTradeValues(Mission.Trades.ToList(), 100));

			StartCoroutine(InitGraphScale());
	}
	IEnumerator InitGraphScale()
	{
		// Two frames pass before panel sizes are read. First() throws if GraphContainer has no
		// GraphView.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		var trades = this.GraphContainer.GetComponentsInChildren<GraphView>();
		float screenWidth = TradeContainer.GetViewSize().x;
		float graphWidth = trades.First().GetComponent<UIPanel>().width;
		// The scale that fits one graph's panel into the trade view. Example: a view 800 wide and
		// a graph 1600 wide give 0.5.
		float minScale = screenWidth/graphWidth;
		graphIcons.scaleTo = new Vector3(minScale, minScale, minScale);
		GraphIcons.instance.MinimizeAll();
	}
	public void Destroy()
	{
		GraphIcons.instance.DeleteAll();
		MarketMadnessGameView.instance.finishBtn.SetActive(false);
		Destroy(this.gameObject);
	}
	public void buttonBackClick()
	{
		// The back button is ignored while a popup that can't be closed from back is open.
		if (MarketMadnessGameView.instance.popupBase != null && !MarketMadnessGameView.instance.popupBase.isCloseableFromBack)
			return;
		
		ExecuteRetrun();
	}
	public override void MissionTimerChanged(float value)
	{
		base.MissionTimerChanged(value);
		// Mission.Time is divided by 1000 to get seconds, and the fill is the elapsed share of it.
		// Example: Time 60000 with MissionTimer 15 gives (60 − 15) / 60 = 0.75.
		MissionTimerFillStrpit.fillAmount = (Mission.Time/1000f-Mission.MissionTimer)/(Mission.Time/1000f);
		missionTimerLabel.text = Extensions.ToString(TimeSpan.FromSeconds(Mission.MissionTimer));
	}

	public override void CapitalChanged(decimal value)
	{
		_maxCapital = Mathf.RoundToInt(Mission.Star3MinVal * 1.2f);
		_targetCapital = value;
		// Example: Star3MinVal 1000 gives a max of 1200. A value of 900 targets 0.75 of the bar.
		// With Star2MinVal 800 and Goal 600, this awards two stars and shows both finish buttons.
		_targetBarValue = (float) value / _maxCapital;
		
		{
			bool isGoalAchived = value >= Mission.Goal;
			buttonFinish.SetActive(isGoalAchived);
			MarketMadnessGameView.instance.finishBtn.SetActive(isGoalAchived);
		}
			if (value >= Mission.Star3MinVal)
			{
				SetStars(3);
				Mission.CurrStars = 3;
			}
			else if (value >= Mission.Star2MinVal)
			{
				SetStars(2);
				Mission.CurrStars = 2;
			}
			else if (value >= Mission.Goal)
			{
				SetStars(1);
				Mission.CurrStars = 1;
			}
			else
			{
				SetStars(0);
				Mission.CurrStars = 0;
			}
			// Each change restarts the smoothing coroutine, which stops when the shown value
			// reaches the target.
			if (Mission.Status != EntryStatus.Open)
			{
				if (progressCR != null) StopCoroutine(progressCR);
				progressCR = StartCoroutine(UpdateProgressCR());
			}

			// Every graph receives the new mission capital after stars and targets are set.
			GraphView[] graphs = GraphContainer.GetComponentsInChildren<GraphView>();
		foreach(GraphView graph in graphs)
		{
			graph.ExecuteMissionCapitalProprtyChange(value);
		}
	}
	public override void ExecuteCollectAllTrades()
	{
		// The flag is raised before any trade is collected. Collection happens over later frames
		// in CollectAllCR.
		IsFinishClicked = true;
		if(Debug.isDebugBuild)
		{
			Debug.Log("ExecuteCollectAllTrades");
		}
		StartCoroutine(CollectAllCR());
	}
	IEnumerator CollectAllCR()
	{
		foreach(GraphView trade in GraphContainer.GetComponentsInChildren<GraphView>())
		{
			var collectBtn = trade.BetEndWindowCollectBtn;
			
			// Only graphs whose state is Won, Forfeit, Tie or Lose are collected. Their collect
			// button's OnClick is invoked, with a 0.1 s gap between trades. Other graphs are
			// skipped.
			if (trade.Trade.GraphState.MatchOne(EntryStatus.Won, EntryStatus.Forfeit, EntryStatus.Tie, EntryStatus.Lose))
			{
				collectBtn.Invoke("OnClick",0);

				yield return new WaitForSeconds(0.1f);
			}
			
		}
		
		// Once every ended trade is collected, back replaces both finish buttons, and the base
		// class completes the collect.
		buttonBack.SetActive(true);
		MarketMadnessGameView.instance.finishBtn.SetActive(false);
		buttonFinish.SetActive(false);
		base.ExecuteCollectAllTrades();
	}
	public void OnApplicationPause(bool paused)
	{
		// Only on resume: every trade is marked not ready and its drawn line is cleared before the
		// mission's return command executes.
		if(!paused)
		{
			Mission.Trades.ToList().ForEach((TradeViewModel t) => t.IsReady = false);
			foreach(GraphView trade in GraphContainer.GetComponentsInChildren<GraphView>())
			{
				
				trade.LineGenerator.graphLine.Clear();
				
			}
			Mission.ReturnFromHibarnaet.Execute();
		}
	}
	public void initGraphs()
	{
		foreach(GraphView trade in GraphContainer.GetComponentsInChildren<GraphView>())
		{
			
			// Each graph's line generator restarts its Start coroutine on itself.
			trade.LineGenerator.StartCoroutine(trade.LineGenerator.Start());
		}
	}

	public override void StatusChanged(EntryStatus value)
	{
		// The start sound plays only on the transition into Running, detected by comparing with
		// the status the mission still holds. The base handler is not called.
		if (value == EntryStatus.Running && Mission.Status != EntryStatus.Running)
		{
			MasterAudio.PlaySound("Mission Starts");
		}
	}
	public void FinishMissionClick()
	{
		if(Application.platform != RuntimePlatform.WebGLPlayer)
		{
			// The WebGL build skips the GameAnalytics event, while Google Analytics logs on every
			// platform. Collecting then follows the same path as the tutorial finish.
			GA_Design.NewEvent("FinishMissionClick:" + Mission.TradeCenterVM.Name + ":" + Mission.Id);
		}
		MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "FinishMissionClick", Mission.TradeCenterVM.Name + ":" + Mission.Id, 0);
		ExecuteCollectAllTrades();
	}
}
