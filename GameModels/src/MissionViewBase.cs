/*
 * Connects a mission view model to a Unity scene object. Each mission property has an inspector
 * toggle that decides whether Bind hooks it up, an optional two-way flag, a virtual hook that
 * receives new values, and a serialized field that holds a starting value. InitializeViewModel
 * copies those starting fields into the model, and Bind attaches one binding for each enabled
 * toggle so that subclasses can react by overriding the empty hooks. Challenge and Trades behave
 * differently: Challenge spawns a nested challenge view, and Trades keeps a list of child trade
 * views that are created, added and destroyed as the model's collection changes. The Execute
 * methods pass user actions on to commands of the bound model.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

/// <summary>
/// The class is abstract so that a concrete subclass supplies the visual reactions; all the code
/// here is wiring between serialized settings and the view model.
/// </summary>
public abstract class MissionViewBase : ViewBase {
	/// <summary>
	/// This tells the base view which model type to request, and it must agree with the cast in
	/// Mission below or that cast will throw.
	/// </summary>
	public override Type ViewModelType { get { return typeof(MissionViewModel); } }
	public override bool IsMultiInstance { get { return true; } }

	/// <summary>
	/// The getter casts the base view's model directly, so it throws InvalidCastException if some
	/// other model type is stored, and it yields null when no model is set.
	/// </summary>
	public MissionViewModel Mission {
		get { return (MissionViewModel) ViewModelObject; }
		set { ViewModelObject = value;}
	}


	/// <summary>
	/// Every property follows this pattern: the Bind flag turns the binding on in Bind, the
	/// IsTwoWay flag makes Bind also pass a getter, and the attribute strings name the hook and
	/// getter that go with that pair.
	/// </summary>
	[UFToggleGroup("Type"), UFRequireInstanceMethod("TypeChanged"), HideInInspector]public bool _BindType;
	[UFGroup("Type"), UFRequireInstanceMethod("GetTypeTwoWayValue"), HideInInspector]public bool _TypeIsTwoWay;

	/// <summary>
	/// Bind registers this empty hook as the change callback for Type; a subclass overrides it to
	/// update visuals.
	/// </summary>
	public virtual void TypeChanged(MissionType value) {}
	/// <summary>
	/// The base getters throw, so a subclass that ticks _TypeIsTwoWay must override this one; the
	/// one-way branch in Bind never hands it to ViewBindings.
	/// </summary>
	public virtual MissionType GetTypeTwoWayValue() { throw new NotImplementedException(); }

	/// <summary>
	/// The Challenge toggle needs no required-method attribute because the base ChallengeChanged
	/// already does the work; _ChallengePrefab, when assigned, picks the prefab used for the nested
	/// view.
	/// </summary>
	[UFToggleGroup("Challenge"), HideInInspector]public bool _BindChallenge;
	[UFGroup("Challenge"), UFRequireInstanceMethod("GetChallengeTwoWayValue"), HideInInspector]public bool _ChallengeIsTwoWay;
	[UFGroup("Challenge"), HideInInspector]public GameObject _ChallengePrefab;

	/// <summary>
	/// A null value tears down the current child view's GameObject and stops there. A non-null
	/// value spawns a child view, taken from the model's default when no prefab is set or from
	/// _ChallengePrefab otherwise, and stores it in _Challenge so the two-way getter can reach it.
	/// </summary>
	public virtual void ChallengeChanged(ChallengeViewModel value) {
		if (value == null && _Challenge != null)
			Destroy(_Challenge.gameObject);
		if (value == null)
			return;
		if (_ChallengePrefab == null)
			_Challenge = (ChallengeViewBase) InstantiateView(value);
		else
			_Challenge = (ChallengeViewBase) InstantiateView(_ChallengePrefab, value);
	}
	/// <summary>
	/// The model is read back from the child view rather than from a stored field, and null is
	/// returned when there is no child view or it has no model yet.
	/// </summary>
	public virtual ChallengeViewModel GetChallengeTwoWayValue() {
		if (_Challenge == null || _Challenge.ViewModelObject == null)
			return null;
		return (ChallengeViewModel) _Challenge.ViewModelObject;
	}

	[UFToggleGroup("Mentor"), UFRequireInstanceMethod("MentorChanged"), HideInInspector]public bool _BindMentor;
	[UFGroup("Mentor"), UFRequireInstanceMethod("GetMentorTwoWayValue"), HideInInspector]public bool _MentorIsTwoWay;

	public virtual void MentorChanged(String value) {}
	public virtual String GetMentorTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Capital"), UFRequireInstanceMethod("CapitalChanged"), HideInInspector]public bool _BindCapital;
	[UFGroup("Capital"), UFRequireInstanceMethod("GetCapitalTwoWayValue"), HideInInspector]public bool _CapitalIsTwoWay;

	public virtual void CapitalChanged(Decimal value) {}
	public virtual Decimal GetCapitalTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Time"), UFRequireInstanceMethod("TimeChanged"), HideInInspector]public bool _BindTime;
	[UFGroup("Time"), UFRequireInstanceMethod("GetTimeTwoWayValue"), HideInInspector]public bool _TimeIsTwoWay;

	public virtual void TimeChanged(Int32 value) {}
	public virtual Int32 GetTimeTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Commission"), UFRequireInstanceMethod("CommissionChanged"), HideInInspector]public bool _BindCommission;
	[UFGroup("Commission"), UFRequireInstanceMethod("GetCommissionTwoWayValue"), HideInInspector]public bool _CommissionIsTwoWay;

	public virtual void CommissionChanged(Single value) {}
	public virtual Single GetCommissionTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Goal"), UFRequireInstanceMethod("GoalChanged"), HideInInspector]public bool _BindGoal;
	[UFGroup("Goal"), UFRequireInstanceMethod("GetGoalTwoWayValue"), HideInInspector]public bool _GoalIsTwoWay;

	public virtual void GoalChanged(Int32 value) {}
	public virtual Int32 GetGoalTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Star2MinVal"), UFRequireInstanceMethod("Star2MinValChanged"), HideInInspector]public bool _BindStar2MinVal;
	[UFGroup("Star2MinVal"), UFRequireInstanceMethod("GetStar2MinValTwoWayValue"), HideInInspector]public bool _Star2MinValIsTwoWay;

	public virtual void Star2MinValChanged(Int32 value) {}
	public virtual Int32 GetStar2MinValTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Star3MinVal"), UFRequireInstanceMethod("Star3MinValChanged"), HideInInspector]public bool _BindStar3MinVal;
	[UFGroup("Star3MinVal"), UFRequireInstanceMethod("GetStar3MinValTwoWayValue"), HideInInspector]public bool _Star3MinValIsTwoWay;

	public virtual void Star3MinValChanged(Int32 value) {}
	public virtual Int32 GetStar3MinValTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("RemainsTradesCount"), UFRequireInstanceMethod("RemainsTradesCountChanged"), HideInInspector]public bool _BindRemainsTradesCount;
	[UFGroup("RemainsTradesCount"), UFRequireInstanceMethod("GetRemainsTradesCountTwoWayValue"), HideInInspector]public bool _RemainsTradesCountIsTwoWay;

	public virtual void RemainsTradesCountChanged(Int32 value) {}
	public virtual Int32 GetRemainsTradesCountTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("TutorialAvailable"), UFRequireInstanceMethod("TutorialAvailableChanged"), HideInInspector]public bool _BindTutorialAvailable;
	[UFGroup("TutorialAvailable"), UFRequireInstanceMethod("GetTutorialAvailableTwoWayValue"), HideInInspector]public bool _TutorialAvailableIsTwoWay;

	public virtual void TutorialAvailableChanged(Boolean value) {}
	public virtual Boolean GetTutorialAvailableTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Star"), UFRequireInstanceMethod("StarChanged"), HideInInspector]public bool _BindStar;
	[UFGroup("Star"), UFRequireInstanceMethod("GetStarTwoWayValue"), HideInInspector]public bool _StarIsTwoWay;

	public virtual void StarChanged(Int32 value) {}
	public virtual Int32 GetStarTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Status"), UFRequireInstanceMethod("StatusChanged"), HideInInspector]public bool _BindStatus;
	[UFGroup("Status"), UFRequireInstanceMethod("GetStatusTwoWayValue"), HideInInspector]public bool _StatusIsTwoWay;

	public virtual void StatusChanged(EntryStatus value) {}
	public virtual EntryStatus GetStatusTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("Id"), UFRequireInstanceMethod("IdChanged"), HideInInspector]public bool _BindId;
	[UFGroup("Id"), UFRequireInstanceMethod("GetIdTwoWayValue"), HideInInspector]public bool _IdIsTwoWay;

	public virtual void IdChanged(Int32 value) {}
	public virtual Int32 GetIdTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("HighestCapital"), UFRequireInstanceMethod("HighestCapitalChanged"), HideInInspector]public bool _BindHighestCapital;
	[UFGroup("HighestCapital"), UFRequireInstanceMethod("GetHighestCapitalTwoWayValue"), HideInInspector]public bool _HighestCapitalIsTwoWay;

	/// <summary>
	/// HighestCapital is bound as Int32 while Capital and InitCapital use Decimal; the generic
	/// argument in Bind has to match each model property's type for its lambda to compile.
	/// </summary>
	public virtual void HighestCapitalChanged(Int32 value) {}
	public virtual Int32 GetHighestCapitalTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("InitCapital"), UFRequireInstanceMethod("InitCapitalChanged"), HideInInspector]public bool _BindInitCapital;
	[UFGroup("InitCapital"), UFRequireInstanceMethod("GetInitCapitalTwoWayValue"), HideInInspector]public bool _InitCapitalIsTwoWay;

	public virtual void InitCapitalChanged(Decimal value) {}
	public virtual Decimal GetInitCapitalTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("MissionTimer"), UFRequireInstanceMethod("MissionTimerChanged"), HideInInspector]public bool _BindMissionTimer;
	[UFGroup("MissionTimer"), UFRequireInstanceMethod("GetMissionTimerTwoWayValue"), HideInInspector]public bool _MissionTimerIsTwoWay;

	public virtual void MissionTimerChanged(Single value) {}
	public virtual Single GetMissionTimerTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("CurrStars"), UFRequireInstanceMethod("CurrStarsChanged"), HideInInspector]public bool _BindCurrStars;
	[UFGroup("CurrStars"), UFRequireInstanceMethod("GetCurrStarsTwoWayValue"), HideInInspector]public bool _CurrStarsIsTwoWay;

	public virtual void CurrStarsChanged(Int32 value) {}
	public virtual Int32 GetCurrStarsTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("MentorIconName"), UFRequireInstanceMethod("MentorIconNameChanged"), HideInInspector]public bool _BindMentorIconName;
	[UFGroup("MentorIconName"), UFRequireInstanceMethod("GetMentorIconNameTwoWayValue"), HideInInspector]public bool _MentorIconNameIsTwoWay;

	public virtual void MentorIconNameChanged(String value) {}
	public virtual String GetMentorIconNameTwoWayValue() { throw new NotImplementedException(); }

	[UFToggleGroup("IsTreadeLimit"), UFRequireInstanceMethod("IsTreadeLimitChanged"), HideInInspector]public bool _BindIsTreadeLimit;
	[UFGroup("IsTreadeLimit"), UFRequireInstanceMethod("GetIsTreadeLimitTwoWayValue"), HideInInspector]public bool _IsTreadeLimitIsTwoWay;

	public virtual void IsTreadeLimitChanged(Boolean value) {}
	public virtual Boolean GetIsTreadeLimitTwoWayValue() { throw new NotImplementedException(); }

	/// <summary>
	/// This toggle has no required method because the add, remove and create hooks below are
	/// implemented in the base; _TradesSceneFirst and _TradesContainer adjust the collection
	/// binding in Bind.
	/// </summary>
	[UFToggleGroup("Trades"), HideInInspector]public bool _BindTrades;
	[UFGroup("Trades"), HideInInspector]public bool _TradesSceneFirst;
	[UFGroup("Trades"), HideInInspector]public Transform _TradesContainer;



	/// <summary>
	/// This list holds the child trade views, and TradesAdded and TradesRemoved keep it in step
	/// with the model's trades collection.
	/// </summary>
	[HideInInspector]public List<TradeViewBase> _TradesList;
	/// <summary>
	/// The binding's add handler casts with as, so an item that is not a TradeViewBase arrives here
	/// as null and is stored as null.
	/// </summary>
	public virtual void TradesAdded(TradeViewBase trade) { _TradesList.Add(trade); }
	/// <summary>
	/// The view is dropped from the list before its GameObject is destroyed, so the list no longer
	/// holds it once Destroy is called.
	/// </summary>
	public virtual void TradesRemoved(TradeViewBase trade) { _TradesList.Remove(trade); Destroy(trade.gameObject); }
	/// <summary>
	/// Override this to choose a prefab per trade; the base creates the default view for the model,
	/// and the collection binding's create handler calls it.
	/// </summary>
	public virtual ViewBase CreateTradesView(TradeViewModel trade) { return InstantiateView(trade); }

	/// <summary>
	/// These serialized fields are only starting values: InitializeViewModel copies them into the
	/// model, and nothing in this class writes them back when the model changes later.
	/// </summary>
	[UFGroup("View Model Properties"), HideInInspector]
	public MissionType _Type;
	[UFGroup("View Model Properties"), HideInInspector]
	public ChallengeViewBase _Challenge;
	[UFGroup("View Model Properties"), HideInInspector]
	public String _Mentor;
	[UFGroup("View Model Properties"), HideInInspector]
	public Decimal _Capital;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _Time;
	[UFGroup("View Model Properties"), HideInInspector]
	public Single _Commission;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _Goal;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _Star2MinVal;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _Star3MinVal;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _RemainsTradesCount;
	[UFGroup("View Model Properties"), HideInInspector]
	public Boolean _TutorialAvailable;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _Star;
	[UFGroup("View Model Properties"), HideInInspector]
	public EntryStatus _Status;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _Id;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _HighestCapital;
	[UFGroup("View Model Properties"), HideInInspector]
	public Decimal _InitCapital;
	[UFGroup("View Model Properties"), HideInInspector]
	public Single _MissionTimer;
	[UFGroup("View Model Properties"), HideInInspector]
	public Int32 _CurrStars;
	[UFGroup("View Model Properties"), HideInInspector]
	public String _MentorIconName;
	[UFGroup("View Model Properties"), HideInInspector]
	public Boolean _IsTreadeLimit;


	/// <summary>
	/// Bindings are attached one toggle at a time, and properties whose toggle is off stay unbound,
	/// so this class never invokes their hooks. Each lambda reads Mission when it is evaluated, so
	/// the model must be assigned by the time ViewBindings uses them.
	/// </summary>
	public override void Bind() {
		if (_BindType) {
			// Only the two-way branch passes the getter as a fourth argument, so the throwing base
			// getter matters only when the IsTwoWay flag is ticked.
			if (_TypeIsTwoWay)
				ViewBindings.BindProperty<MissionType>(this, () => Mission._TypeProperty, TypeChanged, GetTypeTwoWayValue);
			else
				ViewBindings.BindProperty<MissionType>(this, () => Mission._TypeProperty, TypeChanged);
		}
		// Every change to Challenge goes through ChallengeChanged, which creates or destroys the
		// nested view, so with this toggle off this class spawns no child challenge view.
		if (_BindChallenge) {
			if (_ChallengeIsTwoWay)
				ViewBindings.BindProperty<ChallengeViewModel>(this, () => Mission._ChallengeProperty, ChallengeChanged, GetChallengeTwoWayValue);
			else
				ViewBindings.BindProperty<ChallengeViewModel>(this, () => Mission._ChallengeProperty, ChallengeChanged);
		}
		if (_BindMentor) {
			if (_MentorIsTwoWay)
				ViewBindings.BindProperty<String>(this, () => Mission._MentorProperty, MentorChanged, GetMentorTwoWayValue);
			else
				ViewBindings.BindProperty<String>(this, () => Mission._MentorProperty, MentorChanged);
		}
		if (_BindCapital) {
			if (_CapitalIsTwoWay)
				ViewBindings.BindProperty<Decimal>(this, () => Mission._CapitalProperty, CapitalChanged, GetCapitalTwoWayValue);
			else
				ViewBindings.BindProperty<Decimal>(this, () => Mission._CapitalProperty, CapitalChanged);
		}
		if (_BindTime) {
			if (_TimeIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._TimeProperty, TimeChanged, GetTimeTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._TimeProperty, TimeChanged);
		}
		if (_BindCommission) {
			if (_CommissionIsTwoWay)
				ViewBindings.BindProperty<Single>(this, () => Mission._CommissionProperty, CommissionChanged, GetCommissionTwoWayValue);
			else
				ViewBindings.BindProperty<Single>(this, () => Mission._CommissionProperty, CommissionChanged);
		}
		if (_BindGoal) {
			if (_GoalIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._GoalProperty, GoalChanged, GetGoalTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._GoalProperty, GoalChanged);
		}
		if (_BindStar2MinVal) {
			if (_Star2MinValIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._Star2MinValProperty, Star2MinValChanged, GetStar2MinValTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._Star2MinValProperty, Star2MinValChanged);
		}
		if (_BindStar3MinVal) {
			if (_Star3MinValIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._Star3MinValProperty, Star3MinValChanged, GetStar3MinValTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._Star3MinValProperty, Star3MinValChanged);
		}
		if (_BindRemainsTradesCount) {
			if (_RemainsTradesCountIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._RemainsTradesCountProperty, RemainsTradesCountChanged, GetRemainsTradesCountTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._RemainsTradesCountProperty, RemainsTradesCountChanged);
		}
		if (_BindTutorialAvailable) {
			if (_TutorialAvailableIsTwoWay)
				ViewBindings.BindProperty<Boolean>(this, () => Mission._TutorialAvailableProperty, TutorialAvailableChanged, GetTutorialAvailableTwoWayValue);
			else
				ViewBindings.BindProperty<Boolean>(this, () => Mission._TutorialAvailableProperty, TutorialAvailableChanged);
		}
		if (_BindStar) {
			if (_StarIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._StarProperty, StarChanged, GetStarTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._StarProperty, StarChanged);
		}
		if (_BindStatus) {
			if (_StatusIsTwoWay)
				ViewBindings.BindProperty<EntryStatus>(this, () => Mission._StatusProperty, StatusChanged, GetStatusTwoWayValue);
			else
				ViewBindings.BindProperty<EntryStatus>(this, () => Mission._StatusProperty, StatusChanged);
		}
		if (_BindId) {
			if (_IdIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._IdProperty, IdChanged, GetIdTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._IdProperty, IdChanged);
		}
		if (_BindHighestCapital) {
			if (_HighestCapitalIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._HighestCapitalProperty, HighestCapitalChanged, GetHighestCapitalTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._HighestCapitalProperty, HighestCapitalChanged);
		}
		if (_BindInitCapital) {
			if (_InitCapitalIsTwoWay)
				ViewBindings.BindProperty<Decimal>(this, () => Mission._InitCapitalProperty, InitCapitalChanged, GetInitCapitalTwoWayValue);
			else
				ViewBindings.BindProperty<Decimal>(this, () => Mission._InitCapitalProperty, InitCapitalChanged);
		}
		if (_BindMissionTimer) {
			if (_MissionTimerIsTwoWay)
				ViewBindings.BindProperty<Single>(this, () => Mission._MissionTimerProperty, MissionTimerChanged, GetMissionTimerTwoWayValue);
			else
				ViewBindings.BindProperty<Single>(this, () => Mission._MissionTimerProperty, MissionTimerChanged);
		}
		if (_BindCurrStars) {
			if (_CurrStarsIsTwoWay)
				ViewBindings.BindProperty<Int32>(this, () => Mission._CurrStarsProperty, CurrStarsChanged, GetCurrStarsTwoWayValue);
			else
				ViewBindings.BindProperty<Int32>(this, () => Mission._CurrStarsProperty, CurrStarsChanged);
		}
		if (_BindMentorIconName) {
			if (_MentorIconNameIsTwoWay)
				ViewBindings.BindProperty<String>(this, () => Mission._MentorIconNameProperty, MentorIconNameChanged, GetMentorIconNameTwoWayValue);
			else
				ViewBindings.BindProperty<String>(this, () => Mission._MentorIconNameProperty, MentorIconNameChanged);
		}
		if (_BindIsTreadeLimit) {
			if (_IsTreadeLimitIsTwoWay)
				ViewBindings.BindProperty<Boolean>(this, () => Mission._IsTreadeLimitProperty, IsTreadeLimitChanged, GetIsTreadeLimitTwoWayValue);
			else
				ViewBindings.BindProperty<Boolean>(this, () => Mission._IsTreadeLimitProperty, IsTreadeLimitChanged);
		}

		// The collection binding is built in a chain: add, remove and create handlers route to the
		// virtual hooks above, with casts because the handlers receive base types.
		if (_BindTrades) {
			var tradesBindingGen = ViewBindings.BindToViewCollection(this, () => Mission._TradesProperty, false)
				.SetAddHandler((item) => this.TradesAdded(item as TradeViewBase))
				.SetRemoveHandler((item) => this.TradesRemoved(item as TradeViewBase))
				.SetCreateHandler((viewModel) => { return CreateTradesView(viewModel as TradeViewModel); });

			// The parent is set only when a container is assigned; otherwise the binding's own
			// default applies.
			if (_TradesContainer != null) tradesBindingGen.SetParent(_TradesContainer);

			// ViewFirst is requested only when the scene-first flag is ticked; otherwise this call
			// is skipped and the binding keeps its default behaviour.
			if (_TradesSceneFirst == true) tradesBindingGen.ViewFirst();
		}
	}

	/// <summary>
	/// The MissionController is resolved from the game's container and handed to RequestViewModel,
	/// so the controller has to be registered there before a model can be created this way.
	/// </summary>
	public override ViewModel CreateModel() { return RequestViewModel(GameManager.Container.Resolve<MissionController>()); }

	/// <summary>
	/// Each Execute method forwards to one command on the bound model through ExecuteCommand, so
	/// Mission must already be set; a null model fails when the command is read.
	/// </summary>
	public virtual void ExecuteCollectAllTrades() { ExecuteCommand(Mission.CollectAllTrades); }
	public virtual void ExecuteRetrun() { ExecuteCommand(Mission.Retrun); }
	public virtual void ExecuteGoToMission() { ExecuteCommand(Mission.GoToMission); }
	public virtual void ExecuteEndMission() { ExecuteCommand(Mission.EndMission); }
	public virtual void ExecuteReturnFromHibarnaet() { ExecuteCommand(Mission.ReturnFromHibarnaet); }

	protected override void InitializeViewModel(ViewModel viewModel)
	{
		// The cast is direct, so a model that is not a MissionViewModel throws here before any
		// field is copied.
		var currentModel = (MissionViewModel) viewModel;

		// The properties are copied in declaration order, one assignment each, and the trades
		// collection is not set here.
		currentModel.Type = this._Type;
		// The value comes from the child view, and as yields null if that view holds some other
		// model type, which leaves Challenge null just as a missing child view does.
		currentModel.Challenge = this._Challenge == null ? null : this._Challenge.ViewModelObject as ChallengeViewModel;
		currentModel.Mentor = this._Mentor;
		currentModel.Capital = this._Capital;
		currentModel.Time = this._Time;
		currentModel.Commission = this._Commission;
		currentModel.Goal = this._Goal;
		currentModel.Star2MinVal = this._Star2MinVal;
		currentModel.Star3MinVal = this._Star3MinVal;
		currentModel.RemainsTradesCount = this._RemainsTradesCount;
		currentModel.TutorialAvailable = this._TutorialAvailable;
		currentModel.Star = this._Star;
		currentModel.Status = this._Status;
		currentModel.Id = this._Id;
		currentModel.HighestCapital = this._HighestCapital;
		currentModel.InitCapital = this._InitCapital;
		currentModel.MissionTimer = this._MissionTimer;
		currentModel.CurrStars = this._CurrStars;
		currentModel.MentorIconName = this._MentorIconName;
		currentModel.IsTreadeLimit = this._IsTreadeLimit;
	}
}
