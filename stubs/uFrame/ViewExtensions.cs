// Stand-in for the MVVM framework (uFrame 1.x family): making views from prefabs and finding view
// prefabs. Prefabs come from the engine stand-in's prefab registry, through Resources.Load.
using UnityEngine;

public static class ViewExtensions
{
    /// <summary>The view model of a view, or of the view a ViewComponent belongs to.</summary>
    public static T GetViewModel<T>(this MonoBehaviour behaviour) where T : ViewModel
    {
        var view = behaviour as ViewBase;
        if (view == null) view = ((ViewComponent)behaviour).View;
        return view.ViewModelObject as T;
    }

    /// <summary>Makes a view from the prefab registered under viewName, as a child of parent.</summary>
    public static ViewBase InstantiateView(this Transform parent, string viewName, ViewModel model)
    {
        var prefab = Resources.Load<GameObject>(viewName);
        if (prefab == null)
        {
            Debug.LogWarning("No view prefab registered as " + viewName);
            return null;
        }
        return parent.InstantiateView(prefab, model);
    }

    /// <summary>Clones the prefab under parent and gives its view the model before returning; the view binds at its Start.</summary>
    internal static ViewBase InstantiateView(this Transform parent, GameObject prefab, ViewModel model)
    {
        var instance = (GameObject)Object.Instantiate(prefab);
        instance.transform.parent = parent;
        var view = instance.GetComponent<ViewBase>();
        view.ViewModelObject = model;
        view.Instantiated = true;
        return view;
    }
}

public static class UFrame
{
    public static class ViewManager
    {
        /// <summary>The view prefab registered under that name, else the scene's live object of that name.</summary>
        public static GameObject FindView(string name)
        {
            var prefab = Resources.Load<GameObject>(name);
            return prefab != null ? prefab : GameObject.Find(name);
        }
    }
}
