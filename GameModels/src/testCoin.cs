using UnityEngine;

/// <summary>
/// Coin burst of the "CoinsAnimation" prefab: bomb throws the coins out, shrinks the burst and
/// removes it.
/// </summary>
public class testCoin : MonoBehaviour
{
	public float spread = 1f;
	public float duration = 0.5f;

	public void bomb()
	{
		foreach (Transform coin in GetComponentsInChildren<Transform>())
		{
			if (coin == transform)
				continue;
			TweenPosition.Begin(coin.gameObject, duration, coin.localPosition + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0));
		}
		TweenScale.Begin(gameObject, duration, Vector3.zero).AddOnFinished(() => Destroy(gameObject));
	}
}
