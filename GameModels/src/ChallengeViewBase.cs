/*
 * Connects a Unity view to a ChallengeViewModel that holds capital, time and commission strings
 * and a goal sub-model. Bind uses Inspector flags to choose which model properties feed the
 * per-property change methods, and whether a getter is also passed for two-way binding.
 * CreateModel gets a model through the ChallengeController resolved from GameManager.Container.
 * InitializeViewModel then seeds that model from the serialized fields, taking the goal from a
 * child goal view that GoalChanged and GetGoalTwoWayValue keep in step.
 */
using System;
using UnityEngine;


public abstract class ChallengeViewBase : ViewBase
{
    /// <summary>
    /// Each Bind flag turns on one property binding, and its IsTwoWay partner is only read when
    /// that flag is true. The attribute strings must match method names in this class, so renaming
    /// a change method or getter means updating them too.
    /// </summary>
    [HideInInspector]
    [UFToggleGroup("Capital")]
    [UFRequireInstanceMethod("CapitalChanged")]
    public bool _BindCapital;

    [UFGroup("Capital")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetCapitalTwoWayValue")]
    public bool _CapitalIsTwoWay;

    [HideInInspector]
    [UFRequireInstanceMethod("TimeChanged")]
    [UFToggleGroup("Time")]
    public bool _BindTime;

    [HideInInspector]
    [UFGroup("Time")]
    [UFRequireInstanceMethod("GetTimeTwoWayValue")]
    public bool _TimeIsTwoWay;

    [HideInInspector]
    [UFToggleGroup("Commission")]
    [UFRequireInstanceMethod("CommissionChanged")]
    public bool _BindCommission;

    [UFGroup("Commission")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetCommissionTwoWayValue")]
    public bool _CommissionIsTwoWay;

    [UFToggleGroup("Goal")]
    [HideInInspector]
    public bool _BindGoal;

    [UFGroup("Goal")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetGoalTwoWayValue")]
    public bool _GoalIsTwoWay;

	/// <summary>
	/// Optional prefab for the child goal view; when it is null, GoalChanged creates the view with
	/// InstantiateView(value) alone.
	/// </summary>
	[HideInInspector]
    [UFGroup("Goal")]
    public GameObject _GoalPrefab;

	/// <summary>
	/// Starting values that InitializeViewModel copies into a new model; in this class nothing else
	/// reads them.
	/// </summary>
	[HideInInspector]
    [UFGroup("View Model Properties")]
	public string _Capital;

    [UFGroup("View Model Properties")]
	[HideInInspector]
	public string _Time;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public string _Commission;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public GoalViewBase _Goal;


   

    public override Type ViewModelType
    {
        get
        {
            return typeof(ChallengeViewModel);
        }
    }

    public override bool IsMultiInstance
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Typed access to the shared ViewModelObject; a model of another type makes the getter throw
    /// InvalidCastException.
    /// </summary>
    public ChallengeViewModel Challenge
    {
        get
        {
            return (ChallengeViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }

    public virtual void CapitalChanged(string value)
    {
    }

    /// <summary>
    /// Throws unless overridden. Bind hands it to the binding when _CapitalIsTwoWay is set, so a
    /// subclass that turns that flag on must override it; the Time and Commission getters follow
    /// the same rule.
    /// </summary>
    public virtual string GetCapitalTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void TimeChanged(string value)
    {
    }

    public virtual string GetTimeTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void CommissionChanged(string value)
    {
    }

    public virtual string GetCommissionTwoWayValue()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// If value is null and a child exists, the child's GameObject is destroyed. A new goal view is
    /// then made for value, from _GoalPrefab when one is set, and stored in _Goal.
    /// </summary>
    public virtual void GoalChanged(GoalViewModel value)
    {
		if (value == null && _Goal != null) Destroy (_Goal.gameObject);
		if (_GoalPrefab == null)
			_Goal = (GoalViewBase)InstantiateView (value);
		else
			_Goal = (GoalViewBase)InstantiateView (_GoalPrefab, value);
    }

    public virtual GoalViewModel GetGoalTwoWayValue()
    {
		if (_Goal == null || (_Goal != null && _Goal.ViewModelObject == null)) return null;
		return (GoalViewModel)_Goal.ViewModelObject;
    }

    /// <summary>
    /// Each property goes in as a lambda, so Challenge is read when the binding evaluates it, not
    /// once here. The two-way branches differ only in also passing the getter.
    /// </summary>
    public override void Bind()
    {

        if (_BindCapital)
        {
            if (_CapitalIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Challenge._CapitalProperty, CapitalChanged, GetCapitalTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Challenge._CapitalProperty, CapitalChanged);
            }
        }

        if (_BindTime)
        {
            if (_TimeIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Challenge._TimeProperty, TimeChanged, GetTimeTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Challenge._TimeProperty, TimeChanged);
            }
        }

        if (_BindCommission)
        {
            if (_CommissionIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Challenge._CommissionProperty, CommissionChanged, GetCommissionTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Challenge._CommissionProperty, CommissionChanged);
            }
        }

        if (_BindGoal)
        {
            if (_GoalIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Challenge._GoalProperty, GoalChanged, GetGoalTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Challenge._GoalProperty, GoalChanged);
            }
        }

    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<ChallengeController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        ChallengeViewModel model = (ChallengeViewModel)viewModel;
        model.Capital = _Capital;
        model.Time = _Time;
        model.Commission = _Commission;
		// Uses as rather than a cast, so a child whose model is missing or of another type leaves
		// Goal null instead of throwing.
		model.Goal = _Goal == null? null: _Goal.ViewModelObject as GoalViewModel;
    }

}
