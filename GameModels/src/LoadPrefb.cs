/*
 * On press-down, loads the prefab named by PrefbName from Resources, adds it under the game view's
 * hover panel and shows its PopupBase.
 */
using UnityEngine;

internal class LoadPrefb : MonoBehaviour
{
    public string PrefbName;
    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            var prefb = (GameObject)Resources.Load(PrefbName);
            var pop = NGUITools.AddChild(MarketMadnessGameView.instance.hoverPanel.gameObject, prefb).GetComponent<PopupBase>();
            pop.Show();
        }
    }
}
