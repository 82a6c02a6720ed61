/*
 * Base for the single-instance view of an ArenaViewModel, which owns one child MissionViewBase.
 * When _BindMission is on, Bind routes Mission changes to MissionChanged, which creates the child
 * view from _MissionPrefab or from the model alone. With the two-way flag on, the binding also
 * reads the model back from that child. InitializeViewModel seeds the new model from whichever
 * child view is already assigned.
 */
using System;
using UnityEngine;

public abstract class ArenaViewBase : ViewBase {
    [HideInInspector]
    [UFToggleGroup("Mission")]
    public bool _BindMission = false;
    
    [HideInInspector]
    [UFGroup("Mission")]
    [UFRequireInstanceMethod("GetMissionTwoWayValue")]
    public bool _MissionIsTwoWay = false;
    
    [HideInInspector]
    [UFGroup("Mission")]
    public GameObject _MissionPrefab;

    // Cached view model properties.
    [HideInInspector] [UFGroup("View Model Properties")] public MissionViewBase _Mission = null;

    // Public view model type property.
    public override Type ViewModelType { get { return typeof(ArenaViewModel); } }

    // Disable multi instance views for this type.
    public override bool IsMultiInstance { get { return false; } }

    // A strongly typed view model property.
    public ArenaViewModel Arena {
        get { return (ArenaViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public virtual void MissionChanged(MissionViewModel value) {
        // A null model clears the child: its GameObject is destroyed and no new view is created.
        if (value == null && _Mission != null) Destroy(_Mission.gameObject);
        if (value == null) return;
        // Without a prefab, InstantiateView is given only the model; otherwise the prefab is used
        // as the template.
        if (_MissionPrefab == null) _Mission = (MissionViewBase)InstantiateView(value);
        else _Mission = (MissionViewBase)InstantiateView(_MissionPrefab, value);
    }

    public virtual MissionViewModel GetMissionTwoWayValue() {
        // Returns null when no child view exists or when the child has no model yet.
        if (_Mission == null || _Mission.ViewModelObject == null) return null;
        return (MissionViewModel)_Mission.ViewModelObject;
    }

    public override void Bind() {
        if (_BindMission) {
            if (_MissionIsTwoWay) ViewBindings.BindProperty(this, () => Arena._MissionProperty, MissionChanged, GetMissionTwoWayValue);
            else ViewBindings.BindProperty(this, () => Arena._MissionProperty, MissionChanged);
        }
    }

    public override ViewModel CreateModel() { return RequestViewModel(GameManager.Container.Resolve<ArenaController>()); }

    /// <summary>
    /// Forwards the string argument with the Arena's AssetChange command.
    /// </summary>
    public virtual void ExecuteAssetChange(String arg) { ExecuteCommand(Arena.AssetChange, arg); }

    protected override void InitializeViewModel(ViewModel viewModel) {
        var vm = (ArenaViewModel)viewModel;
        vm.Mission = _Mission == null ? null : _Mission.ViewModelObject as MissionViewModel;
    }
}
