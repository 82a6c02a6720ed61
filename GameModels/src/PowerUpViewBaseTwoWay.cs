using System;

/// <summary>
/// The two-way getters of the power-up view. Each throws unless a subclass overrides it.
/// </summary>
public abstract partial class PowerUpViewBase : ViewBase
{
    public virtual PowerUpType GetTypeTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual int GetAmountTwoWayValue()
    {
        throw new NotImplementedException();
    }
}
