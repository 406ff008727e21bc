/*
 * Checks the services the menu starts: reminders on pause and resume, push messaging, ads and
 * analytics. Each is observed through Log lines, preferences or the service objects' own state.
 */
using UnityEngine;
using Xunit;

public class ServicesTests : Play
{
	[Fact]
	public void Leaving_schedules_four_reminders_and_coming_back_cancels_them()
	{
		Menu();
		Assert.True(Logged("oldDate: "));
		Tap("pause");
		var reminders = AndroidNotificationManager.instance.Scheduled;
		// Delays are in seconds; 86400 is one day, so the reminders fall at 1, 3, 5 and 7 days.
		Assert.Equal(new[] { 86400, 259200, 432000, 604800 }, reminders.ConvertAll(n => n.Time));
		Assert.NotEqual("", PlayerPrefs.GetString("sysString"));
		// Coins change while paused so the resume check can show Cash_Text is reread from
		// preferences.
		PlayerPrefs.SetInt("TotalCoins", 900);
		Log.Clear();
		Tap("resume");
		Assert.True(Logged("Difference: "));
		Assert.Equal("900", TextOf("MainMenu/Cash_Text"));
		Assert.Empty(reminders);
	}

	[Fact]
	public void Push_service_starts_and_its_results_show_popups()
	{
		Menu();
		Assert.True(Logged("[GCM] push service started"));
		GoogleCloudMessageService.instance.RgisterDevice();
		Assert.True(Logged("[Popup] Reg Failed: GCM Registration failed :("));
		GoogleCloudMessageService.instance.LoadLastMessage();
		Assert.True(Logged("[Popup] Message Loaded: Last GCM Message: "));
	}

	[Fact]
	public void Ads_and_analytics_show_what_they_are_asked_for()
	{
		Menu();
		Assert.False(Logged("[AdMob] banner shown"));
		// The banner isn't there at start but is on screen after 1.1 seconds.
		Wait(1.1f);
		Assert.True(AllAds.Instance.banner.IsOnScreen);
		foreach (string ad in new[] { "ShowUnityVideo", "ShowAdmobIntersitial", "ShowAdmobIntersitial", "ShowHeyzAppVideo", "ShowHeyzAppRewardsVideo", "LogAnalytics", "DestroyAdmobBanner" })
			Tap("AllAds " + ad);
		Assert.True(Logged("[Unity Ads] video shown"));
		Assert.Equal(2, Log.FindAll(line => line.StartsWith("[AdMob] interstitial shown")).Count);
		Assert.True(Logged("[Heyzap] interstitial shown"));
		Assert.True(Logged("[Heyzap] rewarded video shown"));
		Assert.True(Logged("[Analytics] event Category / Action / label = 100, screen: main"));
		Assert.False(AllAds.Instance.banner.IsOnScreen);
	}

	[Fact]
	public void Ad_free_players_see_no_ads_from_the_game()
	{
		// For other players the Exit button shows a video, as the menu tests check. Here no video
		// or interstitial may appear anywhere along the level, pause, Next and Exit path.
		Level(0, ("AddsFree", 1));
		Tap("UI_Manager Pause_Btn");
		Tap("UI_Manager Next_Btn");
		Wait(0.1f);
		Tap("MainMenu Exit_Btn");
		Assert.False(Logged("[Unity Ads] video shown"));
		Assert.False(Logged("interstitial shown"));
	}
}
