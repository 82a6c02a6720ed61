// Stand-in for the MVVM framework (uFrame 1.x family): scene managers and the GameManager that
// starts them, holds the shared container and switches between scenes.
using System;
using System.Collections;
using UnityEngine;

public delegate void UpdateProgressDelegate(string message, float progress);

/// <summary>
/// Put on an object of a scene: when it wakes, GameManager makes it the active scene manager and
/// runs Setup, then Load (as a coroutine) and OnLoaded.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public Container Container
    {
        get { return GameManager.Container; }
    }

    public virtual void Setup()
    {
    }

    public virtual IEnumerator Load(UpdateProgressDelegate progress)
    {
        yield break;
    }

    public virtual void OnLoaded()
    {
    }

    private void Awake()
    {
        GameManager.StartScene(this);
    }

    internal IEnumerator LoadScene()
    {
        yield return StartCoroutine(Load((message, progress) => { }));
        OnLoaded();
    }
}

public static class GameManager
{
    private static Container _container = new Container();
    private static Func<SceneManager, bool> _pendingSetup;

    public static Container Container
    {
        get { return _container; }
    }

    internal static SceneManager ActiveSceneManager { get; private set; }

    /// <summary>
    /// Starts the given levels with a new container: the first replaces the loaded levels, the others
    /// are added to it. setup is applied to the scene manager of type T before its Setup runs.
    /// </summary>
    public static void SwitchGameAndLevel<T>(Action<T> setup, params string[] levels) where T : SceneManager
    {
        _container = new Container();
        _pendingSetup = sceneManager =>
        {
            if (!(sceneManager is T)) return false;
            setup((T)sceneManager);
            return true;
        };
        Application.LoadLevel(levels[0]);
        for (var i = 1; i < levels.Length; i++) Application.LoadLevelAdditiveAsync(levels[i]);
    }

    /// <summary>A scene manager that starts while no other is alive starts with a new container.</summary>
    internal static void StartScene(SceneManager sceneManager)
    {
        if (ActiveSceneManager == null) _container = new Container();
        ActiveSceneManager = sceneManager;
        if (_pendingSetup != null && _pendingSetup(sceneManager)) _pendingSetup = null;
        sceneManager.Setup();
        sceneManager.StartCoroutine(sceneManager.LoadScene());
    }
}
