/*
 * Abstract base binding a scene view to a HighscoreTableViewModel. Two int properties, Total and
 * CurrentUserPosition, go to their Changed callbacks, and the Scores collection is mirrored as
 * HighscoreViewBase child views. Bind sets up only what the inspector toggles enable. The
 * collection's add and remove handlers keep _ScoresList in step and destroy removed views, and its
 * create handler builds each child through CreateScoresView. CreateModel requests the view model
 * via the resolved HighscoreTableController, and InitializeViewModel seeds the two counts.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class HighscoreTableViewBase : ViewBase {

	[UFToggleGroup ("Total")]
	[HideInInspector]
	[UFRequireInstanceMethod ("TotalChanged")]
	public bool _BindTotal;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetTotalTwoWayValue")]
	[UFGroup ("Total")]
	public bool _TotalIsTwoWay;
	[UFToggleGroup ("CurrentUserPosition")]
	[HideInInspector]
	[UFRequireInstanceMethod ("CurrentUserPositionChanged")]
	public bool _BindCurrentUserPosition;
	[HideInInspector]
	[UFGroup ("CurrentUserPosition")]
	[UFRequireInstanceMethod ("GetCurrentUserPositionTwoWayValue")]
	public bool _CurrentUserPositionIsTwoWay;
	/// <summary>
	/// Scores has no two-way flag; its group holds the live view list, a scene-first flag and an
	/// optional parent transform.
	/// </summary>
	[UFToggleGroup ("Scores")]
	[HideInInspector]
	public bool _BindScores;
	[HideInInspector]
	public List<HighscoreViewBase> _ScoresList;
	[HideInInspector]
	[UFGroup ("Scores")]
	public bool _ScoresSceneFirst;
	[HideInInspector]
	[UFGroup ("Scores")]
	public Transform _ScoresContainer;

	/// <summary>
	/// Copied into the view model by InitializeViewModel; both are 0 when left unset.
	/// </summary>
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public int _Total;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public int _CurrentUserPosition;

	public override Type ViewModelType {
		get {
			return typeof(HighscoreTableViewModel);
		}
	}

	public override bool IsMultiInstance {
		get {
			return false;
		}
	}

	public HighscoreTableViewModel HighscoreTable {
		get {
			return (HighscoreTableViewModel)this.ViewModelObject;
		}
		set {
			this.ViewModelObject = value;
		}
	}

	public virtual void TotalChanged(int value) {
		
	}

	/// <summary>
	/// Passed to the binding only when _TotalIsTwoWay is set; the base throws, so enabling the flag
	/// needs an override.
	/// </summary>
	public virtual int GetTotalTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void CurrentUserPositionChanged(int value) {
		
	}

	public virtual int GetCurrentUserPositionTwoWayValue() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// Called from the binding's add handler; needs _ScoresList to be non-null.
	/// </summary>
	public virtual void ScoresAdded(HighscoreViewBase highscore) {
		this._ScoresList.Add (highscore);
	}

	/// <summary>
	/// Removes the view from the list before destroying its GameObject.
	/// </summary>
	public virtual void ScoresRemoved(HighscoreViewBase highscore) {
		this._ScoresList.Remove (highscore);
		GameObject.Destroy (highscore.gameObject);
	}

	/// <summary>
	/// Default creation hands the HighscoreViewModel to InstantiateView; override to build score
	/// rows another way.
	/// </summary>
	public virtual ViewBase CreateScoresView(HighscoreViewModel highscore) {
		return this.InstantiateView (highscore);
	}

	public override void Bind() {
		if (this._BindTotal) {
			if (this._TotalIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.HighscoreTable._TotalProperty, this.TotalChanged, this.GetTotalTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.HighscoreTable._TotalProperty, this.TotalChanged);
			}
		}
		if (this._BindCurrentUserPosition) {
			if (this._CurrentUserPositionIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.HighscoreTable._CurrentUserPositionProperty, this.CurrentUserPositionChanged, this.GetCurrentUserPositionTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.HighscoreTable._CurrentUserPositionProperty, this.CurrentUserPositionChanged);
			}
		}
		if (this._BindScores) {
			// Each handler casts with `as`, so a view or view model of another type reaches the
			// virtual method as null.
			ModelViewModelCollectionBinding binding = ViewBindings.BindToViewCollection (this, () => this.HighscoreTable._ScoresProperty, false);
			binding.SetAddHandler((ViewBase item) => {
				this.ScoresAdded (item as HighscoreViewBase);
			});
			binding.SetRemoveHandler((ViewBase item) => {
				this.ScoresRemoved (item as HighscoreViewBase);
			});
			binding.SetCreateHandler((ViewModel viewModel) => {
				return this.CreateScoresView (viewModel as HighscoreViewModel);
			});
			// SetParent and ViewFirst run only when their inspector fields ask for them.
			if (this._ScoresContainer != null) {
				binding.SetParent (this._ScoresContainer);
			}
			if (this._ScoresSceneFirst) {
				binding.ViewFirst ();
			}
				
		}
	}

	/// <summary>
	/// The view model comes from RequestViewModel, given the HighscoreTableController resolved from
	/// GameManager.Container.
	/// </summary>
	public override ViewModel CreateModel() {
		return this.RequestViewModel (GameManager.Container.Resolve<HighscoreTableController>());
	}

	/// <summary>
	/// The cast throws for any other view model type; Scores is not seeded here, only the two
	/// counts.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel) {
		HighscoreTableViewModel highscoreTable = (HighscoreTableViewModel)viewModel;
		highscoreTable.Total = this._Total;
		highscoreTable.CurrentUserPosition = this._CurrentUserPosition;
	}

}
