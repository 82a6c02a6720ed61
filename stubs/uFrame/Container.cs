// Stand-in for the MVVM framework (uFrame 1.x family): the dependency container that scenes,
// controllers and views share (GameManager.Container).
using System;
using System.Collections.Generic;

public class Container
{
    private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

    /// <summary>Registers under typeof(T), replacing an earlier instance. The flag is always false at the callers and unused here.</summary>
    public void RegisterInstance<T>(T instance, bool injectNow) where T : class
    {
        _instances[typeof(T)] = instance;
    }

    /// <summary>The instance registered for T, or null.</summary>
    public T Resolve<T>() where T : class
    {
        return (T)Resolve(typeof(T));
    }

    internal object Resolve(Type type)
    {
        object instance;
        return _instances.TryGetValue(type, out instance) ? instance : null;
    }

    /// <summary>The registered view model whose type is named name + "ViewModel", or null.</summary>
    internal ViewModel ResolveViewModel(string name)
    {
        foreach (var instance in _instances.Values)
            if (instance is ViewModel && instance.GetType().Name == name + "ViewModel") return (ViewModel)instance;
        return null;
    }

    /// <summary>Sets every [Inject] property of every registered instance to the instance registered for the property's type (null if none).</summary>
    public void InjectAll()
    {
        foreach (var instance in new List<object>(_instances.Values))
            foreach (var property in instance.GetType().GetProperties())
                if (property.IsDefined(typeof(InjectAttribute), true) && property.CanWrite)
                    property.SetValue(instance, Resolve(property.PropertyType), null);
    }
}
