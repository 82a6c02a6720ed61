/*
 * Base for the single-instance main menu view of a MarketMadnessMainMenuViewModel. Bind sets up to
 * three bindings from the inspector flags. The Player property spawns or destroys a child
 * PlayerViewBase, the IsReady flag is handed to an overridable handler, and the Locations
 * collection uses add, remove and create handlers that keep _LocationsList in step with the child
 * LocationViewBase views. A BackEndSync component is held as a child reference and is looked up on
 * the same GameObject when it is not assigned. ExecutePlay sends the Play command, and
 * InitializeViewModel seeds a new model from the cached player view and _IsReady.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class MarketMadnessMainMenuViewBase : ViewBase {
    [SerializeField] private BackEndSync _BackEndSync;

    [HideInInspector]
    [UFToggleGroup("Player")]
    public bool _BindPlayer = false;
    
    [HideInInspector]
    [UFGroup("Player")]
    [UFRequireInstanceMethod("GetPlayerTwoWayValue")]
    public bool _PlayerIsTwoWay = false;
    
    [HideInInspector]
    [UFGroup("Player")]
    public GameObject _PlayerPrefab;
    
    [HideInInspector]
    [UFToggleGroup("IsReady")]
    [UFRequireInstanceMethod("IsReadyChanged")]
    public bool _BindIsReady = false;
    
    [HideInInspector]
    [UFGroup("IsReady")]
    [UFRequireInstanceMethod("GetIsReadyTwoWayValue")]
    public bool _IsReadyIsTwoWay = false;
    
    [HideInInspector]
    [UFToggleGroup("Locations")]
    public bool _BindLocations = false;
    
    /// <summary>
    /// Tracks the location views that are currently bound: LocationsAdded appends to it and
    /// LocationsRemoved removes from it, so it has to be a non-null list before the collection
    /// binding fires.
    /// </summary>
    [HideInInspector]
    public List<LocationViewBase> _LocationsList;
    
    [HideInInspector]
    [UFGroup("Locations")]
    public bool _LocationsSceneFirst = false;
    
    [HideInInspector]
    [UFGroup("Locations")]
    public Transform _LocationsContainer;

    // Cached view model properties.
    [HideInInspector] [UFGroup("View Model Properties")] public PlayerViewBase _Player = null;
    [HideInInspector] [UFGroup("View Model Properties")] public bool _IsReady = false;

    // Public view model type property.
    public override Type ViewModelType { get { return typeof(MarketMadnessMainMenuViewModel); } }

    // Child reference.
    public virtual BackEndSync BackEndSync {
        // The first GetComponent result is stored in _BackEndSync, so later reads skip the lookup.
        get { return _BackEndSync ?? (_BackEndSync = GetComponent<BackEndSync>()); }
        set { _BackEndSync = value; }
    }

    // Disable multi instance views for this type.
    public override bool IsMultiInstance { get { return false; } }

    // A strongly typed view model property.
    public MarketMadnessMainMenuViewModel MarketMadnessMainMenu {
        get { return (MarketMadnessMainMenuViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public virtual void PlayerChanged(PlayerViewModel value) {
        // When the model becomes null, the existing player view's GameObject is destroyed; a
        // non-null model spawns a player view, using _PlayerPrefab if it is set.
        if (value == null && _Player != null) Destroy(_Player.gameObject);
        if (value == null) return;
        if (_PlayerPrefab == null) _Player = (PlayerViewBase)InstantiateView(value);
        else _Player = (PlayerViewBase)InstantiateView(_PlayerPrefab, value);
    }

    public virtual PlayerViewModel GetPlayerTwoWayValue() {
        if (_Player == null || _Player.ViewModelObject == null) return null;
        return (PlayerViewModel)_Player.ViewModelObject;
    }

    public virtual void IsReadyChanged(bool value) {}

    public virtual bool GetIsReadyTwoWayValue() {
        throw new NotImplementedException();
    }

    public virtual void LocationsAdded(LocationViewBase location) {
        _LocationsList.Add(location);
    }

    public virtual void LocationsRemoved(LocationViewBase location) {
        _LocationsList.Remove(location);
        // Removing the view from the list alone would leave it in the scene, so its GameObject is
        // destroyed as well.
        Destroy(location.gameObject);
    }

    // Indicate view type to use for view model object.
    public virtual ViewBase CreateLocationsView(LocationViewModel location) {
        // Called by the collection binding's create handler; override it to pick a different view
        // for a location model.
        return InstantiateView(location);
    }

    public override void Bind() {
        if (_BindPlayer) {
            if (_PlayerIsTwoWay) ViewBindings.BindProperty(this, () => MarketMadnessMainMenu._PlayerProperty, PlayerChanged, GetPlayerTwoWayValue);
            else ViewBindings.BindProperty(this, () => MarketMadnessMainMenu._PlayerProperty, PlayerChanged);
        }
        if (_BindIsReady) {
            if (_IsReadyIsTwoWay) ViewBindings.BindProperty(this, () => MarketMadnessMainMenu._IsReadyProperty, IsReadyChanged, GetIsReadyTwoWayValue);
            else ViewBindings.BindProperty(this, () => MarketMadnessMainMenu._IsReadyProperty, IsReadyChanged);
        }
        if (_BindLocations) {
            // Each handler casts with "as", so an item of another type reaches the handler as
            // null.
            var locationsBinding = ViewBindings.BindToViewCollection(this, () => MarketMadnessMainMenu._LocationsProperty, false);
            locationsBinding.SetAddHandler((item) => LocationsAdded(item as LocationViewBase));
            locationsBinding.SetRemoveHandler((item) => LocationsRemoved(item as LocationViewBase));
            locationsBinding.SetCreateHandler((viewModel) => CreateLocationsView(viewModel as LocationViewModel));
            // When no container is assigned, SetParent is not called at all.
            if (_LocationsContainer != null) {
                locationsBinding.SetParent(_LocationsContainer);
            }
            if (_LocationsSceneFirst) locationsBinding.ViewFirst();
        }
    }

    public override ViewModel CreateModel() { return RequestViewModel(GameManager.Container.Resolve<MarketMadnessMainMenuController>()); }

    public virtual void ExecutePlay() { ExecuteCommand(MarketMadnessMainMenu.Play); }

    protected override void InitializeViewModel(ViewModel viewModel) {
        var vm = (MarketMadnessMainMenuViewModel)viewModel;
        // Takes the model from an already-assigned player view; "as" yields null if that view
        // holds a model of another type.
        vm.Player = _Player == null ? null : _Player.ViewModelObject as PlayerViewModel;
        vm.IsReady = _IsReady;
    }
}
