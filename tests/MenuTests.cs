/*
 * Checks the main menu scene as a player sees it. Each test seeds saved integer preferences
 * through Menu and opens the scene. It then taps named buttons and reads back which objects are
 * shown, label text and preferences. Pref returning -1 means a key was never written. Labels are
 * compared exactly, so the runs of spaces inside the level descriptions are part of what is
 * checked.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void First_start_shows_balances_gifts_and_first_play_button()
	{
		Menu();
		Assert.Equal("500", TextOf("MainMenu/Cash_Text"));
		Assert.Equal("2", TextOf("MainMenu/Gold_Text"));
		// Cash reads 500 although no TotalCoins key exists, so the first balance shown doesn't
		// come from a saved coin count.
		Assert.False(PlayerPrefs.HasKey("TotalCoins"));
		Assert.Equal(2, Pref("Missiles"));
		Assert.Equal(2, Pref("Grenades"));
		Assert.True(Shown("MainMenu/FirstTimePlay_Btn"));
		Assert.False(Shown("MainMenu/RateUs_PopUp"));
	}

	[Fact]
	public void Saved_settings_rate_prompt_ad_free_and_level_select_are_restored_once()
	{
		// GamePlayed 2 brings up the rate prompt and LevelSelect 1 opens level selection straight
		// away; the asserts below show both are cleared once used.
		Menu(("Music", 0), ("Sound", 0), ("GamePlayed", 2), ("AddsFree", 1), ("LevelSelect", 1), ("UnlockedLevels", 3));
		Assert.True(Shown("MainMenu/Music_Btns[1]"));
		Assert.True(Shown("MainMenu/Sound_Btns[1]"));
		Assert.True(Shown("MainMenu/RateUs_PopUp"));
		Assert.Equal(0, Pref("GamePlayed"));
		Assert.False(Shown("RemoveAdds"));
		Assert.True(Shown("MainMenu/LevelSelection"));
		// With three levels unlocked the description reads 1000 and 2, against the 600 and 2 a new
		// player sees for level 01.
		Assert.Equal("1000                    2", TextOf("MainMenu/Level_Description"));
		Assert.Equal(0, Pref("LevelSelect"));
	}

	[Fact]
	public void Level_selection_starts_a_new_player_on_level_one_and_steps_through_locked_levels()
	{
		Menu();
		Tap("MainMenu MainMenu_play_Btn");
		Assert.True(Shown("MainMenu/LevelSelection"));
		Assert.Equal("Enemy's Den", TextOf("MainMenu/MissionTitle"));
		Assert.Equal("01", TextOf("MainMenu/Level_D_No"));
		Assert.Equal("600                     2", TextOf("MainMenu/Level_Description"));
		Tap("MainMenu Buttons_LR Right");
		Assert.Equal("02", TextOf("MainMenu/Level_D_No"));
		// Level 02 lies past what a new player has unlocked, so both description fields read
		// Locked.
		Assert.Equal("Locked                Locked", TextOf("MainMenu/Level_Description"));
		Tap("MainMenu Buttons_LR Left");
		Assert.Equal("01", TextOf("MainMenu/Level_D_No"));
		Assert.Equal("600                     2", TextOf("MainMenu/Level_Description"));
		// Browsing onto the locked level and back leaves LevelNo at 0.
		Assert.Equal(0, Pref("LevelNo"));
		Tap("MainMenu LevelSelection_Back");
		Assert.True(Shown("MainMenu/Menu"));
		Assert.False(Shown("MainMenu/LevelSelection"));
	}

	[Fact]
	public void Level_selection_walks_back_through_unlocked_levels_of_a_later_mission()
	{
		Menu(("UnlockedLevels", 7));
		Tap("MainMenu MainMenu_play_Btn");
		Assert.Equal("Boulder Trail", TextOf("MainMenu/MissionTitle"));
		Assert.Equal("03", TextOf("MainMenu/Level_D_No"));
		Assert.True(Shown("MainMenu/Level_Buttons[0]"));
		Tap("MainMenu Buttons_LR Left");
		Assert.Equal("02", TextOf("MainMenu/Level_D_No"));
		Assert.Equal("1550                    3", TextOf("MainMenu/Level_Description"));
		// Level 02 of this mission saves LevelNo 6, so the saved value differs from the number
		// shown; seven unlocked levels opened the selection on level 03 of the second mission.
		Assert.Equal(6, Pref("LevelNo"));
	}

	[Fact]
	public void Mission_choice_sets_the_mode_and_locks_levels_until_one_is_picked()
	{
		Menu();
		Tap("MainMenu Level_Btn 3");
		// No mission is chosen yet, so the level tap writes nothing and Pref returns -1.
		Assert.Equal(-1, Pref("LevelNo"));
		Tap("MainMenu GameModeSelection_Btn 3");
		Assert.Equal(3, Pref("LevelMode"));
		Assert.Equal("Antarctic Wars", TextOf("MainMenu/MissionTitle"));
		Assert.Equal("2150                    4", TextOf("MainMenu/Level_Description"));
		Assert.Equal(10, MainMenu.Instance.Level);
		Tap("MainMenu GameMode_Play");
		Assert.True(Shown("MainMenu/LevelSelection"));
		Assert.True(Shown("MainMenu/PlayOff_Btn[0]"));
		Assert.False(MainMenu.Instance.Level_Buttons[29].GetComponent<UnityEngine.UI.Button>().enabled);
		Assert.False(Obj("MainMenu/Level_Buttons[0]/Score/Star2").GetComponent<UnityEngine.UI.Image>().enabled);
		Tap("MainMenu Level_Btn 3");
		Assert.Equal(3, Pref("LevelNo"));
		Assert.Equal("1000                    2", TextOf("MainMenu/M_Description"));
		Tap("MainMenu GameMode_Back");
		Assert.True(Shown("MainMenu/Menu"));
	}

	[Fact]
	public void Settings_save_music_and_sound_and_click_only_with_sound_on()
	{
		Menu();
		// isPlaying on this AudioSource is the test's sign that a tap made a click.
		AudioSource audio = Obj("MainMenu").GetComponent<AudioSource>();
		Tap("MainMenu Settings_Btn");
		Assert.True(Shown("MainMenu/Setting"));
		// Each On button is the one shown while its setting is on; tapping it turns the setting
		// off and saves 0.
		Tap("MainMenu Sound_OnBtn");
		Tap("MainMenu Music_OnBtn");
		Assert.Equal(0, Pref("Music"));
		Assert.Equal(0, Pref("Sound"));
		Assert.True(Shown("MainMenu/Music_Btns[1]"));
		Assert.False(audio.isPlaying);
		Tap("MainMenu Sound_OffBtn");
		Assert.Equal(1, Pref("Sound"));
		Assert.True(audio.isPlaying);
		Tap("MainMenu Music_OffBtn");
		Assert.Equal(1, Pref("Music"));
		Assert.True(Shown("MainMenu/Music_Btns[0]"));
		Tap("MainMenu Setting_Back_Btn");
		Assert.True(Shown("MainMenu/Menu"));
	}

	[Fact]
	public void Exit_dialog_shows_a_video_then_closes_or_quits()
	{
		Menu();
		Tap("MainMenu Exit_Btn");
		Assert.True(Shown("MainMenu/Exit"));
		Assert.True(Logged("[Unity Ads] video shown"));
		Tap("MainMenu No_Btn");
		Assert.False(Shown("MainMenu/Exit"));
		Assert.True(Shown("MainMenu/Menu"));
		Tap("MainMenu Yes_Btn");
		Assert.True(Logged("Application.Quit"));
	}

	[Fact]
	public void Rate_prompt_and_links_open_store_pages()
	{
		Menu(("GamePlayed", 2));
		Tap("MainMenu R_No_Btn");
		Assert.False(Shown("MainMenu/RateUs_PopUp"));
		Tap("MainMenu R_Yes_Btn");
		Assert.Equal(1, Pref("RateisOver"));
		Tap("MainMenu RateUs_Btn");
		Assert.True(Logged("Opening URL: https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier));
		foreach (string link in new[] { "MoreGames", "Link1_Btn", "Link2_Btn", "Link3_Btn" }) Tap("MainMenu " + link);
		// The six covers every store URL logged since the menu opened, the rate buttons' included,
		// not only the four links.
		Assert.Equal(6, Log.FindAll(line => line.StartsWith("Opening URL: https://play.google.com/store/apps/")).Count);
	}

	[Fact]
	public void In_app_popup_store_and_share_buttons()
	{
		Menu(("Sound", 0));
		Tap("MainMenu IN_APP_Button");
		Assert.True(Shown("MainMenu/InAPP_PopUP"));
		Assert.True(Shown("MainMenu/Back_Btns[6]"));
		Tap("MainMenu IN_APP_EXIT");
		Assert.False(Shown("MainMenu/InAPP_PopUP"));
		Tap("MainMenu Sound_OffBtn");
		// Stopping the source after sound is switched on makes the Fb_Like_Btn tap the only thing
		// that can start it playing.
		Obj("MainMenu").GetComponent<AudioSource>().Stop();
		Tap("MainMenu Fb_Like_Btn");
		Assert.True(Obj("MainMenu").GetComponent<AudioSource>().isPlaying);
		Tap("MainMenu Store_Btn");
		Assert.True(Shown("MainMenu/Shop"));
		Assert.False(Shown("MainMenu/Menu"));
	}
}
