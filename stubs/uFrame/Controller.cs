// Stand-in for the MVVM framework (uFrame 1.x family): the controller base. Controllers are plain
// objects; their coroutines run on one hidden runner behaviour that the scene's controllers share, so
// StopAllCoroutines stops every controller's coroutines.
using System.Collections;
using UnityEngine;

public abstract class Controller
{
    private static CoroutineRunner _runner;

    public Container Container
    {
        get { return GameManager.Container; }
    }

    public abstract void WireCommands(ViewModel viewModel);

    public abstract ViewModel CreateEmpty();

    public abstract void Initialize(ViewModel viewModel);

    /// <summary>Makes a view model, wires its commands to this controller, then initializes it.</summary>
    public ViewModel Create()
    {
        var viewModel = CreateEmpty();
        WireCommands(viewModel);
        Initialize(viewModel);
        return viewModel;
    }

    /// <summary>Calls the public method of that name on the active scene manager (e.g. "Quit", "Play").</summary>
    public void GameEvent(string name)
    {
        var sceneManager = GameManager.ActiveSceneManager;
        sceneManager.GetType().GetMethod(name, System.Type.EmptyTypes).Invoke(sceneManager, null);
    }

    /// <summary>The registered view model named name + "ViewModel" (e.g. "Player"), or null. The flag is always false at the callers and unused here.</summary>
    public ViewModel GetByName(string name, bool create)
    {
        return Container.ResolveViewModel(name);
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return Runner.StartCoroutine(routine);
    }

    public void StopAllCoroutines()
    {
        if (_runner != null) _runner.StopAllCoroutines();
    }

    private CoroutineRunner Runner
    {
        get
        {
            // Made again if a level load destroyed it.
            if (_runner == null)
                _runner = new GameObject("Controller coroutines").AddComponent<CoroutineRunner>();
            return _runner;
        }
    }

    private class CoroutineRunner : MonoBehaviour
    {
    }
}
