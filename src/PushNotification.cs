/*
 * Talks to a Java notification plugin through Unity's Android interop. Each call fetches the
 * current Android activity from UnityPlayer, gets the plugin's shared instance, hands it that
 * activity as context, then makes one plugin call. The constructor schedules a notification, while
 * getSend and currentMessage read back plugin state. Only the constructor checks for Android; the
 * two readers do not.
 */
using UnityEngine;

public class PushNotification
{
	
	/// <summary>
	/// Both fields are overwritten by every method, so they hold whatever the latest call fetched.
	/// </summary>
	AndroidJavaObject playerActivityContext;
	AndroidJavaObject notificationObject;
	public string[] strings;
	
	public PushNotification (string[] notificationStrings, int timeIntervalSeconds)
	{
		// On other platforms, including the Editor, the constructor does nothing and both fields
		// stay null.
		if (Application.platform == RuntimePlatform.Android) { //Unity Editor not support Android Plugin library~! :P
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
				{
				playerActivityContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			}
			
			using (AndroidJavaClass notificationPlugin = new AndroidJavaClass ("com.itworks.pushnotifications.PushNotifications")) {
				if (notificationPlugin != null) {
					notificationObject = notificationPlugin.CallStatic<AndroidJavaObject> ("instance");
					notificationObject.Call ("setContext", playerActivityContext);
					// The string array and the interval in seconds are passed to the plugin
					// unchanged.
					notificationObject.Call ("SendNotification", notificationStrings, timeIntervalSeconds);
				}
			}
		}
	}
	
	public bool getSend(){
		bool mysend = false;
		
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
			playerActivityContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		using (AndroidJavaClass notificationPlugin = new AndroidJavaClass ("com.itworks.pushnotifications.PushNotifications")) {
			if (notificationPlugin != null) {
				notificationObject = notificationPlugin.CallStatic<AndroidJavaObject> ("instance");
				notificationObject.Call ("setContext", playerActivityContext);
				mysend = notificationObject.Call<bool>("getSend");
			}
		}
		return mysend;
		
	}
	
	public string currentMessage(){
		string mycurrentMessage = string.Empty;
		
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
			playerActivityContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		using (AndroidJavaClass notificationPlugin = new AndroidJavaClass ("com.itworks.pushnotifications.PushNotifications")) {
			if (notificationPlugin != null) {
				notificationObject = notificationPlugin.CallStatic<AndroidJavaObject> ("instance");
				notificationObject.Call ("setContext", playerActivityContext);
				mycurrentMessage = notificationObject.Call<string>("currentMessage");
			}
		}
		return mycurrentMessage;
		
	}
}
