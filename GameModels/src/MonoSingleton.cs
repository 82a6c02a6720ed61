using UnityEngine;

/// <summary>
/// One instance of T per game: the first read of instance finds it in the scene, or makes it on a
/// new GameObject named after T, and runs Init once.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T _instance;

	/// <summary>
	/// Set by Init, so a later read of instance does not run it again. An override that must not
	/// run twice checks it before calling base.Init (LoadView also calls BackEnd's Init itself).
	/// </summary>
	protected bool IsInitialized { get; private set; }

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			if (!_instance.IsInitialized)
			{
				_instance.Init();
			}
			return _instance;
		}
	}

	public virtual void Init()
	{
		IsInitialized = true;
	}
}
