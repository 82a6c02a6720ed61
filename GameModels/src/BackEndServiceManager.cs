using System;
using System.Collections;
using System.Collections.Generic;
using GameModels.Game;
using UnityEngine;

/// <summary>
/// Client of the game server's player-data service, used by GameDataSync's steady-state sync.
/// </summary>
public class BackEndServiceManager
{
	public static readonly BackEndServiceManager Instance = new BackEndServiceManager();

	/// <summary>
	/// Asks the server for the whole profile and calls back with the status and, when the status
	/// is OK, the profile.
	/// </summary>
	public IEnumerator GetPlayerDataCoroutine(Action<PlayerDataResponse> callback)
	{
		WWW www = new WWW(MonoSingleton<BackEnd>.instance.GetBaseUrl() + "/player/data");
		yield return www;
		PlayerDataResponse response = new PlayerDataResponse();
		response.StatusMessage = new ServiceStatusViewModel();
		if (string.IsNullOrEmpty(www.error))
		{
			response.StatusMessage.Code = ServiceStatusViewModel.OK;
			response.Response = new PlayerData(JSON.Parse(www.text));
		}
		else
		{
			// Unity's error text starts with the HTTP status, e.g. "404 Not Found".
			int.TryParse(www.error.Split(' ')[0], out response.StatusMessage.Code);
			response.StatusMessage.Message = www.error;
		}
		callback(response);
	}
}

public class PlayerDataResponse
{
	public ServiceStatusViewModel StatusMessage;
	public PlayerData Response;
}

public class ServiceStatusViewModel
{
	public const int OK = 200;

	public int Code;
	public string Message;
}

public class Setting
{
	public string Name { get; set; }
	public string Value { get; set; }
}

public class RuntimeAssetParam
{
	public string Name { get; set; }
	public string Value { get; set; }
}

/// <summary>
/// The player's settings by name, as the server last sent them.
/// </summary>
public class PlayerSettings
{
	private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

	public void Reset()
	{
		_values.Clear();
	}

	public void UpdateSetting(string name, string value)
	{
		_values[name] = value;
	}
}
