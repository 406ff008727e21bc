// Stand-ins for the Android Native plug-in (SA_*, AdMob, Google Analytics, local notifications,
// toasts, popups and Google Cloud Messaging). No ad, analytics or push service and no phone are
// here: each prints one line of what it would show or send, and keeps what the scripts read back.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One shared object per T, made on first use and kept across scene loads.</summary>
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T shared;

	public static T instance
	{
		get
		{
			if (shared == null)
			{
				shared = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(shared);
			}
			return shared;
		}
	}

	public static T Instance { get { return instance; } }
}

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
	public bool IsOnScreen { get; private set; }

	public void Show()
	{
		IsOnScreen = true;
		Debug.Log("[AdMob] banner shown");
	}

	public void Hide()
	{
		if (IsOnScreen) Debug.Log("[AdMob] banner hidden");
		IsOnScreen = false;
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	string bannerId, interstitialId;
	bool interstitialsStarted, interstitialLoaded;

	public void Init(string bannerUnitId)
	{
		bannerId = bannerUnitId;
		Debug.Log("[AdMob] init, banner unit " + bannerId);
	}

	public void SetInterstisialsUnitID(string unitId) { interstitialId = unitId; }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		Debug.Log("[AdMob] " + size + " banner created at " + anchor);
		return new GoogleMobileAdBanner();
	}

	public void StartInterstitialAd() { interstitialsStarted = interstitialId != null; }

	/// <summary>
	/// Loading takes no time here: the interstitial is ready as soon as this is called after
	/// StartInterstitialAd has run with a unit ID set. The real plug-in loads it over the network,
	/// where the load can fail.
	/// </summary>
	public void LoadInterstitialAd() { interstitialLoaded = interstitialsStarted; }

	public void ShowInterstitialAd()
	{
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		Debug.Log("[AdMob] interstitial shown, unit " + interstitialId);
	}
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	string trackerId;

	public void SetTrackerID(string id) { trackerId = id; }

	public void StartTracking() { Debug.Log("[Analytics] tracking " + trackerId); }

	public void SendView(string screen) { Debug.Log("[Analytics] view " + screen); }

	public void SendEvent(string category, string action, string label)
	{
		Debug.Log("[Analytics] event " + category + " / " + action + " / " + label);
	}

	public void SendEvent(string category, string action, string label, long value, string key, string keyValue)
	{
		Debug.Log("[Analytics] event " + category + " / " + action + " / " + label + " = " + value + ", " + key + ": " + keyValue);
	}
}

public class AndroidNotificationBuilder
{
	public readonly int Id, Time;
	public readonly string Title, Message;
	public string IconName, SoundName;
	public bool Vibration;

	public AndroidNotificationBuilder(int id, string title, string message, int seconds)
	{
		Id = id;
		Title = title;
		Message = message;
		Time = seconds;
	}

	public void SetIconName(string name) { IconName = name; }

	public void SetSoundName(string name) { SoundName = name; }

	public void SetVibration(bool vibrate) { Vibration = vibrate; }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	/// <summary>The local notifications waiting on the phone.</summary>
	public readonly List<AndroidNotificationBuilder> Scheduled = new List<AndroidNotificationBuilder>();

	public int LaunchNotificationId;

	public event Action<int> OnNotificationIdLoaded;

	public int ScheduleLocalNotification(AndroidNotificationBuilder builder)
	{
		// A notification with the same id replaces the one waiting, as on the phone.
		Scheduled.RemoveAll(n => n.Id == builder.Id);
		Scheduled.Add(builder);
		Debug.Log("[Notifications] #" + builder.Id + " in " + builder.Time + " s: " + builder.Message);
		return builder.Id;
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs)
	{
		Debug.Log("[Notifications] cancelled " + Scheduled.RemoveAll(n => n.Id == id) + " with id " + id);
	}

	public void CancelAllLocalNotifications()
	{
		Scheduled.Clear();
		Debug.Log("[Notifications] all cancelled");
	}

	public void LocadAppLaunchNotificationId()
	{
		if (OnNotificationIdLoaded != null) OnNotificationIdLoaded(LaunchNotificationId);
	}
}

public static class AndroidToast
{
	public static void ShowToastNotification(string text, int duration) { Debug.Log("[Toast] " + text); }
}

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string message) { Debug.Log("[Popup] " + title + ": " + message); }
}

public class GP_GCM_RegistrationResult
{
	public bool isSuccess;
}

/// <summary>No push server exists here: registration fails, and no message ever arrives.</summary>
public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public static event Action<GP_GCM_RegistrationResult> ActionCMDRegistrationResult;
	public static event Action<string> ActionCouldMessageLoaded;

	public string registrationId = "", lastMessage = "";

	public void Init() { Debug.Log("[GCM] push service started"); }

	public void RgisterDevice()
	{
		Debug.Log("[GCM] registering the device: no push server");
		if (ActionCMDRegistrationResult != null) ActionCMDRegistrationResult(new GP_GCM_RegistrationResult { isSuccess = false });
	}

	public void LoadLastMessage()
	{
		if (ActionCouldMessageLoaded != null) ActionCouldMessageLoaded(lastMessage);
	}
}
