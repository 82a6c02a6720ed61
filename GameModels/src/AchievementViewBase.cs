/*
 * Base for views that display an AchievementViewModel. In Bind, the inspector flags decide which
 * of the three properties (AssetType, WinCount, AchievementLevelKey) get wired to their virtual
 * change handlers, and whether each one also passes a getter for the reverse direction.
 * CreateModel asks for a model through the AchievementController resolved from
 * GameManager.Container, and InitializeViewModel then seeds that model from the cached inspector
 * values. Subclasses override the empty change handlers to react to updates, and override a getter
 * whenever its two-way flag is on.
 */
using System;
using UnityEngine;

public abstract class AchievementViewBase : ViewBase {
    /// <summary>
    /// Each _Bind flag and its _IsTwoWay partner form a pair: the first turns the binding on in
    /// Bind, and the second is only read when the first is true.
    /// </summary>
    [HideInInspector]
    [UFToggleGroup("AssetType")]
    [UFRequireInstanceMethod("AssetTypeChanged")]
    public bool _BindAssetType = false;
    
    [HideInInspector]
    [UFGroup("AssetType")]
    [UFRequireInstanceMethod("GetAssetTypeTwoWayValue")]
    public bool _AssetTypeIsTwoWay = false;
    
    [HideInInspector]
    [UFToggleGroup("WinCount")]
    [UFRequireInstanceMethod("WinCountChanged")]
    public bool _BindWinCount = false;
    
    [HideInInspector]
    [UFGroup("WinCount")]
    [UFRequireInstanceMethod("GetWinCountTwoWayValue")]
    public bool _WinCountIsTwoWay = false;
    
    [HideInInspector]
    [UFToggleGroup("AchievementLevelKey")]
    [UFRequireInstanceMethod("AchievementLevelKeyChanged")]
    public bool _BindAchievementLevelKey = false;
    
    [HideInInspector]
    [UFGroup("AchievementLevelKey")]
    [UFRequireInstanceMethod("GetAchievementLevelKeyTwoWayValue")]
    public bool _AchievementLevelKeyIsTwoWay = false;

    // Cached view model properties.
    [HideInInspector] [UFGroup("View Model Properties")] public string _AssetType = default(string);
    [HideInInspector] [UFGroup("View Model Properties")] public int _WinCount = default(int);
    [HideInInspector] [UFGroup("View Model Properties")] public string _AchievementLevelKey = default(string);

    // Public view model type property.
    public override Type ViewModelType { get { return typeof(AchievementViewModel); } }

    // Enable multi instance views for this type.
    public override bool IsMultiInstance { get { return true; } }

    // A strongly typed view model property.
    public AchievementViewModel Achievement {
        // This is a hard cast, so a model of another type in ViewModelObject throws
        // InvalidCastException here instead of returning null.
        get { return (AchievementViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    /// <summary>
    /// Empty by default; Bind passes it as the change callback when _BindAssetType is set.
    /// </summary>
    public virtual void AssetTypeChanged(string value) {}

    public virtual string GetAssetTypeTwoWayValue() {
        // Bind passes this method as the getter when _AssetTypeIsTwoWay is on, so a subclass that
        // enables that flag must override it; the same holds for the other two getters.
        throw new NotImplementedException();
    }

    public virtual void WinCountChanged(int value) {}

    public virtual int GetWinCountTwoWayValue() {
        throw new NotImplementedException();
    }

    public virtual void AchievementLevelKeyChanged(string value) {}

    public virtual string GetAchievementLevelKeyTwoWayValue() {
        throw new NotImplementedException();
    }

    public override void Bind() {
        if (_BindAssetType) {
            if (_AssetTypeIsTwoWay) ViewBindings.BindProperty(this, () => Achievement._AssetTypeProperty, AssetTypeChanged, GetAssetTypeTwoWayValue);
            else ViewBindings.BindProperty(this, () => Achievement._AssetTypeProperty, AssetTypeChanged);
        }
        if (_BindWinCount) {
            if (_WinCountIsTwoWay) ViewBindings.BindProperty(this, () => Achievement._WinCountProperty, WinCountChanged, GetWinCountTwoWayValue);
            else ViewBindings.BindProperty(this, () => Achievement._WinCountProperty, WinCountChanged);
        }
        if (_BindAchievementLevelKey) {
            if (_AchievementLevelKeyIsTwoWay) ViewBindings.BindProperty(this, () => Achievement._AchievementLevelKeyProperty, AchievementLevelKeyChanged, GetAchievementLevelKeyTwoWayValue);
            else ViewBindings.BindProperty(this, () => Achievement._AchievementLevelKeyProperty, AchievementLevelKeyChanged);
        }
    }

    public override ViewModel CreateModel() { return RequestViewModel(GameManager.Container.Resolve<AchievementController>()); }

    protected override void InitializeViewModel(ViewModel viewModel) {
        var vm = (AchievementViewModel)viewModel;
        vm.AssetType = _AssetType;
        vm.WinCount = _WinCount;
        // Copies the inspector values, so a view with _WinCount set to 3 gives its new model a
        // WinCount of 3.
        vm.AchievementLevelKey = _AchievementLevelKey;
    }
}
