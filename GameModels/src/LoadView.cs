/*
 * Loading screen. Start scales the screen, logs an entrance event when not on WebGL, starts
 * loading the Game scene additively and initializes OneSignal. The coroutine shows a random quote,
 * starts the backend, waits for the scene and then for AppData to be ready, and only then destroys
 * the screen. OnGUI advances the progress bar meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoadView : MonoSingleton<LoadView> {
	public GameObject LanguageManagerGO;
	public	GameObject	screen;
	public  UILabel lbl;
	public string Version = "1.41";
	public UIWidget widget;

	private string[] _qouteKeysWelcomeScreen ={
		"Play the Market !\nThe Stock market Game you wouldn't trade for the world",		
		"What's in Market Madness?\nReal Market Data - Fast Results - Zero Risk",		
		"Trade Up !\nBecome a Wall Street Ninja \nNo suits required!",		
		"Raise Your Stocks among friends\nIn the business world it's all about connections",		
		"Become a Shark Trader\n Play -Learn -Earn" 
	};

	public void Start () 
	{
		// The scale is the widget width divided by 1820; for example, a 910-wide widget gives 0.5.
		screen.transform.localScale = Vector3.one * (widget.width / 1820f);
		if (Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GameAnalyticsSDK.Events.GA_Design.NewEvent("entrance");
		}
		StartCoroutine (LoadALevel ("Game"));
		OneSignal.Init ("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	}

	static void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive)
	{
	}

	private AsyncOperation async = null; // When assigned, load is in progress.

	IEnumerator LoadALevel(string levelName)
	{
	
		lbl.text = GetRandomQouteKeyWelcomeScreen();
		yield return new WaitForFixedUpdate();
		async = Application.LoadLevelAdditiveAsync(levelName); // Application.LoadLevelAsync sends a level to load into the background.
			// The product name and backend init are set up right after the load starts, so they
			// run while the scene is still loading.
			AppData.instance.ProductName = ProductName;
			MonoSingleton<BackEnd>.instance.Init();
		yield return async; // When the load is finished, continue on...
		
		while(!AppData.instance.IsReady)
		{
			yield return new WaitForFixedUpdate();
		}
		Destroy(screen.gameObject);
		if (Debug.isDebugBuild)
		{
			Debug.Log("LoadALevelDestroy(screen.gameObject)");
		}
	}
	public string GetRandomQouteKeyWelcomeScreen()
	{
		var random = NGUITools.RandomRange(0, _qouteKeysWelcomeScreen.Length - 1);
		return _qouteKeysWelcomeScreen[random];
	}
	
	public ProductName ProductName;
	public  UIProgressBar ProgressBar;
	
	void OnGUI()
	{
		// While loading, the bar moves 0.05 per GUI call until it reaches the load progress, then
		// creeps by 0.002. Before the load starts, it also creeps by 0.002.
		if(async!=null){
			if(ProgressBar.value<async.progress)
				ProgressBar.value+=0.05f;
			else
				ProgressBar.value+=0.002f;
		}else{
			ProgressBar.value+=0.002f;
		}

		
	}
}
