// Stand-in for NGUI's widget components (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIButton,
// UIGrid, UIScrollView, UIProgressBar, UIPopupList, UIInput): plain MonoBehaviours that keep their values.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public float alpha = 1f;

    // Nearest UIRect above this one in the hierarchy.
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                var rect = t.GetComponent<UIRect>();
                if (rect != null) return rect;
            }
            return null;
        }
    }
}

public class UIWidget : UIRect
{
    /// <summary>
    /// In NGUI a widget's alpha is its color's alpha. Here alpha and color.a are separate fields,
    /// so tweening one leaves the other unchanged.
    /// </summary>
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;

    public Vector2 localSize { get { return new Vector2(width, height); } }

    // Corners around the centre: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] worldCorners
    {
        get
        {
            // NGUI takes the pivot and the transform's scale and rotation into account. This stub
            // centres the box on the position and uses width and height unscaled.
            Vector3 p = transform.position;
            float w = width / 2f, h = height / 2f;
            return new[]
            {
                new Vector3(p.x - w, p.y - h, p.z), new Vector3(p.x - w, p.y + h, p.z),
                new Vector3(p.x + w, p.y + h, p.z), new Vector3(p.x + w, p.y - h, p.z),
            };
        }
    }
}

public class UILabel : UIWidget
{
    public string text;
    public Font trueTypeFont;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : UIRect
{
    public float width;
    public float height;

    public Vector2 GetViewSize() { return new Vector2(width, height); }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    // Lays the active children out in one column, cellHeight apart.
    public void Reposition()
    {
        int i = 0;
        foreach (var child in GetComponentsInChildren<Transform>())
        {
            if (child.parent != transform || !child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(0f, -cellHeight * i++, 0f);
        }
    }

    public void ResetPosition() { }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// NGUI moves the scrolled content back to its start here. This stub leaves everything in
    /// place.
    /// </summary>
    public void ResetPosition() { }
}

public class UIInput : MonoBehaviour
{
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public UIWidget backgroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : value > 1f ? 1f : value;
            if (v == mValue) return;
            mValue = v;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    public enum Position { Below, Above }

    public Position position;
    public List<string> items = new List<string>();
    public List<object> itemData = new List<object>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mSelected;

    // Kept by the game's own popup prefab.
    public string LastSelected { get; set; }
    public int BackgroundWidth { get; set; }

    public void AddItem(string text) { AddItem(text, null); }

    public void AddItem(string text, object data)
    {
        items.Add(text);
        itemData.Add(data);
    }

    // Selecting an item makes its data current and fires onChange.
    public string value
    {
        get { return mSelected; }
        set
        {
            if (value == mSelected) return;
            mSelected = value;
            EventDelegate.Execute(onChange);
        }
    }

    public object data
    {
        get
        {
            int i = items.IndexOf(mSelected);
            return i < 0 ? null : itemData[i];
        }
    }

    public void Show() { }

    public void CloseSelf() { }
}
