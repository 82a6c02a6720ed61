/*
 * A Unity view that mirrors a single game view model onto the scene, keeping player and arena
 * child views, running state, the readiness flag and a collection of location views in step with
 * it. Bind wires each view-model property only when its inspector toggle is set, and routes
 * changes to the virtual Changed and TwoWay methods that subclasses override. Location views are
 * created, parented, tracked in a list and destroyed through handlers on a collection binding.
 * CreateModel obtains the view model from a controller resolved from the GameManager container,
 * and InitializeViewModel seeds it from the inspector fields and the child views' view models.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract partial class MarketMadnessGameViewBase : ViewBase
{
    /// <summary>
    /// Backing field for the GameDataSync property; it may be set in the inspector or filled on
    /// first read.
    /// </summary>
    [SerializeField]
    private GameDataSync _GameDataSync;

    [UFToggleGroup("Player")]
    [HideInInspector]
    public bool _BindPlayer;

    [UFGroup("Player")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetPlayerTwoWayValue")]
    public bool _PlayerIsTwoWay;

    [HideInInspector]
    [UFGroup("Player")]
    public GameObject _PlayerPrefab;

    [UFToggleGroup("RunningGameState")]
    [HideInInspector]
    [UFRequireInstanceMethod("RunningGameStateChanged")]
    public bool _BindRunningGameState;

    [UFGroup("RunningGameState")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetRunningGameStateTwoWayValue")]
    public bool _RunningGameStateIsTwoWay;

    [HideInInspector]
    [UFRequireInstanceMethod("IsReadeyChanged")]
    [UFToggleGroup("IsReadey")]
    public bool _BindIsReadey;

    [UFRequireInstanceMethod("GetIsReadeyTwoWayValue")]
    [UFGroup("IsReadey")]
    [HideInInspector]
    public bool _IsReadeyIsTwoWay;

    [UFToggleGroup("Arena")]
    [HideInInspector]
    public bool _BindArena;

    [HideInInspector]
    [UFRequireInstanceMethod("GetArenaTwoWayValue")]
    [UFGroup("Arena")]
    public bool _ArenaIsTwoWay;

    [HideInInspector]
    [UFGroup("Arena")]
    public GameObject _ArenaPrefab;

    [UFToggleGroup("Locations")]
    [HideInInspector]
    public bool _BindLocations;

    /// <summary>
    /// Location views currently shown, kept in step by LocationsAdded and LocationsRemoved.
    /// </summary>
    [HideInInspector]
    public List<LocationViewBase> _LocationsList;
    /// <summary>
    /// When set, Bind calls ViewFirst on the location collection binding.
    /// </summary>
    [UFGroup("Locations")]
    [HideInInspector]
    public bool _LocationsSceneFirst;

    /// <summary>
    /// When not null, Bind makes it the parent of created location views.
    /// </summary>
    [UFGroup("Locations")]
    [HideInInspector]
    public Transform _LocationsContainer;

    /// <summary>
    /// Inspector values below are copied into the view model by InitializeViewModel; Player and
    /// Arena contribute their own view models.
    /// </summary>
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public PlayerViewBase _Player;

    [UFGroup("View Model Properties")]
    [HideInInspector]
    public RunningGameState _RunningGameState;

    [UFGroup("View Model Properties")]
    [HideInInspector]
    public bool _IsReadey;

    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ArenaViewBase _Arena;

    public override Type ViewModelType
    {
        get
        {
            return typeof(MarketMadnessGameViewModel);
        }
    }

    public virtual GameDataSync GameDataSync
    {
        get
        {
            // Looks up the component on this GameObject only while the field is null, then caches
            // the result so later reads skip GetComponent.
            return _GameDataSync ?? (_GameDataSync = GetComponent<GameDataSync>());
        }
        set
        {
            _GameDataSync = value;
        }
    }

    /// <summary>
    /// False marks this view as not multi-instance; PowerUpViewBase returns true.
    /// </summary>
    public override bool IsMultiInstance
    {
        get
        {
            return false;
        }
    }

    public MarketMadnessGameViewModel MarketMadnessGame
    {
        get
        {
            return (MarketMadnessGameViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }

    /// <summary>
    /// A null value destroys the current player view's GameObject and stops there. Otherwise a view
    /// is created for the value, from _PlayerPrefab when one is assigned, or by InstantiateView's
    /// default when it is null.
    /// </summary>
    public virtual void PlayerChanged(PlayerViewModel value){
        
        if(value == null)
        {
            if(_Player != null) Destroy(_Player.gameObject);
            return;
        }

        if(_PlayerPrefab == null)
        {
            _Player = (PlayerViewBase)InstantiateView(value);
        }
        else
        {
            _Player = (PlayerViewBase)InstantiateView(_PlayerPrefab, value);
        }

    }

    /// <summary>
    /// Getter for two-way binding: gives null when there is no player view or it has no view model,
    /// otherwise the child's view model.
    /// </summary>
    public virtual PlayerViewModel GetPlayerTwoWayValue()
    {
        
        if(_Player == null || _Player.ViewModelObject == null)
        {
            return null;
        }

        return (PlayerViewModel)_Player.ViewModelObject;
    }

    public virtual void RunningGameStateChanged(RunningGameState value){
        
    }

    public virtual void IsReadeyChanged(bool value){
        
    }

    /// <summary>
    /// Same scheme as PlayerChanged: null destroys the arena view's GameObject, otherwise a view is
    /// created from _ArenaPrefab or by default.
    /// </summary>
    public virtual void ArenaChanged(ArenaViewModel value){
        
        if(value == null)
        {
            if(_Arena != null) Destroy(_Arena.gameObject);
            return;
        }

        if(_ArenaPrefab == null)
        {
            _Arena = (ArenaViewBase)InstantiateView(value);
        }
        else
        {
            _Arena = (ArenaViewBase)InstantiateView(_ArenaPrefab, value);
        }

    }

    public virtual ArenaViewModel GetArenaTwoWayValue()
    {
        
        if(_Arena == null || _Arena.ViewModelObject == null)
        {
            return null;
        }

        return (ArenaViewModel)_Arena.ViewModelObject;
    }

    public virtual void LocationsAdded(LocationViewBase location){
        _LocationsList.Add(location);
    }

    /// <summary>
    /// Unlike LocationsAdded, this also destroys the view's GameObject, so a removed item leaves
    /// the scene as well as the list.
    /// </summary>
    public virtual void LocationsRemoved(LocationViewBase location){
        _LocationsList.Remove(location);
        Destroy(location.gameObject);
    }

    public virtual ViewBase CreateLocationsView(LocationViewModel location){
        return InstantiateView(location);
    }

    /// <summary>
    /// Each property is bound only when its _Bind flag is on; the two-way variant also passes a
    /// getter that returns the view's value to the binding.
    /// </summary>
    public override void Bind()
    {
        if (_BindPlayer)
        {
            if (_PlayerIsTwoWay)
            {
                ViewBindings.BindProperty<PlayerViewModel>(this, () => MarketMadnessGame._PlayerProperty, PlayerChanged, GetPlayerTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty<PlayerViewModel>(this, () => MarketMadnessGame._PlayerProperty, PlayerChanged);
            }
        }

        if (_BindRunningGameState)
        {
            if (_RunningGameStateIsTwoWay)
            {
                ViewBindings.BindProperty<RunningGameState>(this, () => MarketMadnessGame._RunningGameStateProperty, RunningGameStateChanged, GetRunningGameStateTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty<RunningGameState>(this, () => MarketMadnessGame._RunningGameStateProperty, RunningGameStateChanged);
            }
        }

        if (_BindIsReadey)
        {
            if (_IsReadeyIsTwoWay)
            {
                ViewBindings.BindProperty<bool>(this, () => MarketMadnessGame._IsReadeyProperty, IsReadeyChanged, GetIsReadeyTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty<bool>(this, () => MarketMadnessGame._IsReadeyProperty, IsReadeyChanged);
            }
        }

        if (_BindArena)
        {
            if (_ArenaIsTwoWay)
            {
                ViewBindings.BindProperty<ArenaViewModel>(this, () => MarketMadnessGame._ArenaProperty, ArenaChanged, GetArenaTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty<ArenaViewModel>(this, () => MarketMadnessGame._ArenaProperty, ArenaChanged);
            }
        }

        if (_BindLocations)
        {
            // The add, remove and create handlers are set before SetParent and ViewFirst, so items
            // the binding creates go through CreateLocationsView.
            ModelViewModelCollectionBinding modelViewModelCollectionBinding = ViewBindings.BindToViewCollection<LocationViewModel>(this, () => MarketMadnessGame._LocationsProperty, false);
            modelViewModelCollectionBinding.SetAddHandler((ViewBase item) =>
            {
                // The as cast gives null for any item that is not a LocationViewBase.
                LocationsAdded(item as LocationViewBase);
            });
            modelViewModelCollectionBinding.SetRemoveHandler((ViewBase item) =>
            {
                LocationsRemoved(item as LocationViewBase);
            });
            modelViewModelCollectionBinding.SetCreateHandler((ViewModel viewModel) =>
            {
                return CreateLocationsView(viewModel as LocationViewModel);
            });

            if (_LocationsContainer != null)
            {
                modelViewModelCollectionBinding.SetParent(_LocationsContainer);
            }

            if (_LocationsSceneFirst)
            {
                modelViewModelCollectionBinding.ViewFirst();
            }
        }
    }

    public override ViewModel CreateModel()
    {
        // The view model comes from the controller that the container resolves for this view type.
        return RequestViewModel(GameManager.Container.Resolve<MarketMadnessGameController>());
    }

    /// <summary>
    /// Each Execute method sends the matching view-model command through ExecuteCommand.
    /// </summary>
    public virtual void ExecuteQuit()
    {
        ExecuteCommand(MarketMadnessGame.Quit);
    }

    public virtual void ExecuteReturn()
    {
        ExecuteCommand(MarketMadnessGame.Return);
    }

    public virtual void ExecuteSync()
    {
        ExecuteCommand(MarketMadnessGame.Sync);
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        MarketMadnessGameViewModel marketMadnessGameViewModel = (MarketMadnessGameViewModel)viewModel;
        // Player and Arena come from existing child views; each is null when there is no child
        // view or its view model is not of the expected type.
        marketMadnessGameViewModel.Player = _Player== null? null : (_Player.ViewModelObject as PlayerViewModel);
        marketMadnessGameViewModel.RunningGameState = _RunningGameState;
        marketMadnessGameViewModel.IsReadey = _IsReadey;
        marketMadnessGameViewModel.Arena = _Arena == null ? null : (_Arena.ViewModelObject as ArenaViewModel);
    }
}
