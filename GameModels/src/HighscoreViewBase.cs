/*
 * Base for a view that shows one HighscoreViewModel whose eight values (Id, TradeCenterId,
 * MissionIndex, UserId, UserFbId, UserDisplayName, Score, Rank) are all strings. For each value, a
 * pair of hidden flags decides whether Bind wires it and whether it also gets a two-way getter,
 * and a hidden string is copied into a new model by InitializeViewModel. CreateModel obtains that
 * model through a HighscoreController resolved from GameManager.Container. The Highscore property
 * reads and writes the shared ViewModelObject as that type. Subclasses override the empty
 * ...Changed hooks to react, and the Get...TwoWayValue getters for any value marked two-way.
 */
using System;
using UnityEngine;

public abstract class HighscoreViewBase : ViewBase
{
	/// <summary>
	/// Each value has two flags: _BindX decides whether Bind registers that value, and _XIsTwoWay
	/// picks the overload that also passes GetXTwoWayValue. The second flag is read only when the
	/// first is true.
	/// </summary>
	[UFToggleGroup("Id"), HideInInspector, UFRequireInstanceMethod("IdChanged")]
	public bool _BindId;	
	[HideInInspector, UFRequireInstanceMethod("GetIdTwoWayValue"), UFGroup("Id")]
	public bool _IdIsTwoWay;
	[UFToggleGroup("TradeCenterId"), HideInInspector, UFRequireInstanceMethod("TradeCenterIdChanged")]
	public bool _BindTradeCenterId;	
	[HideInInspector, UFRequireInstanceMethod("GetTradeCenterIdTwoWayValue"), UFGroup("TradeCenterId")]
	public bool _TradeCenterIdIsTwoWay;
	[UFToggleGroup("MissionIndex"), HideInInspector, UFRequireInstanceMethod("MissionIndexChanged")]
	public bool _BindMissionIndex;	
	[HideInInspector, UFRequireInstanceMethod("GetMissionIndexTwoWayValue"), UFGroup("MissionIndex")]
	public bool _MissionIndexIsTwoWay;
	[UFToggleGroup("UserId"), HideInInspector, UFRequireInstanceMethod("UserIdChanged")]
	public bool _BindUserId;	
	[HideInInspector, UFRequireInstanceMethod("GetUserIdTwoWayValue"), UFGroup("UserId")]
	public bool _UserIdIsTwoWay;
	[UFToggleGroup("UserFbId"), HideInInspector, UFRequireInstanceMethod("UserFbIdChanged")]
	public bool _BindUserFbId;	
	[HideInInspector, UFRequireInstanceMethod("GetUserFbIdTwoWayValue"), UFGroup("UserFbId")]
	public bool _UserFbIdIsTwoWay;
	[UFToggleGroup("UserDisplayName"), HideInInspector, UFRequireInstanceMethod("UserDisplayNameChanged")]
	public bool _BindUserDisplayName;	
	[HideInInspector, UFRequireInstanceMethod("GetUserDisplayNameTwoWayValue"), UFGroup("UserDisplayName")]
	public bool _UserDisplayNameIsTwoWay;
	[UFToggleGroup("Score"), HideInInspector, UFRequireInstanceMethod("ScoreChanged")]
	public bool _BindScore;	
	[HideInInspector, UFRequireInstanceMethod("GetScoreTwoWayValue"), UFGroup("Score")]
	public bool _ScoreIsTwoWay;
	[UFToggleGroup("Rank"), HideInInspector, UFRequireInstanceMethod("RankChanged")]
	public bool _BindRank;	
	[HideInInspector, UFRequireInstanceMethod("GetRankTwoWayValue"), UFGroup("Rank")]
	public bool _RankIsTwoWay;
	
