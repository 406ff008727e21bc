/*
 * Checks the shop reached from the main menu. It covers buying weapons and supply packs against
 * coin and gold balances, equipping a secondary weapon, and switching pages and popups. It also
 * covers the Play path, which saves the level and loads it, first downloading an asset pack from
 * five unlocked levels on. Prices follow from the before and after balances read back as
 * preferences.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	static void OpenShop(params (string key, int value)[] prefs)
	{
		Menu(prefs);
		Tap("MainMenu Store_Btn");
	}

	[Fact]
	public void Shop_opens_with_the_saved_marker_and_owned_weapons_hidden()
	{
		OpenShop(("Secondary_Weapon", 3), ("Ak47Rifle", 1));
		// Markers are indexed from zero while weapon numbers start at one, so Secondary_Weapon 3
		// marks Equipped_Btn[2].
		Assert.True(Shown("MainMenu/Shop/Equipped_Btn[2]"));
		Assert.False(Shown("MainMenu/Shop/Equipped_Btn[0]"));
		Assert.False(Shown("MainMenu/Shop/Weapon_BuyBtn[1]"));
		Assert.True(Shown("MainMenu/Shop/Weapon_BuyBtn[0]"));
	}

	[Fact]
	public void Buying_weapons_spends_coins_and_gold_and_refuses_when_short()
	{
		OpenShop(("TotalCoins", 10000), ("TotalGold", 20));
		Tap("Shop Buy_Weapons 2");
		Assert.Equal(1, Pref("Ak47Rifle"));
		Assert.False(Shown("MainMenu/Shop/Weapon_BuyBtn[1]"));
		Assert.True(Shown("MainMenu/Shop/Purchased_PopUp"));
		// Weapon 2 costs 5000 coins and 8 gold: 10000 and 20 fall to 5000 and 12.
		Assert.Equal("5000", TextOf("MainMenu/Cash_Text"));
		Assert.Equal("12", TextOf("MainMenu/Gold_Text"));
		Tap("Shop Buy_Weapons 6");
		Assert.True(Shown("MainMenu/Shop/Warning_PopUp"));
		// The launcher needs more than the 5000 coins left, so it is refused and no purchase key
		// is written.
		Assert.Equal(-1, Pref("BoughtRPG_Weapon"));
		Tap("Shop Buy_Weapons 1");
		// Weapon 1 costs 3200 coins and 6 gold, taking 5000 and 12 to 1800 and 6.
		Assert.Equal(1800, Pref("TotalCoins"));
		Assert.Equal(6, Pref("TotalGold"));
	}

	[Fact]
	public void Buying_the_launcher_sets_two_missiles()
	{
		OpenShop(("TotalCoins", 6500), ("TotalGold", 15), ("Missiles", 7));
		Tap("Shop Buy_Weapons 6");
		// The launcher sets Missiles to 2 whatever the count was, here dropping it from 7, and
		// costs exactly 6500 coins.
		Assert.Equal(2, Pref("Missiles"));
		Assert.Equal(1, Pref("RPG_Weapon"));
		Assert.Equal(0, Pref("TotalCoins"));
	}

	[Fact]
	public void Supply_packs_add_one_three_or_five()
	{
		OpenShop(("TotalCoins", 20000), ("TotalGold", 40));
		Tap("Shop Buy_Armour 2");
		Tap("Shop Buy_HealthPack 3");
		Tap("Shop Buy_Grenade 1");
		Tap("Shop Buy_Missile 2");
		// Pack 1 adds one, pack 2 three and pack 3 five; Grenades and Missiles start from the two
		// a new player has.
		Assert.Equal(3, Pref("Armour"));
		Assert.Equal(5, Pref("HealthPack"));
		Assert.Equal(3, Pref("Grenades"));
		Assert.Equal(5, Pref("Missiles"));
		// Armour pack 2 costs 2800 coins and 7 gold, health pack 3 costs 4200 and 10, grenade pack
		// 1 costs 800 and 1, and missile pack 2 costs 2500 and 3.
		Assert.Equal(20000 - 2800 - 4200 - 800 - 2500, Pref("TotalCoins"));
		Assert.Equal(40 - 7 - 10 - 1 - 3, Pref("TotalGold"));
		Tap("Shop Buy_Armour 3");
		Assert.Equal(8, Pref("Armour"));
	}

	[Fact]
	public void Equip_saves_the_secondary_weapon_and_shows_one_marker()
	{
		OpenShop();
		Assert.True(Shown("MainMenu/Shop/Equipped_Btn[0]"));
		Tap("Shop Equip_Weapons 4");
		Assert.Equal(4, Pref("Secondary_Weapon"));
		Assert.True(Shown("MainMenu/Shop/Equipped_Btn[3]"));
		Assert.False(Shown("MainMenu/Shop/Equipped_Btn[0]"));
	}

	[Fact]
	public void Shop_pages_and_popups()
	{
		OpenShop();
		Tap("Shop Coins_Btn");
		Assert.True(Shown("MainMenu/Shop/OtherObjects[0]"));
		Tap("Shop PowerUp_Btn");
		Assert.True(Shown("MainMenu/Shop/Active_Btns[1]"));
		Assert.False(Shown("MainMenu/Shop/OtherObjects[0]"));
		Tap("Shop Medi_kits_Btn");
		Assert.True(Shown("MainMenu/Shop/Packages[3]"));
		// Pkg_Btn picks a pack within the page shown: pack 3 of medikits is Packages[5], and pack
		// 2 of missiles is Packages[10].
		Tap("Shop Pkg_Btn 3");
		Assert.True(Shown("MainMenu/Shop/Packages[5]"));
		Assert.False(Shown("MainMenu/Shop/Packages[3]"));
		Tap("Shop Missiles_Btn");
		Tap("Shop Pkg_Btn 2");
		Assert.True(Shown("MainMenu/Shop/Packages[10]"));
		Tap("Shop Armours_Btn");
		Assert.True(Shown("MainMenu/Shop/Packages[0]"));
		Tap("Shop AirStrike_Btn");
		Assert.True(Shown("MainMenu/Shop/Packages[6]"));
		Assert.True(Shown("MainMenu/Shop/PackageBtns"));
		// With no coins, the armour buy opens the warning; its buy button leads to the in-app
		// popup, and its back button only closes it.
		Tap("Shop Buy_Armour 1");
		Tap("Shop Warning_Buy_Btn");
		Assert.True(Shown("MainMenu/InAPP_PopUP"));
		Assert.False(Shown("MainMenu/Shop/Warning_PopUp"));
		Tap("Shop Buy_Armour 1");
		Tap("Shop Warning_Back_Btn");
		Assert.False(Shown("MainMenu/Shop/Warning_PopUp"));
		Assert.True(Shown("MainMenu/Back_Btns[3]"));
		// FirstTimeWarning is switched on directly so its back button has something to close.
		Obj("MainMenu/Shop/FirstTimeWarning").SetActive(true);
		Tap("Shop FirstWarning_Back_Btn");
		Assert.False(Shown("MainMenu/Shop/FirstTimeWarning"));
		Tap("Shop ShopBack_Btn");
		Assert.False(Shown("MainMenu/Shop"));
		Assert.True(Shown("MainMenu/LevelSelection"));
	}

	[Fact]
	public void Weapon_page_buttons_act_on_the_page_shown()
	{
		OpenShop(("TotalCoins", 20000));
		Tap("Shop Weapons_ButtonCheck 2");
		Assert.True(Shown("MainMenu/Shop/Weapons[2]"));
		Tap("Shop Buy_Weapon");
		// Page 2's weapon costs 18000 coins, leaving 2000 of 20000, and saves AK 1.
		Assert.Equal(2000, Pref("TotalCoins"));
		Assert.Equal(1, Pref("AK"));
		Assert.False(Shown("MainMenu/Shop/Weapons[2]/Buy"));
		Tap("Shop Equip_Secondary_Weapon");
		Assert.Equal(2, Pref("Secondary_Weapon"));
		Assert.True(Shown("MainMenu/Shop/Weapon_Equpped[2]"));
		Tap("Shop Weapons_ButtonCheck 3");
		Assert.False(Shown("MainMenu/Shop/Weapons[2]"));
		Tap("Shop Close_OtherEquipped");
		Assert.True(Shown("MainMenu/Shop/Equip_Weapon[3]"));
		Tap("Shop Buy_Weapon");
		Assert.True(Shown("MainMenu/Shop/Warning_PopUp"));
	}

	[Fact]
	public void Play_loads_an_early_level_with_the_loading_bar_and_an_interstitial()
	{
		Menu(("UnlockedLevels", 2));
		Tap("MainMenu Store_Btn");
		Tap("Shop ShopPlay_Btn");
		Assert.Equal(2, Pref("LevelNo"));
		Assert.True(Shown("MainMenu/Shop/LoadingScreen"));
		Assert.True(Logged("[AdMob] interstitial shown"));
		Host.Frame();
		// One frame after Play the bar is partly filled, neither empty nor done.
		Assert.InRange(MainMenu.Instance.LoadingBar.fillAmount, 0.1f, 0.9f);
		Wait(0.2f);
		Assert.True(Game_Manager.Instance != null);
	}

	[Fact]
	public void Play_from_level_six_waits_behind_the_downloading_screen_for_the_packs()
	{
		Menu(("UnlockedLevels", 5), ("AddsFree", 1));
		Tap("MainMenu Store_Btn");
		Tap("Shop ShopPlay_Btn");
		Assert.True(Shown("MainMenu/Shop/DownloadingBar"));
		Quaternion before = Obj("MainMenu/Shop/Loading_Circle").transform.rotation;
		// At 2.9 seconds the circle has turned but the level isn't loaded; by 3.2 it is, with
		// Patch1 instantiated.
		Wait(2.9f);
		Assert.NotEqual(before, Obj("MainMenu/Shop/Loading_Circle").transform.rotation);
		Assert.True(Game_Manager.Instance == null);
		Wait(0.3f);
		Assert.True(Game_Manager.Instance != null);
		Assert.True(GameObject.Find("Patch1(Clone)") != null);
		Assert.False(Logged("interstitial"));
	}

	[Fact]
	public void A_missing_pack_is_logged_and_the_shop_keeps_waiting()
	{
		Menu(("UnlockedLevels", 5));
		// A fresh empty folder holds no pack file, so the download fails and the shop stays on its
		// downloading bar.
		CachingLoadExample.Instance.BundleURL = "file://" + Directory.CreateTempSubdirectory().FullName + "/";
		Tap("MainMenu Store_Btn");
		Tap("Shop ShopPlay_Btn");
		Wait(7f);
		Assert.True(Logged("WWW download had an error: Couldn't open file"));
		Assert.True(CachingLoadExample.Instance.Patches[0] == null);
		Assert.True(Shown("MainMenu/Shop/DownloadingBar"));
		Assert.True(Game_Manager.Instance == null);
	}
}
