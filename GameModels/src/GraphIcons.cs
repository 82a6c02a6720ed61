/*
 * Keeps a grid of trade icons in step with a list: AddIcon makes a container from the prefab,
 * links icon and container both ways and repositions the grid. A click zooms only the matching
 * trade and tweens the others to scaleTo. MinimizeAll and DeleteAll act on every listed icon.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mission's strip of trade icons: one container per graph, and a click zooms that graph
/// while the others shrink to scaleTo.
/// </summary>
public class GraphIcons : MonoSingleton<GraphIcons>
{
	public List<GraphIcon> icons = new List<GraphIcon>();
	public Vector3 scaleTo = Vector3.one;
	public UIGrid grid;
	public GraphIconContainer containerPrefab;

	public void AddIcon(GraphIcon icon)
	{
		GraphIconContainer container = NGUITools.AddChild(grid.gameObject, containerPrefab.gameObject).GetComponent<GraphIconContainer>();
		container.Icon = icon;
		icon.GraphIconContainer = container;
		icons.Add(icon);
		Reposition();
	}

	public void Reposition()
	{
		grid.Reposition();
	}

	public void IconClicked(GraphIconContainer container)
	{
		foreach (GraphIcon icon in icons)
		{
			bool zoomIn = icon.GraphIconContainer == container;
			icon.Trade.IsZoomedIn = zoomIn;
			TweenScale.Begin(icon.View.gameObject, 0.3f, zoomIn ? Vector3.one : scaleTo);
		}
	}

	public void MinimizeAll()
	{
		foreach (GraphIcon icon in icons)
		{
			icon.Trade.IsZoomedIn = false;
			TweenScale.Begin(icon.View.gameObject, 0.3f, scaleTo);
		}
	}

	public void DeleteAll()
	{
		foreach (GraphIcon icon in icons)
		{
			Destroy(icon.GraphIconContainer.gameObject);
		}
		// Cleared after the loop, since changing a list inside its own foreach throws.
		icons.Clear();
	}
}
