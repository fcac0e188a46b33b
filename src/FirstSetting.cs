/*
 * Runs the app's startup setup once: it applies the saved screen-sleep choice, resets the stored
 * rotate value to 0, then starts the plugin, Google Play Games, the registration call and the
 * analytics session.
 */
using UnityEngine;
using GooglePlayGames;

public class FirstSetting
{
	private static bool _isInit = false;
	
	public static void Init()
	{
		// The static flag makes every call after the first return at once.
		if( _isInit == true )
			return;
		
		_isInit = true;
		
		Screen.sleepTimeout = GameSetting.GS_SLEEP ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
		PlayerPrefs.SetInt( "GS_Rotate", 0 );

		IgaworksUnityPluginAOS.InitPlugin();
		IgaworksUnityPluginAOS.Common.startApplication();
		
		//Google Playerservice Init
		PlayGamesPlatform.Activate();
		
		AndroidManager.GetInstance().RegidCall();
		MonoSingleton<GoogleAnalyticsV3>.Instance.Initialize();
		MonoSingleton<GoogleAnalyticsV3>.Instance.StartSession();
	}
}
