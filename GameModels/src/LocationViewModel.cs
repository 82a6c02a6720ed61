using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Provides a model for the Diagram: "MarketMadness", representing a model in the View.
/// </summary>
[DiagramInfo("MarketMadness")]
public class LocationViewModel : ViewModel
{

    public readonly P<string> _NameProperty = new P<string>();
    public readonly P<bool> _IsUnlockedProperty = new P<bool>();
    public readonly P<bool> _HasOpenTradeProperty = new P<bool>();
    public readonly P<string> _TradCenterIdProperty = new P<string>();
    public readonly P<int> _ClientIconIdProperty = new P<int>();
    public readonly P<string> _SpecializeProperty = new P<string>();
    public readonly P<int> _MinimumStarsProperty = new P<int>();
    public readonly P<GameState> _RelevantGameStateProperty = new P<GameState>();
    public readonly P<string> _StarsStringProperty = new P<string>();
    public readonly ModelCollection<MissionViewModel> _MissionsProperty = new ModelCollection<MissionViewModel>();
    private ICommand _GoToLocation;
    /// <summary>
    /// Represents the model property: 'Name'.
    /// </summary>
    public virtual string Name
    {
        get { return this._NameProperty.Value; }
        set { this._NameProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'IsUnlocked'.
    /// </summary>
    public virtual bool IsUnlocked
    {
        get { return this._IsUnlockedProperty.Value; }
        set { this._IsUnlockedProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'HasOpenTrade'.
    /// </summary>
    public virtual bool HasOpenTrade
    {
        get { return this._HasOpenTradeProperty.Value; }
        set { this._HasOpenTradeProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'TradCenterId'.
    /// </summary>
    public virtual string TradCenterId
    {
        get { return this._TradCenterIdProperty.Value; }
        set { this._TradCenterIdProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'ClientIconId'.
    /// </summary>
    public virtual int ClientIconId
    {
        get { return this._ClientIconIdProperty.Value; }
        set { this._ClientIconIdProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'Specialize'.
    /// </summary>
    public virtual string Specialize
    {
        get { return this._SpecializeProperty.Value; }
        set { this._SpecializeProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'MinimumStars'.
    /// </summary>
    public virtual int MinimumStars
    {
        get { return this._MinimumStarsProperty.Value; }
        set { this._MinimumStarsProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'RelevantGameState'.
    /// </summary>
    public virtual GameState RelevantGameState
    {
        get { return this._RelevantGameStateProperty.Value; }
        set { this._RelevantGameStateProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'StarsString'.
    /// </summary>
    public virtual string StarsString
    {
        get { return this._StarsStringProperty.Value; }
        set { this._StarsStringProperty.Value = value; }
    }

    /// <summary>
    /// Represents the model property: 'Missions'.
    /// </summary>
    public virtual ICollection<MissionViewModel> Missions
    {
        get { return this._MissionsProperty; }
        // The setter copies the given items into the collection's value; null throws.
        set { this._MissionsProperty.Value = value.ToList(); }
    }

    /// <summary>
    /// Represents the model property: 'GoToLocation'.
    /// </summary>
    public virtual ICommand GoToLocation
    {
        get { return _GoToLocation; }
        set { _GoToLocation = value; }
    }


    /// <summary>
    /// CanUnlock, NumberMissionToUnlock, NameInStore and BonusWhenOpened are plain properties, so
    /// changes to them raise no notifications.
    /// </summary>
    public bool CanUnlock { get; set; }

    public int? NumberMissionToUnlock { get; set; }

    public string NameInStore { get; set; }

    public int BonusWhenOpened { get; set; }

    public string Code { get; set; }

    public int TotalMissionNumber { get; set; }

    public int CurrentMissionNumber { get; set; }

    public MentorViewModel Mentor { get; set; }
}
