// Stand-in for the MVVM framework (uFrame 1.x family): binding view handlers to view model
// properties and collections. A binding ends by itself once its view is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ViewBindings
{
    /// <summary>
    /// Calls changed on every change of the property, and once at once with the current value
    /// unless that is null: the views' handlers show state that is already in the model when the
    /// view binds (a location's lock, a mission's stars, the top bar's capital), while the generated
    /// handlers of view-model-typed properties cannot take a null (they destroy the child view).
    /// The two-way getter is taken but not read: no view supplies one for a property it binds.
    /// </summary>
    public static void BindProperty<T>(this ViewBase view, Func<P<T>> source, Action<T> changed, Func<T> twoWayGetter = null)
    {
        var property = source();
        Action<object> handler = null;
        handler = value =>
        {
            if (view == null)
            {
                property.PropertyChanged -= handler;
                return;
            }
            changed((T)value);
        };
        property.PropertyChanged += handler;
        if (property.Value != null) changed(property.Value);
    }

    /// <summary>
    /// Shows a view for each item of the collection, and follows its adds and removes. The views of
    /// the items already there are made when the view's Bind has returned.
    /// </summary>
    public static ModelViewModelCollectionBinding BindToViewCollection<T>(this ViewBase view, Func<ModelCollection<T>> source, bool viewFirst) where T : ViewModel
    {
        var collection = source();
        var binding = new ModelViewModelCollectionBinding(view);
        binding.Begin = () =>
        {
            foreach (var item in collection) binding.Add(item);
            collection.ItemAdded += binding.Add;
            collection.ItemRemoved += binding.Remove;
        };
        binding.End = () =>
        {
            collection.ItemAdded -= binding.Add;
            collection.ItemRemoved -= binding.Remove;
        };
        if (viewFirst) binding.ViewFirst();
        view.AddCollectionBinding(binding);
        return binding;
    }
}

public class ModelViewModelCollectionBinding
{
    private readonly ViewBase _owner;
    private readonly Dictionary<ViewModel, ViewBase> _views = new Dictionary<ViewModel, ViewBase>();
    private Action<ViewBase> _addHandler;
    private Action<ViewBase> _removeHandler;
    private Func<ViewModel, ViewBase> _createHandler;
    private Transform _parent;
    private bool _viewFirst;
    private Queue<ViewBase> _sceneViews;

    internal Action Begin;
    internal Action End;

    internal ModelViewModelCollectionBinding(ViewBase owner)
    {
        _owner = owner;
    }

    public ModelViewModelCollectionBinding SetAddHandler(Action<ViewBase> handler)
    {
        _addHandler = handler;
        return this;
    }

    public ModelViewModelCollectionBinding SetRemoveHandler(Action<ViewBase> handler)
    {
        _removeHandler = handler;
        return this;
    }

    public ModelViewModelCollectionBinding SetCreateHandler(Func<ViewModel, ViewBase> handler)
    {
        _createHandler = handler;
        return this;
    }

    /// <summary>Where item views go; the owner view's transform by default.</summary>
    public ModelViewModelCollectionBinding SetParent(Transform parent)
    {
        _parent = parent;
        return this;
    }

    /// <summary>The item views already under the parent are given the first items, before new views are made.</summary>
    public ModelViewModelCollectionBinding ViewFirst()
    {
        _viewFirst = true;
        return this;
    }

    private Transform Parent
    {
        get { return _parent != null ? _parent : _owner.transform; }
    }

    internal void Start()
    {
        if (_viewFirst)
        {
            _sceneViews = new Queue<ViewBase>();
            foreach (var view in Parent.GetComponentsInChildren<ViewBase>())
                if (view != _owner) _sceneViews.Enqueue(view);
        }
        Begin();
    }

    internal void Add(ViewModel item)
    {
        if (_owner == null)
        {
            End();
            return;
        }
        ViewBase view;
        if (_sceneViews != null && _sceneViews.Count > 0)
        {
            view = _sceneViews.Dequeue();
            view.ViewModelObject = item;
            view.Instantiated = true;
        }
        else
        {
            view = _createHandler != null ? _createHandler(item) : _owner.InstantiateView(item);
            if (view == null) return;
            view.transform.parent = Parent;
        }
        _views[item] = view;
        if (_addHandler != null) _addHandler(view);
    }

    internal void Remove(ViewModel item)
    {
        if (_owner == null)
        {
            End();
            return;
        }
        ViewBase view;
        if (!_views.TryGetValue(item, out view)) return;
        _views.Remove(item);
        if (_removeHandler != null) _removeHandler(view);
    }
}
