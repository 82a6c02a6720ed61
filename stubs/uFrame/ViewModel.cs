// Stand-in for the MVVM framework (uFrame 1.x family): the view model base class.
using System.Collections.Generic;

public abstract class ViewModel
{
    private Dictionary<string, ModelPropertyBase> _properties;

    /// <summary>The view model's P&lt;T&gt; fields, keyed by field name (e.g. "_NameProperty").</summary>
    public Dictionary<string, ModelPropertyBase> Properties
    {
        get
        {
            if (_properties == null)
            {
                _properties = new Dictionary<string, ModelPropertyBase>();
                foreach (var info in GetType().GetFields())
                    if (typeof(ModelPropertyBase).IsAssignableFrom(info.FieldType))
                        _properties[info.Name] = (ModelPropertyBase)info.GetValue(this);
            }
            return _properties;
        }
    }

    public ModelPropertyBase this[string key]
    {
        get { return Properties[key]; }
    }
}
