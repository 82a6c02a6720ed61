/*
 * A serializable holder for a list of scene names.
 */
using System;

[Serializable]
public sealed class GameSceneSettings
{
	public string[] _Scenes;
}
