// Stand-in for the MVVM framework (uFrame 1.x family): observable view model properties
// (ModelPropertyBase, P<T>) and the observable collection ModelCollection<T>.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

public abstract class ModelPropertyBase
{
    /// <summary>Raised with the boxed new value, after it is stored.</summary>
    public event Action<object> PropertyChanged;

    public abstract object ObjectValue { get; set; }

    protected void OnPropertyChanged(object value)
    {
        if (PropertyChanged != null) PropertyChanged(value);
    }
}

public class P<T> : ModelPropertyBase
{
    private T _value;

    /// <summary>Stores the value, then raises PropertyChanged; setting an equal value raises nothing.</summary>
    public T Value
    {
        get { return _value; }
        set
        {
            if (EqualityComparer<T>.Default.Equals(_value, value)) return;
            _value = value;
            OnPropertyChanged(value);
        }
    }

    public override object ObjectValue
    {
        get { return Value; }
        set { Value = (T)value; }
    }
}

/// <summary>
/// A live collection of view models; every add and remove (Clear and the Value setter included) is
/// told to the view collection bindings.
/// </summary>
public class ModelCollection<T> : Collection<T> where T : ViewModel
{
    internal event Action<ViewModel> ItemAdded;
    internal event Action<ViewModel> ItemRemoved;

    /// <summary>Replaces the contents of this same collection.</summary>
    public List<T> Value
    {
        set
        {
            Clear();
            foreach (var item in value) Add(item);
        }
    }

    protected override void InsertItem(int index, T item)
    {
        base.InsertItem(index, item);
        if (ItemAdded != null) ItemAdded(item);
    }

    protected override void RemoveItem(int index)
    {
        var item = this[index];
        base.RemoveItem(index);
        if (ItemRemoved != null) ItemRemoved(item);
    }

    protected override void ClearItems()
    {
        var items = new List<T>(this);
        base.ClearItems();
        if (ItemRemoved != null) foreach (var item in items) ItemRemoved(item);
    }
}
