using System;

/// <summary>
/// The two-way getters of the game view for its simple properties. Each throws unless a subclass
/// overrides it.
/// </summary>
public abstract partial class MarketMadnessGameViewBase : ViewBase
{
    public virtual RunningGameState GetRunningGameStateTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual bool GetIsReadeyTwoWayValue()
    {
        throw new NotImplementedException();
    }
}
