/*
 * Connects a Unity view to a MentorViewModel that holds id, client id and name strings and an
 * integer quote count. Bind uses Inspector flags to decide which of the four properties reach
 * their change methods, and whether a getter is added for two-way binding. CreateModel requests a
 * model through the MentorController resolved from GameManager.Container. InitializeViewModel
 * copies the serialized starting values into that model.
 */
using System;
using UnityEngine;


public abstract class MentorViewBase : ViewBase
{
    /// <summary>
    /// Enables the Id binding; the strings in these attributes name methods below, so a renamed
    /// method needs its string updated as well.
    /// </summary>
    [UFRequireInstanceMethod("IdChanged")]
    [UFToggleGroup("Id")]
    [HideInInspector]
    public bool _BindId;

    [UFGroup("Id")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetIdTwoWayValue")]
    public bool _IdIsTwoWay;

    [HideInInspector]
    [UFToggleGroup("ClientId")]
    [UFRequireInstanceMethod("ClientIdChanged")]
    public bool _BindClientId;

    [HideInInspector]
    [UFGroup("ClientId")]
    [UFRequireInstanceMethod("GetClientIdTwoWayValue")]
    public bool _ClientIdIsTwoWay;

    [HideInInspector]
    [UFToggleGroup("Name")]
    [UFRequireInstanceMethod("NameChanged")]
    public bool _BindName;

    [UFRequireInstanceMethod("GetNameTwoWayValue")]
    [HideInInspector]
    [UFGroup("Name")]
    public bool _NameIsTwoWay;

    [UFRequireInstanceMethod("QuotesChanged")]
    [HideInInspector]
    [UFToggleGroup("Quotes")]
    public bool _BindQuotes;

    [UFGroup("Quotes")]
    [HideInInspector]
    [UFRequireInstanceMethod("GetQuotesTwoWayValue")]
    public bool _QuotesIsTwoWay;

	/// <summary>
	/// Starting values for the model, read in this class only by InitializeViewModel.
	/// </summary>
	[HideInInspector]
    [UFGroup("View Model Properties")]
	public string _Id;

    [UFGroup("View Model Properties")]
	[HideInInspector]
	public string _ClientId;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public string _Name;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _Quotes;




   

    public override Type ViewModelType
    {
        get
        {
            return typeof(MentorViewModel);
        }
    }

    public override bool IsMultiInstance
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Typed access to the shared ViewModelObject; the getter's cast throws InvalidCastException
    /// for a model of any other type.
    /// </summary>
    public MentorViewModel Mentor
    {
        get
        {
            return (MentorViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }

    public virtual void IdChanged(string value)
    {
    }

    /// <summary>
    /// Throws unless overridden. Bind passes it only when _IdIsTwoWay is true, so setting that flag
    /// relies on a subclass override; the ClientId, Name and Quotes getters work the same way.
    /// </summary>
    public virtual string GetIdTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void ClientIdChanged(string value)
    {
    }

    public virtual string GetClientIdTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void NameChanged(string value)
    {
    }

    public virtual string GetNameTwoWayValue()
    {
        throw new NotImplementedException();
    }

    public virtual void QuotesChanged(int value)
    {
    }

    public virtual int GetQuotesTwoWayValue()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Each property is checked separately, and a property whose Bind flag is false gets no binding
    /// at all. The lambdas read Mentor when the binding evaluates them, not when Bind runs.
    /// </summary>
    public override void Bind()
    {

        if (_BindId)
        {
            if (_IdIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Mentor._IdProperty, IdChanged, GetIdTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Mentor._IdProperty, IdChanged);
            }
        }

        if (_BindClientId)
        {
            if (_ClientIdIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Mentor._ClientIdProperty, ClientIdChanged, GetClientIdTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Mentor._ClientIdProperty, ClientIdChanged);
            }
        }

        if (_BindName)
        {
            if (_NameIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Mentor._NameProperty, NameChanged, GetNameTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Mentor._NameProperty, NameChanged);
            }
        }

        if (_BindQuotes)
        {
            if (_QuotesIsTwoWay)
            {
                ViewBindings.BindProperty(this, () => Mentor._QuotesProperty, QuotesChanged, GetQuotesTwoWayValue);
            }
            else
            {
                ViewBindings.BindProperty(this, () => Mentor._QuotesProperty, QuotesChanged);
            }
        }

    }

    public override ViewModel CreateModel()
    {
        // Resolves MentorController from the shared container and requests the model through it,
        // so it needs a registered MentorController.
        return RequestViewModel(GameManager.Container.Resolve<MentorController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // The cast throws InvalidCastException if a model of another type is passed in.
        MentorViewModel model = (MentorViewModel)viewModel;
        model.Id = _Id;
        model.ClientId = _ClientId;
        model.Name = _Name;
        model.Quotes = _Quotes;
    }

}
