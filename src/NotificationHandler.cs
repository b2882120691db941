/*
 * In Start, subscribes OnNotificationReceived to PushNotificationManager's static notification
 * event. Runs DisplayNotification each time Unity calls OnLevelWasLoaded after a scene load.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationHandler : MonoBehaviour 
{
	void Start() 
	{
		PushNotificationManager.remoteNotificationReceived += OnNotificationReceived;
	}
	
	private void OnNotificationReceived(Dictionary<string, Dictionary<string, object>> notification)
	{
	}
	
	
	private void DisplayNotification()
	{

	}
	
	private bool CanDisplayNotification()
	{
		return true;
	}
	
	private void OnLevelWasLoaded(int levelID)
	{
		DisplayNotification();
	
	}
}
