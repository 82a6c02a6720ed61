// Stand-in for the MVVM framework (uFrame 1.x family): the view base class (a MonoBehaviour) and
// ViewComponent, a behaviour that works on the view of its GameObject.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ViewBase : MonoBehaviour
{
    // Like Unity's serializer, Instantiate copies none of these: a clone starts with no view model.
    [NonSerialized] private List<ModelViewModelCollectionBinding> _pendingBindings;
    [NonSerialized] private ViewModel _viewModelObject;
    [NonSerialized] private bool _instantiated;

    public abstract Type ViewModelType { get; }

    public abstract bool IsMultiInstance { get; }

    public ViewModel ViewModelObject
    {
        get { return _viewModelObject; }
        set { _viewModelObject = value; }
    }

    /// <summary>Set when InstantiateView gave the view its view model.</summary>
    public bool Instantiated
    {
        get { return _instantiated; }
        set { _instantiated = value; }
    }

    public abstract void Bind();

    public abstract ViewModel CreateModel();

    protected abstract void InitializeViewModel(ViewModel viewModel);

    public virtual void Awake()
    {
    }

    /// <summary>
    /// Takes a view model unless one was given (CreateModel), then binds; the collection bindings
    /// that Bind made fill their views once Bind has returned, as their handlers are set after the
    /// BindToViewCollection call.
    /// </summary>
    public virtual void Start()
    {
        if (ViewModelObject == null) ViewModelObject = CreateModel();
        Bind();
        var bindings = _pendingBindings;
        _pendingBindings = null;
        if (bindings != null) foreach (var binding in bindings) binding.Start();
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    internal void AddCollectionBinding(ModelViewModelCollectionBinding binding)
    {
        if (_pendingBindings == null) _pendingBindings = new List<ModelViewModelCollectionBinding>();
        _pendingBindings.Add(binding);
    }

    /// <summary>
    /// A single-instance view takes the view model registered in the container for its type. A
    /// multi-instance one (or one whose model is not registered) gets a new one from the controller
    /// (or, with no controller registered, an uncontrolled new one), and the inspector values are
    /// copied into it.
    /// </summary>
    protected ViewModel RequestViewModel(Controller controller)
    {
        if (!IsMultiInstance)
        {
            var registered = (ViewModel)GameManager.Container.Resolve(ViewModelType);
            if (registered != null) return registered;
        }
        var viewModel = controller != null ? controller.Create() : (ViewModel)Activator.CreateInstance(ViewModelType);
        InitializeViewModel(viewModel);
        return viewModel;
    }

    /// <summary>
    /// Makes the default view of the model, from the prefab registered under the model's type name
    /// with "ViewModel" replaced by "View" (e.g. "MissionView"), as a child of this view. Null for a
    /// null model.
    /// </summary>
    public ViewBase InstantiateView(ViewModel model)
    {
        if (model == null) return null;
        var name = model.GetType().Name;
        return transform.InstantiateView(name.Substring(0, name.Length - "Model".Length), model);
    }

    public ViewBase InstantiateView(GameObject prefab, ViewModel model)
    {
        return transform.InstantiateView(prefab, model);
    }

    public void ExecuteCommand(ICommand command)
    {
        command.Execute();
    }

    public void ExecuteCommand(ICommand command, object argument)
    {
        command.Parameter = argument;
        command.Execute();
    }
}

public class ViewComponent : MonoBehaviour
{
    [NonSerialized] private ViewBase _view;

    /// <summary>The view on the same GameObject.</summary>
    public ViewBase View
    {
        get
        {
            if (_view == null) _view = GetComponent<ViewBase>();
            return _view;
        }
    }

    public virtual void Awake()
    {
    }
}
