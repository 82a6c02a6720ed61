/*
 * Drives one trading graph card: it shows the asset, investment and payout labels, lets the player
 * pick up or down, and reacts to trade state changes from the base view with end-of-bet windows,
 * coin effects and collection of winnings. Start waits until the mission view, trade and asset id
 * are set, then binds power-up counters and the remaining-trades handler. InitGraph and
 * activeBetUpDown rebuild the button layout whenever readiness, investment or state changes. Two
 * parallel lists hold the graph points where bets started and the marker sprites that Update pins
 * to them every frame. A tutorial path swaps in tutorial button scripts and puts the price feeder
 * into scripted steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DarkTonic.MasterAudio;

using GameModels;
using GameModels.Game;
using UnityEngine;
using Random = UnityEngine.Random;
using TimeSpan = System.TimeSpan;

public class GraphView : TradeViewBase
{
    public UILabel labelTimer;
    public UILabel labelName;
    public UILabel tradeValuelbl;
    public UILabel labelPayOut;
    public UILabel InvestDetails;
    public UILabel betValuelbl;
    public UILabel labelPayOff;
    public UILabel labelRefund;
    public UILabel doubleUpCountLabel;
    public UILabel forfietCountLabel;
    public UILabel exitCountLabel;
    public UISprite ColorSpriteInnerGraphIcon; 
    public UIWidget background;
    public UIWidget buttonBetUp;
    public UIWidget buttonBetDown;
    public UIWidget spriteUp;
    public UIWidget spriteDown;
    public UIWidget ButonBet;
    public UIWidget ButonBetPowerUp;
    public UIWidget upDownButtons;
    public UIWidget tutorialPowerUP;
    public UIWidget GuidanceGO;
    public Transform ArrowsSelectBetTutorial;
    public UISprite IconSprite;
    public UISprite spriteTradeLabel;
    public UISprite Mentor;
    public UISprite moneySpriteTutorial;
    public UISprite timeSpriteTutorial;
    public UISprite startBetSpriteTutorial;
    public UISprite missionBarSpriteTutorial;
    public GameObject notAvailableMessage;
    public GameObject betEndPrefab;
    public GameObject tutorialPowerUPExit;
    public GameObject tutorialPowerUPDouble;
    public GameObject tutorialPowerUPForfiet;
    public GameObject ExitPowerUpBtn;
    public GameObject loadAssetPnl;

    public LabelLanguage notAvailableLabel;

    private TweenScale _tweenScale;
    private TweenPosition _tweenPosition;
    private TweenRotation _tweenRotation;
    /// <summary>
    /// Graph-space points where each bet started; kept index-aligned with sprites, so entries are
    /// added and removed in pairs (StartBet appends both, ExecuteResetBet removes the first of
    /// each).
    /// </summary>
    private List<Vector2> posInStartBet = new List<Vector2>();
    /// <summary>
    /// Start-of-bet marker objects cloned from spriteUp or spriteDown; Update moves sprites[i] onto
    /// posInStartBet[i].
    /// </summary>
    private List<GameObject> sprites = new List<GameObject>();
    private Asset _asset;

    public MissionView missionView { get; set; }
    
    private UIButton _betEndWindowCollectBtn;

    /// <summary>
    /// Direction stored by StartBetTutorial and used later by StartBetTutorial2, so the tutorial
    /// bet can start after the frozen pause.
    /// </summary>
    Bet bet;

    /// <summary>
    /// Coin effect created by ShowCoinbomb on a win; bomb() triggers it when the player collects.
    /// </summary>
    testCoin coin;

    /// <summary>
    /// Caches the card's own tweens and switches them off so they only run when started on purpose;
    /// the power-up bar's colliders start disabled until showBetButton finishes sliding it in.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        _tweenScale = GetComponentInChildren<TweenScale>();
        _tweenPosition = GetComponent<TweenPosition>();
        _tweenRotation = GetComponent<TweenRotation>();

        _tweenScale.enabled = false;
        _tweenPosition.enabled = false;
        _tweenRotation.enabled = false;

        ButonBetPowerUp.GetComponentsInChildren<BoxCollider>().ToList().ForEach(c=>c.enabled = false);
    }

    public GameObject ArenaTradeCapital;

    public override void Start()
    {
        base.Start();
        StartCoroutine(StartCR());
    }

    /// <summary>
    /// Polls once per frame until missionView, Trade and a non-empty asset id exist, because these
    /// are assigned from outside after the object starts. The up/down buttons stay hidden until
    /// then. Each power-up label gets its current amount and a handler for later changes; an
    /// unknown power-up type throws, which ends this coroutine.
    /// </summary>
    IEnumerator StartCR()
    {
        buttonBetUp.gameObject.SetActive(false);
        buttonBetDown.gameObject.SetActive(false);
        while (missionView == null || Trade == null || string.IsNullOrEmpty(Trade.AssetId))
        {
            yield return new WaitForEndOfFrame();
        }

        if (Trade.Mission.IsTreadeLimit)
        {
            Trade.Mission._RemainsTradesCountProperty.PropertyChanged += _RemainsTradesCountProperty_PropertyChanged;
        }

      

        var playerPowerUps = MarketMadnessGameController.instance.PlayerController.Player.PowerUps;
        foreach (var powerUp in playerPowerUps)
        {
            switch (powerUp.Type)
            {
                case PowerUpType.DoubleUp:
                    powerUp._AmountProperty.PropertyChanged += value =>
                    {
                        doubleUpCountLabel.text = value.ToString();
                    };
                    doubleUpCountLabel.text = powerUp.Amount.ToString();
                    break;
                case PowerUpType.Forfeit:
                    powerUp._AmountProperty.PropertyChanged += value =>
                    {
                        forfietCountLabel.text = value.ToString();
                    };
                    forfietCountLabel.text = powerUp.Amount.ToString();
                    break;
                case PowerUpType.Exit:
                    powerUp._AmountProperty.PropertyChanged += value =>
                    {
                        exitCountLabel.text = value.ToString();
                    };
                    exitCountLabel.text = powerUp.Amount.ToString();
                    break;
                default:
                    throw new Exception("powerUp type not match" + powerUp.Type);
            }
        }
    }

    /// <summary>
    /// Reacts to the mission's remaining-trade count (passed boxed as an int). While the graph is
    /// open, zero trades shows the out-of-trades message and hides the bet button, and any other
    /// count brings the bet and up/down buttons back. While a bet is running it only clears the
    /// message.
    /// </summary>
    private void _RemainsTradesCountProperty_PropertyChanged(object value)
    {
        if ( Trade.GraphState == EntryStatus.Open)
        {
            if ((int) value == 0)
            {
                notAvailableMessage.SetActive(true);
                notAvailableLabel.Key = "OutoftradesShortlbl";
                hideBetButton(ButonBet);
            }
            else
            {
                notAvailableMessage.SetActive(false);
                showBetButton(ButonBet);
                buttonBetUp.gameObject.SetActive(true);
                buttonBetDown.gameObject.SetActive(true);
            }
        }
        else
        {
            if (Trade.GraphState == EntryStatus.Running)
            {
                 notAvailableMessage.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Marks the trade not ready and detaches every handler this view may have added, including the
    /// tutorial ones, so a disabled card no longer reacts to model changes.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        
        Trade.IsReady = false;
        Trade._GraphStateProperty.PropertyChanged -= _GraphStateProperty_PropertyChanged;
        Trade._InvestmentProperty.PropertyChanged -= _InvestmentProperty_PropertyChanged;
        Trade.SelectBet.OnCommandExecuted -= SelectBet_OnCommandExecuted2;
        Trade.Mission._RemainsTradesCountProperty.PropertyChanged -= _RemainsTradesCountProperty_PropertyChanged;
    }

    /// <summary>
    /// Converts a slider fraction into seconds in steps of five: 10 + (int)(duration * 10) * 5. For
    /// example, 0.37 gives (int)3.7 = 3, so 10 + 15 = 25 seconds; fractions from 0 to 1 map to 10
    /// through 60. The money hint is shown only the first time, tracked by a PlayerPrefs flag.
    /// </summary>
    public void SetBetDuration(float duration)
    {
        if (PlayerPrefs.GetInt("InArenaTradeTutorial", 0) == 0)
        {
            moneySpriteTutorial.gameObject.SetActive(true);
            PlayerPrefs.SetInt("InArenaTradeTutorial", 1);
        }
        else
        {
            moneySpriteTutorial.gameObject.SetActive(false);
        }
        Trade._BetDurationProperty.Value = 10 + (int) (duration * 10f * 5f / 5f) * 5;
    }

    /// <summary>
    /// First tutorial step: shows the money hint, waits for the investment to change, and clears
    /// the up button's click list so the normal bet action cannot fire.
    /// </summary>
    public void startTutorail()
    {
        moneySpriteTutorial.gameObject.SetActive(true);
        Trade._InvestmentProperty.PropertyChanged += _InvestmentProperty_PropertyChanged;
        buttonBetUp.GetComponent<UIButton>().onClick.Clear();
    }

    /// <summary>
    /// One-shot handler for the first investment change in the tutorial. It replaces the normal
    /// ButtonSelectBet scripts with ButtonSelectBetTutorial ones, which call back into this view,
    /// then pulses and enables both buttons and unsubscribes itself. GameAnalytics is sent only off
    /// Android, and the Google Analytics event is sent on every platform.
    /// </summary>
    private void _InvestmentProperty_PropertyChanged(object value)
    {
        if (Application.platform != RuntimePlatform.Android)
            GameAnalyticsSDK.Events.GA_Design.NewEvent("tutorial:Mission1:Step3_SelectMoneyValue");
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission1", "SelectMoneyValue", 0);

        ArrowsSelectBetTutorial.gameObject.SetActive(true);
        startBetSpriteTutorial.gameObject.SetActive(true);

        Destroy(buttonBetUp.GetComponent<ButtonSelectBet>());
        ButtonSelectBetTutorial ButtonBetUpScript = buttonBetUp.gameObject.AddComponent<ButtonSelectBetTutorial>();
        ButtonBetUpScript.bet = Bet.Up;
        ButtonBetUpScript.GraphView = this;

        Destroy(buttonBetDown.GetComponent<ButtonSelectBet>());
        ButtonSelectBetTutorial ButtonBetDownScript = buttonBetDown.gameObject.AddComponent<ButtonSelectBetTutorial>();
        ButtonBetDownScript.bet = Bet.Down;
        ButtonBetDownScript.GraphView = this;

        buttonBetUp.GetComponent<TweenScale>().enabled = true;
        buttonBetUp.GetComponent<TweenScale>().PlayForward();

        buttonBetDown.GetComponent<TweenScale>().enabled = true;
        buttonBetDown.GetComponent<TweenScale>().PlayForward();

        buttonBetUp.GetComponent<BoxCollider>().enabled = true;
        buttonBetUp.GetComponent<UIButton>().enabled = true;
        

        buttonBetDown.GetComponent<BoxCollider>().enabled = true;
        buttonBetDown.GetComponent<UIButton>().enabled = true;


        moneySpriteTutorial.gameObject.SetActive(false);
        Trade._InvestmentProperty.PropertyChanged -= _InvestmentProperty_PropertyChanged;
    }

    /// <summary>
    /// Tutorial bet press: hides the buttons, sets the graph range around the bet position and
    /// freezes the line while the time hint is shown. The mission blocker stops other input until
    /// StartBetTutorial2 runs.
    /// </summary>
    public void StartBetTutorial(Bet bet)
    {
        if (Application.platform != RuntimePlatform.Android)
            GameAnalyticsSDK.Events.GA_Design.NewEvent("tutorial:Mission1:Step4_StartBet");
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission1", "StartBet", 0);


        gameObject.transform.shake(0.5F, new Vector3(0, 2, 2), GoShakeType.Eulers, 1, false);

        buttonBetUp.gameObject.SetActive(false);
        buttonBetDown.gameObject.SetActive(false);

        hideBetButton(ButonBet);
        LineGenerator.graphLine.SetMinMax(Trade.BetOnPosition);
        ArrowsSelectBetTutorial.gameObject.SetActive(false);
        startBetSpriteTutorial.gameObject.SetActive(false);
        timeSpriteTutorial.gameObject.SetActive(true);
        missionView.BlockColider.SetActive(true);

        this.bet = bet;
        LineGenerator.IsFrozen = true;
    }

    /// <summary>
    /// Places the stored tutorial bet, removes the blocker, and sets the feeder to scripted step 1
    /// for the bet's duration before unfreezing the line, so the first tutorial bet follows a set
    /// path.
    /// </summary>
    public void StartBetTutorial2()
    {
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission1", "ContinueBet", 0);

        ExecuteSelectBet(bet);
        missionView.BlockColider.SetActive(false);
        timeSpriteTutorial.gameObject.SetActive(false);
        
        Trade.feeder.setTutorialMode(bet, Trade.BetOnPosition, 1, Trade.BetDuration);
        LineGenerator.IsFrozen = false;
    }

    /// <summary>
    /// Hooks the second tutorial stage to every later bet selection.
    /// </summary>
    public void startTutorail2()
    {
        Trade.SelectBet.OnCommandExecuted += SelectBet_OnCommandExecuted2;
    }

    /// <summary>
    /// On each bet in the second tutorial stage, the feeder moves to scripted step 2 and a power-up
    /// hint is chosen by remaining trades: 3 shows the exit hint and pulses the exit button, and 2
    /// shows the forfeit and double-up hints and stops that pulse. With more than one trade left,
    /// the hint stays until the next graph state change; otherwise it is hidden at once.
    /// </summary>
    private void SelectBet_OnCommandExecuted2()
    {
        Trade.feeder.setTutorialMode(Trade.Bet, Trade.BetOnPosition, 2, Trade.BetDuration);

        tutorialPowerUP.gameObject.SetActive(true);
        if (Mission.RemainsTradesCount == 3)
        {
            if (Application.platform != RuntimePlatform.Android)
                GameAnalyticsSDK.Events.GA_Design.NewEvent("tutorial:Mission2:Step2_tutorialPowerUPExit");
            MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission2", "PowerUPExit", 0);

            tutorialPowerUPExit.SetActive(true);
            tutorialPowerUPForfiet.SetActive(false);
            tutorialPowerUPDouble.SetActive(false);

            ExitPowerUpBtn.transform.GetComponent<TweenScale>().PlayForward();

        }
        else if (Mission.RemainsTradesCount == 2)
        {
            if (Application.platform != RuntimePlatform.Android)
                GameAnalyticsSDK.Events.GA_Design.NewEvent("tutorial:Mission2:tutorialPowerUPForfiet");
            MarketMadnessGameView.instance.googleAnalytics.LogEvent("Tutorial", "Mission2", "PowerUPForfie", 0);

            tutorialPowerUPExit.SetActive(false);
            tutorialPowerUPForfiet.SetActive(true);
            tutorialPowerUPDouble.SetActive(true);

            ExitPowerUpBtn.transform.GetComponent<TweenScale>().enabled = false;
            ExitPowerUpBtn.transform.localScale = Vector2.one;
        }

        if (Mission.RemainsTradesCount > 1)
        {
            Trade._GraphStateProperty.PropertyChanged += _GraphStateProperty_PropertyChanged;
        }
        else
        {
            tutorialPowerUP.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// One-shot: hides the power-up hint on the first state change after a tutorial bet, then
    /// detaches itself.
    /// </summary>
    private void _GraphStateProperty_PropertyChanged(object value)
    {
        tutorialPowerUP.gameObject.SetActive(false);
        Trade._GraphStateProperty.PropertyChanged -= _GraphStateProperty_PropertyChanged;
    }

    /// <summary>
    /// Rebuilds the static card content from the trade: arrow sprite, payout percent, asset icon
    /// (also on the graph icon) and the localized question with the asset title put in for its
    /// placeholder. It replays the trade-limit handler so the message matches the current count. In
    /// None or NoTime it only hides the bet button; otherwise it shows the investment details and
    /// power-up bar while running and refreshes the up/down buttons and capital.
    /// </summary>
    public void InitGraph()
    {
        spriteDown.gameObject.SetActive(false);
        spriteUp.gameObject.SetActive(false);
        spriteTradeLabel.spriteName = "amount_arrow";
        labelPayOut.text = Trade.Payoff + "%";
        _asset = AppData.instance.assets[Trade.AssetId];
        IconSprite.spriteName = "asset" + _asset.ClientIconId;

        if (GraphIcon != null)
        {
            GetComponentInChildren<GraphIcon>().GraphIconContainer.IconSprite.spriteName = "asset" + _asset.ClientIconId;
        }
        tradeValuelbl.color = Color.white;
        labelName.text = MonoSingleton<LanguageManager>.instance.GetValue("questionAsset").Replace("XXXXXXXXX", _asset.Title);

        if (Trade.Mission.IsTreadeLimit)
        {
            _RemainsTradesCountProperty_PropertyChanged(Trade.Mission.RemainsTradesCount);
        }

        if (Trade.GraphState == EntryStatus.None || Trade.GraphState == EntryStatus.NoTime)
        {
            hideBetButton(ButonBet);
            return;
        }

        bool isRunning = Trade.GraphState == EntryStatus.Running;
        InvestDetails.gameObject.SetActive(isRunning);
        if (isRunning)
            showBetButton(ButonBetPowerUp);

        activeBetUpDown();
        ExecuteMissionCapitalProprtyChange(Trade.Mission.Capital);
    }

    /// <summary>
    /// While the trade is not ready, the loading panel covers the card and the buttons are hidden.
    /// Once ready, the card is rebuilt, and for a bet already running the start marker point is
    /// recovered as the last series point whose y equals the bet position (a default point if none
    /// matches).
    /// </summary>
    public override void IsReadyChanged(bool value)
    {
        base.IsReadyChanged(value);
        if (!value)
        {
            loadAssetPnl.SetActive(true);
            buttonBetDown.gameObject.SetActive(false);
            buttonBetDown.gameObject.SetActive(false);
            buttonBetUp.gameObject.SetActive(false);
            return;
        }
        InitGraph();
        if (Trade.GraphState == EntryStatus.Running)
            posInStartBet.Add(LineGenerator.graphLine.mSeries1.Data.Where(a => a.y == Trade.BetOnPosition).LastOrDefault());

        loadAssetPnl.SetActive(false);
    }

    /// <summary>
    /// Switches on Trade.GraphState after the base update. Open resets the bet in arena trades and
    /// otherwise returns the trade label to y 0. Lose, Tie and Forfeit share the losing sound and
    /// Won uses the winning one. Close shows the market-closed message and raises the bet button by
    /// 100, and NoTime hides all bet buttons.
    /// </summary>
    public override void GraphStateChanged(EntryStatus value)
    {
        base.GraphStateChanged(value);

        switch (Trade.GraphState) {

            case EntryStatus.Running:
                break;

            case EntryStatus.Open:
                if (IsArenaTrade)
                {
                    ExecuteResetBet();
                    break;
                }
                var currPos = spriteTradeLabel.transform.localPosition;
                currPos.y = 0;
                spriteTradeLabel.transform.localPosition = currPos;
                break;

            case EntryStatus.Lose:
            case EntryStatus.Tie:
            case EntryStatus.Forfeit:
                EndBet(value, "lose_trade_1");
                break;

			case EntryStatus.Won:
				EndBet(value, "win_trade_2");
				break;

            case EntryStatus.Close:
                notAvailableMessage.SetActive(true);
                notAvailableLabel.Key = "misTIMarketClosed";
                var currPos2 = ButonBet.transform.localPosition;
                currPos2.y += 100;
                ButonBet.transform.localPosition = currPos2;
                break;

            case EntryStatus.NoTime:
                notAvailableMessage.SetActive(true);
                notAvailableLabel.Key = "misTINoTime";
                hideBetButton(ButonBet);
                buttonBetUp.gameObject.SetActive(false);
                buttonBetDown.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Removes both button bars, fires the coin effect only on a win, and opens the result window
    /// one frame later.
    /// </summary>
    public void EndBet(EntryStatus value, string SoundName)
    {
        hideBetButton(ButonBetPowerUp);
        hideBetButton(ButonBet);
        if (value == EntryStatus.Won)
            ShowCoinbomb(1);
        StartCoroutine(ShowBetEndWindow(value));
        MasterAudio.PlaySound(SoundName);
    }

    /// <summary>
    /// Waits to the end of the frame before showing the result window and hiding the axes, then
    /// keeps the window's button so BetEndWindowCollectBtn can expose it.
    /// </summary>
    IEnumerator ShowBetEndWindow(EntryStatus value)
    {
        yield return new WaitForEndOfFrame();
        betEndPrefab.SetActive(true);
        BetEndWindow betEndWindow = betEndPrefab.GetComponentInChildren<BetEndWindow>();
        GetComponent<LineGenerator>().graphLine.HideAxes();
        betEndWindow.Show(value, this);
		_betEndWindowCollectBtn = betEndWindow.gameObject.GetComponentInChildren<UIButton>();
    }


    /// <summary>
    /// Slides a button bar to 312 below the background's y from wherever it currently is. Its
    /// colliders are enabled only when the tween ends, so it cannot be pressed while moving.
    /// </summary>
    public void showBetButton(UIWidget button)
    {
        TweenPosition tweenPosition = button.GetComponent<TweenPosition>();
        tweenPosition.from = button.transform.localPosition;
        var to = button.transform.localPosition;
        to.y = background.transform.localPosition.y - 312;
        tweenPosition.to = to;
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        tweenPosition.SetOnFinished(delegate
        {
            button.GetComponentsInChildren<BoxCollider>().ToList().ForEach(c => c.enabled = true);
        });
    }

    /// <summary>
    /// Called through Invoke one second after hideBetButton to lift the mission input blocker.
    /// </summary>
    void unblock()
    {
        if (missionView != null)
            missionView.BlockColider.SetActive(false);
    }

    /// <summary>
    /// Blocks mission input for one second and disables the bar's colliders at once, then slides it
    /// to 212 below the background. The colliders are disabled again in the finish callback, which
    /// replaces any pending callback from an earlier showBetButton on the same tween.
    /// </summary>
    public void hideBetButton(UIWidget button)
    {
        if (missionView != null)
            missionView.BlockColider.SetActive(true);
        Invoke("unblock", 1);
        button.GetComponentsInChildren<BoxCollider>().ToList().ForEach(c => c.enabled = false);
        TweenPosition tweenPosition = button.GetComponent<TweenPosition>();
        tweenPosition.from = button.transform.localPosition;
        var to = button.transform.localPosition;
        to.y = background.transform.localPosition.y - 212;
        tweenPosition.to = to;
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        tweenPosition.SetOnFinished(delegate
        {
            button.GetComponentsInChildren<BoxCollider>().ToList().ForEach(c => c.enabled = false);
        });
    }

    public void EnableUpDownButtons(bool enable)
    {
        
        upDownButtons.GetComponent<BoxCollider>().enabled = !enable;
    }

	public UIButton BetEndWindowCollectBtn
	{
		get {
			return _betEndWindowCollectBtn;
		}
	}

    #region implemented abstract members of TradeViewBase

    /// <summary>
    /// Shortcut to the trade's mission, used for capital and trade counts.
    /// </summary>
    MissionViewModel Mission
    {
        get { return Trade.Mission; }
    }

    /// <summary>
    /// Does nothing when the player's personal capital is below the investment. Outside the arena
    /// it swaps the bet button for the power-up bar, plays the bell and shake, and clears the
    /// per-bet power-up flags. In every mode it sets the graph range, records the latest series
    /// point as the bet start, and clones the up or down marker there; arena bets also get a
    /// countdown on the marker.
    /// </summary>
    public void StartBet(Bet bet)
    {
        if (MarketMadnessGameView.instance.MarketMadnessGame.Player.PersonalCapital < Trade.Investment)
            return;
        ExecuteSelectBet(bet);
        if (!IsArenaTrade)
        {
            buttonBetUp.gameObject.SetActive(false);
            buttonBetDown.gameObject.SetActive(false);
            hideBetButton(ButonBet);

            InvestDetails.gameObject.SetActive(true);

            MasterAudio.PlaySound("Trading Start Bell");
            gameObject.transform.shake(0.5F, new Vector3(0, 2, 2), GoShakeType.Eulers, 1, false);
            showBetButton(ButonBetPowerUp);

            Trade.DoubleUpUsed = false;
            Trade.ForfeitUsed = false;
            Trade.ExitUsed = false;
        }

        LineGenerator.graphLine.SetMinMax(Trade.BetOnPosition);
        if (LineGenerator.graphLine.mSeries1 != null)
        {
            posInStartBet.Add(LineGenerator.graphLine.mSeries1.Data[LineGenerator.graphLine.mSeries1.Data.Count - 1]);
            GameObject spriteStarBet;
            if (Trade.Bet == Bet.Up)
            {
                spriteStarBet = NGUITools.AddChild(spriteUp.parent.gameObject, spriteUp.gameObject);
            }
            else
            {
                spriteStarBet = NGUITools.AddChild(spriteUp.parent.gameObject, spriteDown.gameObject);
            }
            spriteStarBet.gameObject.SetActive(true);
            if (IsArenaTrade)
            {
                
                StartCoroutine(UpdateArenaTradeTime(spriteStarBet.GetComponentInChildren<UILabel>()));
            }
			sprites.Add(spriteStarBet);            
        }
    }

    /// <summary>
    /// The window-bounds animation is skipped within 0.2 seconds of level load, so the first zoom
    /// state set on startup is not animated.
    /// </summary>
    public override void IsZoomedInChanged(bool zoomIn)
    {
        if (GraphIcon != null)
        {
            GraphIcon.GraphIconContainer.glow.SetActive(zoomIn);
        }

        if (Time.timeSinceLevelLoad > 0.2f)
        {
            StartCoroutine(LineGenerator.UpdateWindowBounds(0.5f));
        }

        if (GraphIcon != null)
            GraphIcon.IsSelected = zoomIn;

        base.IsZoomedInChanged(zoomIn);
    }

    /// <summary>
    /// Colours the timer green when the graph is on the bet's side and red otherwise; when the
    /// value equals the bet position, a down bet counts as winning. The fill is elapsed time over
    /// the duration: with a 30 second duration and 12 seconds left, (30 - 12) / 30 = 0.6. The graph
    /// icon gets the same colour, fill and time.
    /// </summary>
    public override void BetTimerChanged(float value)
    {
        base.BetTimerChanged(value);

		Color _colorSprite ;
		if(Trade.GraphValue > Trade.BetOnPosition){
			_colorSprite = (Trade.Bet == Bet.Up) ? Color.green : Color.red;
		}else{
			_colorSprite = (Trade.Bet == Bet.Down) ? Color.green : Color.red;
		}

       float fillAmout =   (Trade.BetDuration - value)/Trade.BetDuration;
        ColorSpriteInnerGraphIcon.fillAmount = fillAmout;
        ColorSpriteInnerGraphIcon.color = _colorSprite ;
        labelTimer.text = Extensions.ToString(TimeSpan.FromSeconds(value));

        if (GraphIcon == null) 
        	return;

        GraphIcon.GraphIconContainer.colorSprite.color = _colorSprite;
        GraphIcon.GraphIconContainer.timerLabel.text = Extensions.ToString(TimeSpan.FromSeconds(value));
        GraphIcon.GraphIconContainer.colorSprite.fillAmount = fillAmout;
    }

    /// <summary>
    /// Investment changes and exit also zoom this card in, through ExecuteZoom.
    /// </summary>
    public override void ExecuteIncInvestment()
    {
        base.ExecuteIncInvestment();
        ExecuteZoom();
    }

    public override void ExecuteDecInvestment()
    {
        base.ExecuteDecInvestment();
        ExecuteZoom();
    }

    public override void ExecuteExit()
    {
        base.ExecuteExit();
        ExecuteZoom();
    }

    /// <summary>
    /// Explodes the coin effect only if one exists; the Unity object check also fails for a
    /// destroyed effect.
    /// </summary>
    void bomb()
    {
        if (coin)
        {
            coin.bomb();
        }
    }

    /// <summary>
    /// Loads the coin animation and keeps roughly 1/num of its child transforms, deleting the rest
    /// from the end. With num = 1, start equals the count and nothing is removed; with 10
    /// transforms and num = 2, start is 5 and indices 9 to 6 are destroyed.
    /// </summary>
    void ShowCoinbomb(int num)
    {
        var coinEffect = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("CoinsAnimation"));
        var transforms = coinEffect.GetComponentsInChildren<Transform>();
        for (int start = (int)(transforms.Length * (1f / num)), i = transforms.Length - 1; i > start; i--)
        {
            Destroy(transforms[i].gameObject);
        }

        coinEffect.SetActive(true);
        coinEffect.transform.localPosition = new Vector3(0, 0, 200);
        coinEffect.transform.localScale = Vector3.one * 512;
        coin = coinEffect.GetComponentInChildren<testCoin>();
    }

    /// <summary>
    /// The onCollect flag stops a second collect for the same result. Winnings added to mission
    /// capital: a win returns investment times (1 + payoff / 100), so 1000 at 80% gives 1800.
    /// Forfeit and tie return the stake, and a loss returns PayBackPercent of it, so 10% of 1000
    /// gives 100. After the backend call starts, the trade goes back to Open and the card, buttons,
    /// line and bet marker are reset.
    /// </summary>
    public override void ExecuteCollect()
    {
        ExecuteZoom();

        if (Trade.onCollect)
            return;
        Trade.onCollect = true;

        decimal profit = 0;

        bomb();
        if (Trade.GraphState == EntryStatus.Won)
        {
            profit += Trade.Investment * (decimal)(Trade.Payoff / 100f + 1f);
        }

        if (Trade.GraphState == EntryStatus.Forfeit || Trade.GraphState == EntryStatus.Tie)
        {
            profit += Trade.Investment;
        }

        if (Trade.GraphState == EntryStatus.Lose)
        {
            profit += (decimal)((float)Trade.PayBackPercent / 100f) * Trade.Investment;
        }
        Mission.Capital += profit;
        StartCoroutine(MonoSingleton<BackEnd>.instance.CollectTrade(Trade));
        base.ExecuteCollect();
        Trade.GraphState = EntryStatus.Open;
        InitGraph();
        hideBetButton(ButonBetPowerUp);
        showBetButton(ButonBet);
        GetComponent<LineGenerator>().ShowLine(true);
        ExecuteResetBet();
    }

    /// <summary>
    /// Restores the full timer and a zero bet position, and removes the oldest marker with its
    /// matching start point.
    /// </summary>
    public override void ExecuteResetBet()
    {
        Trade.BetTimer = Trade.BetDuration;
        Trade.BetOnPosition = 0;

        if (sprites.Count > 0)
        {
            Destroy(sprites.First().gameObject);
            sprites.RemoveAt(0);
            posInStartBet.RemoveAt(0);
        }
    }

    /// <summary>
    /// Checks run in order: with no double-up left, the shop opens, tagged with trade center and
    /// mission. It then returns if any power-up was already used this bet, if under one second of
    /// the bet has passed, or if mission capital cannot cover the stake. Otherwise it pays the
    /// stake again, animates the label, doubles the investment and reports the use.
    /// </summary>
    public override void ExecuteDoubleUp()
    {
        ExecuteZoom();

        var powerUp = MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.DoubleUp);
        if (powerUp == null || powerUp.Amount < 1)
        {
            MarketMadnessGameView.instance.OpenShop("DoubleUp:" + Trade.Mission.TradeCenterVM.Name + ":mission" + Trade.Mission.Id + ":");
            return;
        }

        if (Trade.ForfeitUsed || Trade.ExitUsed || Trade.DoubleUpUsed)
            return;

        if (Trade.BetDuration - Trade.BetTimer < 1f)
            return;

        if(Mission.Capital < Trade.Investment)
            return;

        Mission.Capital -= Trade.Investment;

        StartCoroutine(animateDoubleInvest(Trade.Investment));

        Trade.Investment = Trade.Investment * 2;
        Trade.DoubleUpUsed = true;
        StartCoroutine(MonoSingleton<BackEnd>.instance.UsePowerUp(PowerUpType.DoubleUp, Mission.Id,
            Mission.TradeCenterVM.TradCenterId, Trade.Id.ToString()));
    }

    /// <summary>
    /// Recomputes the display strings as whole-currency values: with 1000 invested and an 80%
    /// payoff, the payoff is 800 and the total 1800; a 10% payback gives 100. The up/down buttons
    /// are refreshed only while the graph is open.
    /// </summary>
    public override void InvestmentChanged(decimal value)
    {
        base.InvestmentChanged(value);

        if (Trade == null)
        {
            return;
        }

        var payOff = value * Trade.Payoff / 100;

        var trade = ViewModelObject as TradeViewModel;
        trade.BetValueString = (value).ToString("C0");
        trade.PayOffstring = payOff.ToString("C0");
        trade.TotalString = (value + payOff).ToString("C0");
        trade.PayBackString = (value * (decimal)(trade.PayBackPercent / 100f)).ToString("C0");

        betValuelbl.text = value.ToString("C0");
        labelPayOff.text = trade.TotalString;
        labelRefund.text = trade.PayBackString;

        if (Trade.GraphState == EntryStatus.Open)
        {
            activeBetUpDown();
        }
    }

    /// <summary>
    /// After a forfeit, the buttons are refreshed so a new bet can be placed if state and capital
    /// allow.
    /// </summary>
    public override void ExecuteForfeit()
    {
        ExecuteZoom();
        base.ExecuteForfeit();
        activeBetUpDown();
    }

    /// <summary>
    /// With an empty feeder in any state but None, the loading panel replaces the buttons. The
    /// buttons are hidden while running or in NoTime, when mission capital is under 1000, or when a
    /// trade limit is used up. The out-of-money message appears only when low capital is the cause,
    /// the graph is not running, and trades remain (or there is no limit and the state is not
    /// NoTime). Only the Open state shows the buttons again.
    /// </summary>
    public void activeBetUpDown()
    {
        if (Trade.feeder.Count == 0 && Trade.GraphState != EntryStatus.None)
        {
            buttonBetDown.gameObject.SetActive(false);
            buttonBetUp.gameObject.SetActive(false);
            loadAssetPnl.SetActive(true);
            return;
        }
        bool condition = Trade.GraphState.MatchOne(EntryStatus.Running, EntryStatus.NoTime)
                    || Trade.Mission.Capital < 1000 || (Trade.Mission.IsTreadeLimit && Trade.Mission.RemainsTradesCount == 0);

        if (condition)
        {
            buttonBetUp.gameObject.SetActive(false);
            buttonBetDown.gameObject.SetActive(false);
            if (Trade.Mission.Capital < 1000)
            {
                if (!Trade.Mission.IsTreadeLimit && Trade.GraphState != EntryStatus.NoTime ||
                    Trade.Mission.IsTreadeLimit && Trade.Mission.RemainsTradesCount > 0)
                {
                    if (Trade.GraphState != EntryStatus.Running)
                    {
                        notAvailableMessage.SetActive(true);
                        notAvailableLabel.Key = "misTopFOutOfMoneyBtn";
                    }
                }
            }
        }
        else if (Trade.GraphState == EntryStatus.Open)
        {
            notAvailableMessage.SetActive(false);
            buttonBetUp.gameObject.SetActive(true);
            buttonBetDown.gameObject.SetActive(true);
            showBetButton(ButonBet);
        }
    }

    /// <summary>
    /// Counts the bet label up from its displayed value in ten steps over about 0.8 seconds.
    /// ExecuteDoubleUp passes the pre-double stake, so 1000 moves in steps of 100 to 2000. The
    /// label text is parsed back as a currency-formatted integer.
    /// </summary>
    IEnumerator animateDoubleInvest(decimal value)
    {
        var step = value / 10;
        var oldInvestValue = (decimal)int.Parse(betValuelbl.text, NumberStyles.Currency);

        for (int i = 0; i < 10; i++)
        {
            MasterAudio.PlaySound("collectMoney");
            oldInvestValue += step;
            betValuelbl.text = oldInvestValue.ToString("C0");
            yield return new WaitForSeconds(0.08f);
        }
    }

    /// <summary>
    /// Guidance is hidden every frame and shown again by ShowGuidence only in arena trades. Markers
    /// are placed on their start points in screen space, offset by half the marker width and 5 up.
    /// While running, Android re-reads power-up counts each frame, and the arrow and line colour
    /// show whether the bet is winning. The trade label's y follows the series but is held between
    /// -175 and 170.
    /// </summary>
    void Update()
    {

        GuidanceGO.gameObject.SetActive(false);

        if (LineGenerator.graphLine.mGraph != null)
        {
            var index = 0;
            posInStartBet.ForEach(pos =>
            {
                if (sprites.Count > index)
                {
                    var adjustPoint = LineGenerator.graphLine.mGraph.adjustPoint(pos);
                    sprites[index].transform.localPosition = new Vector2(adjustPoint.x - spriteDown.width / 2,
                        adjustPoint.y + 5);
                    index++;
                }
            });

        }
        if (Trade.GraphState == EntryStatus.Running)
        {
            //load count power ups
            if (Application.platform == RuntimePlatform.Android)
            {
                doubleUpCountLabel.text =
                    MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.DoubleUp)?.Amount.ToString() ?? "0";
                forfietCountLabel.text =
                    MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Forfeit)?.Amount.ToString() ?? "0";
                exitCountLabel.text =
                    MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Exit)?.Amount.ToString() ?? "0";
            }
            if(Trade.GraphValue > Trade.BetOnPosition && Trade.Bet == Bet.Up || Trade.GraphValue < Trade.BetOnPosition && Trade.Bet == Bet.Down)

            {
                spriteTradeLabel.spriteName = "amount_ green arrow";
                if (LineGenerator.graphLine.mSeries1 != null)
                {
                    LineGenerator.graphLine.mSeries1.MarkerColor = Extensions.ColorUtils.FromArgb(120,50,193,50);
                }

            }
            else
            {
                spriteTradeLabel.spriteName = "amount_arrow  red copy";
                
                if (LineGenerator.graphLine.mSeries1 != null)
                {
                    LineGenerator.graphLine.mSeries1.MarkerColor = Extensions.ColorUtils.FromArgb(150, 255, 0, 0);
                }

            }
            tradeValuelbl.color = Color.black;
        }
        else
        {
          
           
            if (LineGenerator.graphLine.mSeries1 != null)
            {
                LineGenerator.graphLine.mSeries1.MarkerColor = Extensions.ColorUtils.FromArgb(190, 38, 83, 143);
                LineGenerator.graphLine.mSeries1.PlotColor = Extensions.ColorUtils.FromArgb(253, 38, 83, 143);

            }
           
            
        }

        var position = spriteTradeLabel.transform.localPosition;
        if (LineGenerator.graphLine.YSeriesPosition < -175) position.y = -175;
        else if (LineGenerator.graphLine.YSeriesPosition > 170) position.y = 170;
        else position.y = LineGenerator.graphLine.YSeriesPosition;

        spriteTradeLabel.transform.localPosition = position;

        if (IsArenaTrade)	
        {
            ShowGuidence();
        }
    }

    /// <summary>
    /// True only for the trade center whose id equals this fixed value; arena trades skip the
    /// normal button flow and show guidance.
    /// </summary>
    public bool IsArenaTrade
    {
        get { return Trade.Mission.TradeCenterVM.TradCenterId == "16d2afef-8261-472c-bc1a-68174ff82a96"; }
    }

    /// <summary>
    /// Shows the larger of the latest feed's up and down guesses, with the arrow at 90° for up or
    /// 270° for down; ties go to down. With GuessUp 60 and GuessDown 40 it shows "60 %" pointing
    /// up. A zero percent keeps the guidance hidden.
    /// </summary>
    void ShowGuidence()
    {
        var f = Trade.feeder.lastFeed;
        if (f != null)
        {
            float percent = 0;
            float angel = 0;
            if (f.GuessUp > f.GuessDown)
            {
                percent = f.GuessUp;
                angel = 90;
            }
            else
            {
                percent = f.GuessDown;
                angel = 270;
            }
            if (percent > 0)
            {
                GuidanceGO.gameObject.SetActive(true);
                GuidanceGO.GetComponentInChildren<UILabel>().text = percent + " %";
                GuidanceGO.GetComponentInChildren<UISprite>().transform.localEulerAngles = new Vector3(0, 0, angel);
            }
        }
        
    }

    /// <summary>
    /// Does nothing if already zoomed in; otherwise it zooms through the base and clicks the graph
    /// icon so it matches.
    /// </summary>
    public override void ExecuteZoom()
    {
        if (Trade.IsZoomedIn)
            return;

        base.ExecuteZoom();
        GetComponentInChildren<GraphIcon>().OnClick();
    }

	/// <summary>
	/// Clones the arena capital label at its place, shows the amount, and moves it 100 right and up
	/// over one second before continuanceArenaCapitalAnimation takes over.
	/// </summary>
	internal void StartArenaCapitalAnimation(int capitaToAdd)
    {
        var ArenaTradeCapitalTemp = NGUITools.AddChild(ArenaTradeCapital.transform.parent.gameObject, ArenaTradeCapital.gameObject).GetComponent<UILabel>();
        ArenaTradeCapitalTemp.transform.localPosition = ArenaTradeCapital.transform.localPosition;
        ArenaTradeCapitalTemp.gameObject.SetActive(true);
        ArenaTradeCapitalTemp.text = capitaToAdd.ToString("C0");
        var pos = ArenaTradeCapitalTemp.transform.localPosition;
        TweenPosition.Begin(ArenaTradeCapitalTemp.gameObject, 1f, new Vector2(pos.x + 100, pos.y + 100)).onFinished.Add(new EventDelegate(() => {
            continuanceArenaCapitalAnimation(ArenaTradeCapitalTemp.gameObject);
        }));
        
    }
    /// <summary>
    /// Moves the clone under the top bar's money label parent, slides it to that label over one
    /// second, fades it out over another second and destroys it.
    /// </summary>
    public void continuanceArenaCapitalAnimation(GameObject ArenaTradeCapitalTemp)
    {
        var labelMoney = MarketMadnessGameView.instance.topBar.GetComponent<LobbyTopBar>().moneyLabel;
        ArenaTradeCapitalTemp.transform.parent = labelMoney.transform.parent;
        ArenaTradeCapitalTemp.transform.localScale = Vector3.one;
        TweenPosition.Begin(ArenaTradeCapitalTemp, 1f, labelMoney.transform.localPosition).onFinished.Add(new EventDelegate(
            () => {
                TweenAlpha.Begin(ArenaTradeCapitalTemp, 1f, 0).onFinished.Add(new EventDelegate(
               () =>
               {
                   Destroy(ArenaTradeCapitalTemp);
               }));
            }
            ));
    }

    /// <summary>
    /// Counts down whole seconds of the bet duration, one per second; the last text shown is 1, not
    /// 0.
    /// </summary>
    IEnumerator UpdateArenaTradeTime(UILabel label)
    {
        var sec = (int)Trade.BetDuration;
        while (sec > 0)
        {
            label.text = sec.ToString();
            yield return new WaitForSeconds(1);
            sec--;
        }
        
    }
    #endregion
}
