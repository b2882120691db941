/*
 * PushNotificationManager keeps the first instance as a static singleton. On each Awake it
 * attaches an AndroidNotificationService to its game object as its service. Init passes the Parse
 * application ID and client key from GameDataManager to that service. The service then subscribes
 * to a channel named after the current language. Listeners subscribe to the static
 * remoteNotificationReceived event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TALROLOR.UI;

public class AndroidNotificationService : MonoBehaviour, NotificationInterface 
{
	
	public void Initialize(string applicationID, string clientKey)
	{
		// Initialization finishes at once by going straight to the language channel subscription.
		OnParseInitialized(string.Empty);
	}

	public void SetChannel(string channel)
	{
		ParseAndroid.SubscribeToChannel(channel);
	}

	public void OnParseInitialized(string empty)
	{
		SetChannel(LocalizationManager.Instance.CurrentLanguage);
	}

	public void OnNotificationReceived(IDictionary notification)
	{
	}
}

public class PushNotificationManager : MonoBehaviour
{
	private static PushNotificationManager instance = null;
	public static PushNotificationManager Instance
	{
		get
		{
			return instance;
		}
	}

	public static event System.Action<Dictionary<string, Dictionary<string, object>>> remoteNotificationReceived;

	NotificationInterface service;

	void Awake()
	{
		// Later instances do not replace the registered one, but each one still adds its own
		// service component.
		if(PushNotificationManager.instance == null) {
			PushNotificationManager.instance = this;
		}

		service = this.gameObject.AddComponent<AndroidNotificationService>();
	}
	
	void OnDestroy()
	{
		// Only the registered instance clears the static reference.
		if(instance == this) {
			instance = null;
		}
	}

	public void Init()
	{
		service.Initialize(GameDataManager.Instance.ParseApplicationID, GameDataManager.Instance.ParseClientKey);
	}
}
