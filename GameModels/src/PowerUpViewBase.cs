/*
 * A Unity view for one power-up view model, binding its type and amount to the virtual TypeChanged
 * and AmountChanged hooks when the inspector toggles allow it. CreateModel asks the
 * PowerUpController from the GameManager container for the view model, InitializeViewModel seeds
 * it with the inspector's type and amount, and the Execute methods forward button actions to the
 * view model's commands.
 */
using System;
using UnityEngine;

public abstract partial class PowerUpViewBase : ViewBase
{
    [HideInInspector]
    [UFRequireInstanceMethod("TypeChanged")]
    [UFToggleGroup("Type")]
    public bool _BindType;

    [UFGroup("Type")]
    [UFRequireInstanceMethod("GetTypeTwoWayValue")]
    [HideInInspector]
    public bool _TypeIsTwoWay;

    [HideInInspector]
    [UFRequireInstanceMethod("AmountChanged")]
    [UFToggleGroup("Amount")]
    public bool _BindAmount;

    [UFGroup("Amount")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetAmountTwoWayValue")]
    public bool _AmountIsTwoWay;

    /// <summary>
    /// Inspector defaults copied into the view model by InitializeViewModel.
    /// </summary>
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public PowerUpType _Type;

    [UFGroup("View Model Properties")]
    [HideInInspector]
    public int _Amount;

    public override Type ViewModelType
    {
        get
        {
            return typeof(PowerUpViewModel);
        }
    }

    /// <summary>
    /// True lets several power-up views exist at once, unlike the single game view.
    /// </summary>
    public override bool IsMultiInstance
    {
        get
        {
            return true;
        }
    }

    public PowerUpViewModel PowerUp
    {
        get
        {
            return (PowerUpViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses; they run only if Bind registered them.
    /// </summary>
    public virtual void TypeChanged(PowerUpType value){
        
    }

    public virtual void AmountChanged(int value){
        
    }

    /// <summary>
    /// A property is bound only when its _Bind flag is set; the two-way form also hands the binding
    /// a getter for reading the view's value back.
    /// </summary>
    public override void Bind()
    {
        if (_BindType)
        {
            if (_TypeIsTwoWay)
            {
                ViewBindings.BindProperty<PowerUpType>(this, () => PowerUp._TypeProperty, TypeChanged, GetTypeTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty<PowerUpType>(this, () => PowerUp._TypeProperty, TypeChanged);
            }
        }

        if (_BindAmount)
        {
            if (_AmountIsTwoWay)
            {
                ViewBindings.BindProperty<int>(this, () => PowerUp._AmountProperty, AmountChanged, GetAmountTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty<int>(this, () => PowerUp._AmountProperty, AmountChanged);
            }
        }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<PowerUpController>());
    }

    /// <summary>
    /// Both commands go through ExecuteCommand on the bound PowerUp view model.
    /// </summary>
    public virtual void ExecuteUsePowerUP()
    {
        ExecuteCommand(PowerUp.UsePowerUP);
    }

    public virtual void ExecuteAddPowerUp()
    {
        ExecuteCommand(PowerUp.AddPowerUp);
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        PowerUpViewModel powerUpViewModel = (PowerUpViewModel)viewModel;
        powerUpViewModel.Type = _Type;
        powerUpViewModel.Amount = _Amount;
    }
}
