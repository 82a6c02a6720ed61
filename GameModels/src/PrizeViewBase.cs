/*
 * Connects a Unity view to a PrizeViewModel that holds id, type and prize-type strings plus
 * integer MinimumRequirment and Amount values. Bind reads paired Inspector flags to decide which
 * of the five properties reach their change methods, and whether each binding also gets a getter
 * for two-way use. CreateModel asks the PrizeController resolved from GameManager.Container for a
 * model, and InitializeViewModel seeds it from the serialized fields. Unlike the challenge, goal
 * and mentor bases in this document, IsMultiInstance returns false here.
 */
using System;
using UnityEngine;


public abstract class PrizeViewBase : ViewBase
{
    /// <summary>
    /// Enables the Id binding. The attribute strings name methods of this class, so renaming
    /// IdChanged or GetIdTwoWayValue means updating them too.
    /// </summary>
    [UFToggleGroup("Id")]
    [UFRequireInstanceMethod("IdChanged")]
    [HideInInspector]
    public bool _BindId;

    [UFGroup("Id")]
    [UFRequireInstanceMethod("GetIdTwoWayValue")]
    [HideInInspector]
    public bool _IdIsTwoWay;

    [HideInInspector]
    [UFRequireInstanceMethod("TypeChanged")]
    [UFToggleGroup("Type")]
    public bool _BindType;

    [UFRequireInstanceMethod("GetTypeTwoWayValue")]
    [UFGroup("Type")]
    [HideInInspector]
    public bool _TypeIsTwoWay;

    [HideInInspector]
    [UFRequireInstanceMethod("PrizeTypeChanged")]
    [UFToggleGroup("PrizeType")]
    public bool _BindPrizeType;

    [UFGroup("PrizeType")]
    [UFRequireInstanceMethod("GetPrizeTypeTwoWayValue")]
    [HideInInspector]
    public bool _PrizeTypeIsTwoWay;

    /// <summary>
    /// The misspelt MinimumRequirment matches the attribute strings, method names and model
    /// property used throughout, so changing the spelling in one place breaks that match.
    /// </summary>
    [UFRequireInstanceMethod("MinimumRequirmentChanged")]
    [HideInInspector]
    [UFToggleGroup("MinimumRequirment")]
    public bool _BindMinimumRequirment;

    [HideInInspector]
    [UFGroup("MinimumRequirment")]
    [UFRequireInstanceMethod("GetMinimumRequirmentTwoWayValue")]
    public bool _MinimumRequirmentIsTwoWay;

    [UFToggleGroup("Amount")]
    [UFRequireInstanceMethod("AmountChanged")]
    [HideInInspector]
    public bool _BindAmount;

    [UFRequireInstanceMethod("GetAmountTwoWayValue")]
    [HideInInspector]
    [UFGroup("Amount")]
    public bool _AmountIsTwoWay;

    /// <summary>
    /// Starting values copied into a new model by InitializeViewModel; nothing else in this class
    /// reads them.
    /// </summary>
    [UFGroup("View Model Properties")]
    [HideInInspector]
	public string _Id;

    [HideInInspector]
    [UFGroup("View Model Properties")]
	public string _Type;

    [HideInInspector]
    [UFGroup("View Model Properties")]
	public string _PrizeType;

    [UFGroup("View Model Properties")]
	[HideInInspector]
	public int _MinimumRequirment;

    [UFGroup("View Model Properties")]
	[HideInInspector]
	public int _Amount;



   

    public override Type ViewModelType
    {
        get
        {
            return typeof(PrizeViewModel);
        }
    }

    /// <summary>
    /// The only base view in this document that returns false here.
    /// </summary>
    public override bool IsMultiInstance
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Typed access to the shared ViewModelObject; setting Prize and setting ViewModelObject change
    /// the same state, and the getter throws InvalidCastException for a model of another type.
    /// </summary>
    public PrizeViewModel Prize
    {
        get
        {
            return (PrizeViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }

    public virtual void IdChanged(string value)
    {
    }

    /// <summary>
    /// Throws unless overridden. Bind passes it when _IdIsTwoWay is true, so that flag relies on a
    /// subclass override.
    /// </summary>
    public virtual string GetIdTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void TypeChanged(string value)
    {
    }

    public virtual string GetTypeTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void PrizeTypeChanged(string value)
    {
    }

    public virtual string GetPrizeTypeTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void MinimumRequirmentChanged(int value)
    {
    }

    /// <summary>
    /// The MinimumRequirment and Amount getters return int, matching their change methods, while
    /// the first three properties use string.
    /// </summary>
    public virtual int GetMinimumRequirmentTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void AmountChanged(int value)
    {
    }

    public virtual int GetAmountTwoWayValue()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The five blocks run in field order and do not depend on one another. In each, a true Bind
    /// flag with a false IsTwoWay flag gives a binding with only the change method, and a true
    /// IsTwoWay flag adds the getter.
    /// </summary>
    public override void Bind()
    {

        if (_BindId)
        {
            if (_IdIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Prize._IdProperty, IdChanged, GetIdTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Prize._IdProperty, IdChanged);
            }
        }

        if (_BindType)
        {
            if (_TypeIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Prize._TypeProperty, TypeChanged, GetTypeTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Prize._TypeProperty, TypeChanged);
            }
        }

        if (_BindPrizeType)
        {
            if (_PrizeTypeIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Prize._PrizeTypeProperty, PrizeTypeChanged, GetPrizeTypeTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Prize._PrizeTypeProperty, PrizeTypeChanged);
            }
        }

        if (_BindMinimumRequirment)
        {
            if (_MinimumRequirmentIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Prize._MinimumRequirmentProperty, MinimumRequirmentChanged, GetMinimumRequirmentTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Prize._MinimumRequirmentProperty, MinimumRequirmentChanged);
            }
        }

        if (_BindAmount)
        {
            if (_AmountIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Prize._AmountProperty, AmountChanged, GetAmountTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Prize._AmountProperty, AmountChanged);
            }
        }

    }

    public override ViewModel CreateModel()
    {
        // Needs a PrizeController registered in GameManager.Container, since the resolved
        // controller is what RequestViewModel receives.
        return RequestViewModel(GameManager.Container.Resolve<PrizeController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // The cast throws InvalidCastException if the model is not a PrizeViewModel; all five
        // values are then copied over unchanged.
        PrizeViewModel model = (PrizeViewModel)viewModel;
        model.Id = _Id;
        model.Type = _Type;
        model.PrizeType = _PrizeType;
        model.MinimumRequirment = _MinimumRequirment;
        model.Amount = _Amount;
    }

}
