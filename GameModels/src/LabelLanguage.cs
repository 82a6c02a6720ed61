/*
 * Shows a localized string on the sibling UILabel. The string is looked up in LanguageManager by
 * key and applied with that manager's current font, and the object is registered with the manager
 * on Start.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UILabel))]
public class LabelLanguage:MonoBehaviour
{
    public string key;
    private UILabel _label;
	void Start () {
	    _label = GetComponent<UILabel>();
        MonoSingleton<LanguageManager>.instance.AddLabel(this);
        SetLabelValue();
        
	}

    public string Key
    {
        get { return key; }
        set { key = value; SetLabelValue(); }
    }

    /// <summary>
    /// An empty key leaves the label's text as it is. A lookup that throws shows the raw key
    /// instead of a translation.
    /// </summary>
    public void SetLabelValue()
    {
        _label = GetComponent<UILabel>();
        if (Key == string.Empty)
            return;
        _label.trueTypeFont = MonoSingleton<LanguageManager>.instance.currentFont;
        try
        {
            _label.text = MonoSingleton<LanguageManager>.instance.GetValue(Key);
        }
        catch (Exception)
        {
            _label.text = Key;
        }
    }

    /// <summary>
    /// Setting text first clears Key, so a later SetLabelValue call returns early and does not
    /// overwrite the literal text.
    /// </summary>
    public string text
    {
        get { return _label.text; }
        set
        {
            Key = string.Empty;
            SetLabel(value);
        }
    }

    public void SetLabel(string str)
    {
        _label = GetComponent<UILabel>();
        _label.text = str;
    }
    
    /// <summary>
    /// Appends a suffix to the translated value, or to the raw key if the lookup throws. For
    /// example, key "score" with str ": 5" gives the translation followed by ": 5".
    /// </summary>
    public void AddText(string str)
    {
        _label = GetComponent<UILabel>();
        try
        {
            _label.text = MonoSingleton<LanguageManager>.instance.GetValue(Key) + str;
        }
        catch (Exception)
        {
            _label.text = Key + str;
        }
    }
    
}