	/// <summary>
	/// Starting values for a new model, copied unchanged by InitializeViewModel. An unset string
	/// field stays null, so the model receives null for it.
	/// </summary>
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_Id;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_TradeCenterId;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_MissionIndex;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_UserId;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_UserFbId;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_UserDisplayName;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_Score;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_Rank;
	/// <summary>
	/// Names HighscoreViewModel, the same type that the Highscore property and InitializeViewModel
	/// cast to.
	/// </summary>
	public override Type ViewModelType { get { return typeof(HighscoreViewModel); } }
	/// <summary>
	/// Returns true here, whereas LeadDataViewBase returns false.
	/// </summary>
	public override bool IsMultiInstance { get { return true; } }
	/// <summary>
	/// Typed view of ViewModelObject: the getter casts and throws InvalidCastException if a
	/// different kind of model is held, and the setter writes straight through.
	/// </summary>
	public HighscoreViewModel Highscore { get { return (HighscoreViewModel)ViewModelObject; } set { ViewModelObject = value; } }
	/// <summary>
	/// The ...Changed methods are empty hooks that Bind passes to ViewBindings.BindProperty as the
	/// change callback, so a subclass overrides only the ones it needs.
	/// </summary>
	public virtual void IdChanged(string value)
	{
	}	
	/// <summary>
	/// Bind passes this getter only when _IdIsTwoWay is set. It throws NotImplementedException
	/// unless overridden, so enabling that flag needs a matching override; the same holds for every
	/// Get...TwoWayValue below.
	/// </summary>
	public virtual string GetIdTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void TradeCenterIdChanged(string value)
	{
	}	
	public virtual string GetTradeCenterIdTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void MissionIndexChanged(string value)
	{
	}	
	public virtual string GetMissionIndexTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void UserIdChanged(string value)
	{
	}	
	public virtual string GetUserIdTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void UserFbIdChanged(string value)
	{
	}	
	public virtual string GetUserFbIdTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void UserDisplayNameChanged(string value)
	{
	}	
	public virtual string GetUserDisplayNameTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void ScoreChanged(string value)
	{
	}	
	public virtual string GetScoreTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void RankChanged(string value)
	{
	}	
	public virtual string GetRankTwoWayValue()
	{
		throw new NotImplementedException();
	}
	/// <summary>
	/// Walks the eight values in declaration order and handles each on its own. Example: _BindScore
	/// true with _ScoreIsTwoWay false reaches the else branch and binds with ScoreChanged alone,
	/// while _BindRank false skips Rank whatever _RankIsTwoWay holds.
	/// </summary>
	public override void Bind()
	{
		if (_BindId)
		{
			if (_IdIsTwoWay)
			{
				// The lambda defers reading Highscore, so the cast of ViewModelObject happens only
				// when the expression is evaluated, not when Bind runs this line.
				ViewBindings.BindProperty(this, () => Highscore._IdProperty, IdChanged, GetIdTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._IdProperty, IdChanged);
			}
		}
		if (_BindTradeCenterId)
		{
			if (_TradeCenterIdIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => Highscore._TradeCenterIdProperty, TradeCenterIdChanged, GetTradeCenterIdTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._TradeCenterIdProperty, TradeCenterIdChanged);
			}
		}
		if (_BindMissionIndex)
		{
			if (_MissionIndexIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => Highscore._MissionIndexProperty, MissionIndexChanged, GetMissionIndexTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._MissionIndexProperty, MissionIndexChanged);
			}
		}
		if (_BindUserId)
		{
			if (_UserIdIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => Highscore._UserIdProperty, UserIdChanged, GetUserIdTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._UserIdProperty, UserIdChanged);
			}
		}
		if (_BindUserFbId)
		{
			if (_UserFbIdIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => Highscore._UserFbIdProperty, UserFbIdChanged, GetUserFbIdTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._UserFbIdProperty, UserFbIdChanged);
			}
		}
		if (_BindUserDisplayName)
		{
			if (_UserDisplayNameIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => Highscore._UserDisplayNameProperty, UserDisplayNameChanged, GetUserDisplayNameTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._UserDisplayNameProperty, UserDisplayNameChanged);
			}
		}
		if (_BindScore)
		{
			if (_ScoreIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => Highscore._ScoreProperty, ScoreChanged, GetScoreTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._ScoreProperty, ScoreChanged);
			}
		}
		if (_BindRank)
		{
			if (_RankIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => Highscore._RankProperty, RankChanged, GetRankTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => Highscore._RankProperty, RankChanged);
			}
		}
	}
	/// <summary>
	/// Resolves HighscoreController from GameManager.Container, hands it to RequestViewModel and
	/// returns what that gives back.
	/// </summary>
	public override ViewModel CreateModel()
	{
		return RequestViewModel(GameManager.Container.Resolve<HighscoreController>());
	}
	/// <summary>
	/// Copies the eight inspector strings into the new model one by one. The cast throws
	/// InvalidCastException if the model passed in is not a HighscoreViewModel.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel)
	{
		var model = (HighscoreViewModel)viewModel;
		model.Id = _Id;
		model.TradeCenterId = _TradeCenterId;
		model.MissionIndex = _MissionIndex;
		model.UserId = _UserId;
		model.UserFbId = _UserFbId;
		model.UserDisplayName = _UserDisplayName;
		model.Score = _Score;
		model.Rank = _Rank;
	}
}
