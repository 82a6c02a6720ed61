using UnityEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;


/// <summary>
/// Abstract base class for all LocationViews to be derived from.
/// </summary>
public abstract class LocationViewBase : ViewBase
{
	/// <summary>
	/// The view expects a LocationViewModel; the Location property casts ViewModelObject to it.
	/// </summary>
	public override System.Type ViewModelType { get { return typeof(LocationViewModel); } }

	public LocationViewModel Location {
		get { return (LocationViewModel)this.ViewModelObject; }
		set { this.ViewModelObject = value; }
	}

	/// <summary>
	/// True lets several location views exist at once, each with its own view model made by
	/// CreateModel.
	/// </summary>
	public override bool IsMultiInstance { get { return true; } }


	/// <summary>
	/// To show/hide the 'Name' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("Name")]
	[UFRequireInstanceMethod("NameChanged")]
	[HideInInspector]
	public bool _BindName;
	
	[HideInInspector]
	[UFGroup("Name")]
	[UFRequireInstanceMethod("GetNameTwoWayValue")]
	public bool _NameIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'IsUnlocked' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("IsUnlocked")]
	[UFRequireInstanceMethod("IsUnlockedChanged")]
	[HideInInspector]
	public bool _BindIsUnlocked;
	
	[HideInInspector]
	[UFGroup("IsUnlocked")]
	[UFRequireInstanceMethod("GetIsUnlockedTwoWayValue")]
	public bool _IsUnlockedIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'HasOpenTrade' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("HasOpenTrade")]
	[UFRequireInstanceMethod("HasOpenTradeChanged")]
	[HideInInspector]
	public bool _BindHasOpenTrade;
	
	[HideInInspector]
	[UFGroup("HasOpenTrade")]
	[UFRequireInstanceMethod("GetHasOpenTradeTwoWayValue")]
	public bool _HasOpenTradeIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'TradCenterId' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("TradCenterId")]
	[UFRequireInstanceMethod("TradCenterIdChanged")]
	[HideInInspector]
	public bool _BindTradCenterId;
	
	[HideInInspector]
	[UFGroup("TradCenterId")]
	[UFRequireInstanceMethod("GetTradCenterIdTwoWayValue")]
	public bool _TradCenterIdIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'ClientIconId' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("ClientIconId")]
	[UFRequireInstanceMethod("ClientIconIdChanged")]
	[HideInInspector]
	public bool _BindClientIconId;
	
	[HideInInspector]
	[UFGroup("ClientIconId")]
	[UFRequireInstanceMethod("GetClientIconIdTwoWayValue")]
	public bool _ClientIconIdIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'Specialize' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("Specialize")]
	[UFRequireInstanceMethod("SpecializeChanged")]
	[HideInInspector]
	public bool _BindSpecialize;
	
	[HideInInspector]
	[UFGroup("Specialize")]
	[UFRequireInstanceMethod("GetSpecializeTwoWayValue")]
	public bool _SpecializeIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'MinimumStars' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("MinimumStars")]
	[UFRequireInstanceMethod("MinimumStarsChanged")]
	[HideInInspector]
	public bool _BindMinimumStars;
	
	[HideInInspector]
	[UFGroup("MinimumStars")]
	[UFRequireInstanceMethod("GetMinimumStarsTwoWayValue")]
	public bool _MinimumStarsIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'RelevantGameState' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("RelevantGameState")]
	[UFRequireInstanceMethod("RelevantGameStateChanged")]
	[HideInInspector]
	public bool _BindRelevantGameState;
	
	[HideInInspector]
	[UFGroup("RelevantGameState")]
	[UFRequireInstanceMethod("GetRelevantGameStateTwoWayValue")]
	public bool _RelevantGameStateIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'StarsString' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("StarsString")]
	[UFRequireInstanceMethod("StarsStringChanged")]
	[HideInInspector]
	public bool _BindStarsString;
	
	[HideInInspector]
	[UFGroup("StarsString")]
	[UFRequireInstanceMethod("GetStarsStringTwoWayValue")]
	public bool _StarsStringIsTwoWay;
	
	/// <summary>
	/// To show/hide the 'Missions' checkbox in a Generated View Editor, please scroll now!
	/// </summary>
	[UFToggleGroup("Missions")]
	[HideInInspector]
	public bool _BindMissions;	
	
	/// <summary>
	/// Holds the mission views that are currently shown; MissionsAdded and MissionsRemoved keep it
	/// up to date.
	/// </summary>
	[HideInInspector]
	public List<MissionViewBase> _MissionsList;
	
	/// <summary>
	/// When set, Bind calls ViewFirst, so that mission views already in the scene are used before
	/// new ones are made.
	/// </summary>
	[HideInInspector]
	[UFGroup("Missions")]
	public bool _MissionsSceneFirst;
	
	/// <summary>
	/// Optional parent for mission views; when it is null, Bind does not set a parent.
	/// </summary>
	[HideInInspector]
	[UFGroup("Missions")]
	public Transform _MissionsContainer;

	/// <summary>
	/// These inspector values are copied into a new view model by InitializeViewModel.
	/// </summary>
	[UFGroup("View Model Properties")]
	[HideInInspector]
	public string _Name;

	
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public bool _IsUnlocked;

	
	[UFGroup("View Model Properties")]
	[HideInInspector]
	public bool _HasOpenTrade;

	
	[UFGroup("View Model Properties")]
	[HideInInspector]
	public string _TradCenterId;

	
	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _ClientIconId;

	
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _Specialize;

	
	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _MinimumStars;

	
	[UFGroup("View Model Properties")]
	[HideInInspector]
	public GameState _RelevantGameState;

	
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _StarsString;

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindName is true.
	/// </summary>
	public virtual void NameChanged(String value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'Name' when ever OnValueChanged is called.
	/// </summary>
	public virtual String GetNameTwoWayValue()
	{
		//Override if you want to enable two way binding of _Name,
		//This is useful if you are using input from a text box or something.
		// Turning on two-way binding for Name without overriding this method makes the binding
		// throw as soon as it reads the value.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindIsUnlocked is true.
	/// </summary>
	public virtual void IsUnlockedChanged(bool value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'IsUnlocked' when ever OnValueChanged is called.
	/// </summary>
	public virtual bool GetIsUnlockedTwoWayValue()
	{
		//Override if you want to enable two way binding of _IsUnlocked,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for IsUnlocked needs an override, because this base version always
		// throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindHasOpenTrade is true.
	/// </summary>
	public virtual void HasOpenTradeChanged(bool value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'HasOpenTrade' when ever OnValueChanged is called.
	/// </summary>
	public virtual bool GetHasOpenTradeTwoWayValue()
	{
		//Override if you want to enable two way binding of _HasOpenTrade,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for HasOpenTrade needs an override, because this base version always
		// throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindTradCenterId is true.
	/// </summary>
	public virtual void TradCenterIdChanged(String value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'TradCenterId' when ever OnValueChanged is called.
	/// </summary>
	public virtual String GetTradCenterIdTwoWayValue()
	{
		//Override if you want to enable two way binding of _TradCenterId,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for TradCenterId needs an override, because this base version always
		// throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindClientIconId is true.
	/// </summary>
	public virtual void ClientIconIdChanged(int value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'ClientIconId' when ever OnValueChanged is called.
	/// </summary>
	public virtual int GetClientIconIdTwoWayValue()
	{
		//Override if you want to enable two way binding of _ClientIconId,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for ClientIconId needs an override, because this base version always
		// throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindSpecialize is true.
	/// </summary>
	public virtual void SpecializeChanged(String value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'Specialize' when ever OnValueChanged is called.
	/// </summary>
	public virtual String GetSpecializeTwoWayValue()
	{
		//Override if you want to enable two way binding of _Specialize,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for Specialize needs an override, because this base version always
		// throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindMinimumStars is true.
	/// </summary>
	public virtual void MinimumStarsChanged(int value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'MinimumStars' when ever OnValueChanged is called.
	/// </summary>
	public virtual int GetMinimumStarsTwoWayValue()
	{
		//Override if you want to enable two way binding of _MinimumStars,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for MinimumStars needs an override, because this base version always
		// throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindRelevantGameState is true.
	/// </summary>
	public virtual void RelevantGameStateChanged(GameState value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'RelevantGameState' when ever OnValueChanged is called.
	/// </summary>
	public virtual GameState GetRelevantGameStateTwoWayValue()
	{
		//Override if you want to enable two way binding of _RelevantGameState,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for RelevantGameState needs an override, because this base version
		// always throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Binds simple types to the assigned variables, when _BindStarsString is true.
	/// </summary>
	public virtual void StarsStringChanged(String value)
	{ 
//Override If You Want
	}

	/// <summary>
	/// Returns value to set on 'StarsString' when ever OnValueChanged is called.
	/// </summary>
	public virtual String GetStarsStringTwoWayValue()
	{
		//Override if you want to enable two way binding of _StarsString,
		//This is useful if you are using input from a text box or something.
		// Two-way binding for StarsString needs an override, because this base version always
		// throws.
		throw new System.NotImplementedException();
	}

	
	/// <summary>
	/// Called whenever a MissionViewBase is added to Missions.
	/// </summary>
	public virtual void MissionsAdded(MissionViewBase mission)
	{
		// An override that skips base.MissionsAdded leaves _MissionsList without the new view.
		this._MissionsList.Add(mission);
		//Override If You Want
	}

	/// <summary>
	/// Called whenever a MissionViewBase is removed from Missions.
	/// </summary>
	public virtual void MissionsRemoved(MissionViewBase mission)
	{
		// Remove does nothing if the view is not in the list, yet the next line still destroys its
		// game object.
		this._MissionsList.Remove(mission);
		// The removed mission view is destroyed, so no caller may keep using it afterwards.
		Destroy(mission.gameObject);
		//Override If You Want
	}

	
	/// <summary>
	/// Instantiates the view for the specified MissionViewModel.
	/// </summary>
	public virtual ViewBase CreateMissionsView(MissionViewModel mission)
	{
		// Code placed after this return never runs, so an override has to replace the whole
		// method.
		return this.InstantiateView(mission);
		//Override If You Want
	}

	/// <summary>
	/// Only implemented when IsMultiInstance is true, do not call base.Bind().
	/// </summary>
	public override void Bind()
	{
		
		// Each property is bound only when its _Bind flag is set, and the matching _IsTwoWay flag
		// picks whether a getter is passed.
		if (_BindName)
		{
			if(_NameIsTwoWay)
			{
				// In the two-way form, GetNameTwoWayValue supplies the value written back to the
				// view model.
				this.BindProperty(() => this.Location._NameProperty, this.NameChanged, GetNameTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._NameProperty, this.NameChanged);
			}
		}
		if (_BindIsUnlocked)
		{
			if(_IsUnlockedIsTwoWay)
			{
				this.BindProperty(() => this.Location._IsUnlockedProperty, this.IsUnlockedChanged, GetIsUnlockedTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._IsUnlockedProperty, this.IsUnlockedChanged);
			}
		}
		if (_BindHasOpenTrade)
		{
			if(_HasOpenTradeIsTwoWay)
			{
				this.BindProperty(() => this.Location._HasOpenTradeProperty, this.HasOpenTradeChanged, GetHasOpenTradeTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._HasOpenTradeProperty, this.HasOpenTradeChanged);
			}
		}
		if (_BindTradCenterId)
		{
			if(_TradCenterIdIsTwoWay)
			{
				this.BindProperty(() => this.Location._TradCenterIdProperty, this.TradCenterIdChanged, GetTradCenterIdTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._TradCenterIdProperty, this.TradCenterIdChanged);
			}
		}
		if (_BindClientIconId)
		{
			if(_ClientIconIdIsTwoWay)
			{
				this.BindProperty(() => this.Location._ClientIconIdProperty, this.ClientIconIdChanged, GetClientIconIdTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._ClientIconIdProperty, this.ClientIconIdChanged);
			}
		}
		if (_BindSpecialize)
		{
			if(_SpecializeIsTwoWay)
			{
				this.BindProperty(() => this.Location._SpecializeProperty, this.SpecializeChanged, GetSpecializeTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._SpecializeProperty, this.SpecializeChanged);
			}
		}
		if (_BindMinimumStars)
		{
			if(_MinimumStarsIsTwoWay)
			{
				this.BindProperty(() => this.Location._MinimumStarsProperty, this.MinimumStarsChanged, GetMinimumStarsTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._MinimumStarsProperty, this.MinimumStarsChanged);
			}
		}
		if (_BindRelevantGameState)
		{
			if(_RelevantGameStateIsTwoWay)
			{
				this.BindProperty(() => this.Location._RelevantGameStateProperty, this.RelevantGameStateChanged, GetRelevantGameStateTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._RelevantGameStateProperty, this.RelevantGameStateChanged);
			}
		}
		if (_BindStarsString)
		{
			if(_StarsStringIsTwoWay)
			{
				this.BindProperty(() => this.Location._StarsStringProperty, this.StarsStringChanged, GetStarsStringTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Location._StarsStringProperty, this.StarsStringChanged);
			}
		}
		// Missions are bound as a collection of child views rather than as a plain value.
		if(_BindMissions)
		{
			// The handlers are set before SetParent and ViewFirst, so they are in place before any
			// mission view is added or created.
			var missions = this.BindToViewCollection(() => this.Location._MissionsProperty,false);
			// An item that is not a MissionViewBase reaches MissionsAdded as null.
			missions.SetAddHandler((ViewBase item) => this.MissionsAdded(item as MissionViewBase));
			missions.SetRemoveHandler((item) => this.MissionsRemoved(item as MissionViewBase));
			// A view model that is not a MissionViewModel is passed to CreateMissionsView as null.
			missions.SetCreateHandler((ViewModel viewModel) => this.CreateMissionsView(viewModel as MissionViewModel));
			if(this._MissionsContainer != null)
			{
				missions.SetParent(this._MissionsContainer);
			}
			if(this._MissionsSceneFirst)
			{
				missions.ViewFirst();
			}
		}
	}
	
	public override ViewModel CreateModel()
	{
		// Each view asks the LocationController for its own view model, which goes with
		// IsMultiInstance being true.
		return this.RequestViewModel(GameManager.Container.Resolve<LocationController>());
	}	
	
		public virtual void ExecuteGoToLocation()
		{
			this.ExecuteCommand(this.Location.GoToLocation);
		}
	
	/// <summary>
	/// Runs on a newly created view model; it copies every inspector value, including empty strings
	/// and zeros, over the model's values.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel)
	{
		// The cast throws if the view model is not a LocationViewModel.
		LocationViewModel casted = (LocationViewModel)viewModel;
		
		casted.Name = this._Name;
		casted.IsUnlocked = this._IsUnlocked;
		casted.HasOpenTrade = this._HasOpenTrade;
		casted.TradCenterId = this._TradCenterId;
		casted.ClientIconId = this._ClientIconId;
		casted.Specialize = this._Specialize;
		casted.MinimumStars = this._MinimumStars;
		casted.RelevantGameState = this._RelevantGameState;
		casted.StarsString = this._StarsString;
		
	}
}
