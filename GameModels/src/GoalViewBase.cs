/*
 * Connects a Unity view to a GoalViewModel that holds three integer star values. Bind reads
 * Inspector flags to decide which star properties reach their change methods and whether each
 * binding also gets a getter for two-way use. CreateModel requests a model through the
 * GoalController resolved from GameManager.Container, and InitializeViewModel fills it from the
 * serialized star fields.
 */
using System;
using UnityEngine;


public abstract class GoalViewBase : ViewBase
{
    /// <summary>
    /// Enables the Star1Value binding; the attribute strings name methods of this class and must
    /// follow any rename.
    /// </summary>
    [HideInInspector]
    [UFRequireInstanceMethod("Star1ValueChanged")]
    [UFToggleGroup("Star1Value")]
    public bool _BindStar1Value;

	[UFGroup("Star1Value")]
	[UFRequireInstanceMethod("GetStar1ValueTwoWayValue")]
	[HideInInspector]
    public bool _Star1ValueIsTwoWay;

	
	
	[HideInInspector]
    [UFToggleGroup("Star2Value")]
    [UFRequireInstanceMethod("Star2ValueChanged")]
    public bool _BindStar2Value;

	[UFGroup("Star2Value")]
	[UFRequireInstanceMethod("GetStar2ValueTwoWayValue")]
	[HideInInspector]
    public bool _Star2ValueIsTwoWay;



	
	[HideInInspector]
	[UFRequireInstanceMethod("Star3ValueChanged")]
	[UFToggleGroup("Star3Value")]
	public bool _BindStar3Value;
	

	[UFGroup("Star3Value")]
	[HideInInspector]
	[UFRequireInstanceMethod("GetStar3ValueTwoWayValue")]
	public bool _Star3ValueIsTwoWay;
	
	
	
	/// <summary>
	/// Starting star values copied into the model by InitializeViewModel; in this class nothing
	/// else reads them.
	/// </summary>
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public int _Star1Value;
	
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public int _Star2Value;
	
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public int _Star3Value;




   

    public override Type ViewModelType
    {
        get
        {
            return typeof(GoalViewModel);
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
    /// Typed access to the shared ViewModelObject; the getter throws InvalidCastException when the
    /// model is not a GoalViewModel.
    /// </summary>
    public GoalViewModel Goal
    {
        get
        {
            return (GoalViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }

    public virtual void Star1ValueChanged(int value)
    {
    }

    /// <summary>
    /// Throws unless overridden. Bind passes it when _Star1ValueIsTwoWay is set, so that flag
    /// relies on a subclass override, as do the Star2 and Star3 getters.
    /// </summary>
    public virtual int GetStar1ValueTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void Star2ValueChanged(int value)
    {
    }

    public virtual int GetStar2ValueTwoWayValue()
    {
        throw new NotImplementedException();
    }

	
	public virtual void Star3ValueChanged(int value)
	{
	}
	
	public virtual int GetStar3ValueTwoWayValue()
	{
		throw new NotImplementedException();
	}

	
	
    /// <summary>
    /// The three blocks are independent, so any mix of flags is allowed. Each passes a lambda,
    /// which reads Goal when the binding evaluates it rather than at this call.
    /// </summary>
    public override void Bind()
    {

        if (_BindStar1Value)
        {
            if (_Star1ValueIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Goal._Star1ValueProperty, Star1ValueChanged, GetStar1ValueTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Goal._Star1ValueProperty, Star1ValueChanged);
            }
        }

        if (_BindStar2Value)
        {
            if (_Star2ValueIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Goal._Star2ValueProperty, Star2ValueChanged, GetStar2ValueTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Goal._Star2ValueProperty, Star2ValueChanged);
            }
        }
		
		
        if (_BindStar3Value)
        {
            if (_Star3ValueIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Goal._Star3ValueProperty, Star3ValueChanged, GetStar3ValueTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Goal._Star3ValueProperty, Star3ValueChanged);
            }
        }
		

		
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<GoalController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // The cast throws InvalidCastException if the framework passes a model that is not a
        // GoalViewModel.
        GoalViewModel model = (GoalViewModel)viewModel;
        model.Star1Value = _Star1Value;
        model.Star2Value = _Star2Value;
        model.Star3Value = _Star3Value;
    }

}
