using UnityEngine;

/// <summary>
/// Result panel shown when a bet ends; its button collects the trade and closes the panel.
/// </summary>
public class BetEndWindow : MonoBehaviour
{
	public GameObject wonPanel;
	public GameObject lostPanel;

	private GraphView _graph;

	public void Show(EntryStatus result, GraphView graph)
	{
		_graph = graph;
		wonPanel.SetActive(result == EntryStatus.Won);
		lostPanel.SetActive(result != EntryStatus.Won);
		UIButton collectButton = GetComponentInChildren<UIButton>();
		collectButton.onClick.Clear();
		collectButton.onClick.Add(new EventDelegate(Collect));
	}

	void Collect()
	{
		_graph.betEndPrefab.SetActive(false);
		_graph.ExecuteCollect();
	}
}
