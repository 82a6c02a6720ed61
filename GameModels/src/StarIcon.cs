using UnityEngine;

/// <summary>
/// A mission star with its empty and full sprites.
/// </summary>
public class StarIcon : MonoBehaviour
{
	public GameObject empty;
	public GameObject full;
}
