/*
 * Runs the shop screen of the main menu. It reads the coin and gold totals from PlayerPrefs,
 * spends them on weapons and on packs of armour, health packs, grenades and missiles, and writes
 * the new totals and owned items back to PlayerPrefs. The tab methods switch panels through
 * CloseAll and CloseOther_PowerUps, and Pkg_Btn picks a package from the btnSelected value that
 * the last tab stored. The numbered Buy_ methods test the cached Cash and Gold, and Purchased then
 * reloads that cache and the menu labels. The play button either loads scene 1 at once or first
 * polls every three seconds for the downloaded patch that fits the level band, while Update
 * animates the loading bar and spinner.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class shop : MonoBehaviour {

	public GameObject FirstTimeWarning;
	public GameObject TopBar, DownloadingBar;
	public GameObject[] Equipped_Btn;
	public GameObject[] Weapon_BuyBtn;
	/// <summary>
	/// Set by NowLoadLevel; while true, Update copies the async load's progress into MainMenu's
	/// loading bar each frame.
	/// </summary>
	bool Load;
	/// <summary>
	/// Set by Call_DownloadingScreen; while true, Update spins Loading_Circle.
	/// </summary>
	bool Downloading_Screen;
	/// <summary>
	/// Cached currency totals from TotalCoins and TotalGold. Purchase checks read these, so they
	/// must be reloaded after the stored totals change, which Purchased does.
	/// </summary>
	int Gold,Cash;
	/// <summary>
	/// Weapon number, 1 to 6, whose Equipped_Btn entry Disable_OtherEquippedButtons leaves alone;
	/// it stays 0 until Equip_Weapons runs.
	/// </summary>
	int E_Btn_Num;

	/// <summary>
	/// Set by the first shop to run Start; later instances leave it unchanged.
	/// </summary>
	public static shop Instance;

	/// <summary>
	/// Scene load started by NowLoadLevel and read by LoadBar.
	/// </summary>
	AsyncOperation asyn;
	public GameObject[] OtherObjects,Active_Btns,StoreInvenotry_Btns;
	/// <summary>
	/// Power-up packages in four groups of three, indexes 0 to 11, chosen through btnSelected by
	/// Pkg_Btn.
	/// </summary>
	public GameObject[] Packages;
	public GameObject Warning_PopUp,Purchased_PopUp,PlayOff_Btn;
	public GameObject LoadingScreen,AlreadyEquip_PopUp,PackageBtns,Loading_Circle;
	/// <summary>
	/// Package group of the open tab: 1 armour, 2 medikits, 3 air strike, 4 missiles.
	/// </summary>
	public int btnSelected;
	public bool StopBanner;
	/// <summary>
	/// Weapon_Page is the page last shown by Weapons_ButtonCheck and is read by Buy_Weapon,
	/// Equip_Secondary_Weapon and Close_OtherEquipped.
	/// </summary>
	private int Weapon_Page,count;
	public GameObject[] Weapons,Weapon_Equpped,Equip_Weapon,LR_Btns;
	public Text[] Equipped_Others;



	void Start()
	{
		if (Instance == null) {

			Instance = this;

		}

		// Defaults of 500 coins and 2 gold apply when the keys were never written, the same
		// defaults Purchased uses when it reloads the cache.
		Cash = PlayerPrefs.GetInt ("TotalCoins", 500);
		Gold = PlayerPrefs.GetInt("TotalGold",2);

		// E_Btn_Num is still 0 here, so no index a satisfies a + 1 == 0 and every Equipped_Btn is
		// hidden before the stored weapon's marker is turned on.
		Disable_OtherEquippedButtons ();

		// Each case writes its value back, so a missing key becomes a stored 1, and marks
		// Equipped_Btn[value - 1]; a stored 4, for example, shows Equipped_Btn[3]. A value outside
		// 1 to 6 leaves every marker hidden.
		switch (PlayerPrefs.GetInt ("Secondary_Weapon", 1)) {

		case 1:
			PlayerPrefs.SetInt ("Secondary_Weapon", 1);
			Equipped_Btn [0].SetActive (true);
			break;

		case 2:
			PlayerPrefs.SetInt ("Secondary_Weapon", 2);
			Equipped_Btn [1].SetActive (true);
			break;

		case 3:
			PlayerPrefs.SetInt ("Secondary_Weapon", 3);
			Equipped_Btn [2].SetActive (true);
			break;

		case 4:
			PlayerPrefs.SetInt ("Secondary_Weapon", 4);
			Equipped_Btn [3].SetActive (true);
			break;

		case 5:
			PlayerPrefs.SetInt ("Secondary_Weapon", 5);
			Equipped_Btn [4].SetActive (true);
			break;

		case 6:
			PlayerPrefs.SetInt ("Secondary_Weapon", 6);
			Equipped_Btn [5].SetActive (true);
			break;	

		}


		// The ownership flags are checked in the order Buy_Weapons sets them, so Weapon_BuyBtn[i]
		// belongs to Buy_Weapons case i + 1 and an owned weapon starts with its buy button hidden.
		if (PlayerPrefs.GetInt ("Spas12ShotGun", 0) == 1) {
			Weapon_BuyBtn [0].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Ak47Rifle", 0) == 1) {
			Weapon_BuyBtn [1].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Ak12Rifle", 0) == 1) {
			Weapon_BuyBtn [2].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Ak5cRifle", 0) == 1) {
			Weapon_BuyBtn [3].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("M60MG", 0) == 1) {
			Weapon_BuyBtn [4].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("BoughtRPG_Weapon", 0) == 1) {
			Weapon_BuyBtn [5].SetActive (false);
		}
	}

	void Btn_Sound()
	{
		// Delegates to MainMenu's singleton, which every handler here dereferences, so it has to
		// exist before any button is pressed.
		MainMenu.Instance.Btn_Sound ();
	}

	void LoadBar()
	{
		// asyn is assigned in NowLoadLevel before Load turns true, so this never reads it before a
		// load has started.
		MainMenu.Instance.LoadingBar.fillAmount = asyn.progress;
	}
		

	void Update()
	{
		if (Load == true) {
			LoadBar ();
		}

		// While StopBanner stays true, the banner destroy call repeats every frame.
		if (StopBanner == true) {
			AllAds.Instance.DestroyAdmobBanner ();
		}

		if (Downloading_Screen == true) {
			// Turns the spinner 5 degrees about the z axis per frame, so its speed follows the
			// frame rate.
			Loading_Circle.GetComponent<RectTransform>().RotateAround(Loading_Circle.transform.position, new Vector3(0,0,1), 5f);
		}
	}

	/// <summary>
	/// Starts either the level load or the patch download; the first-play, LevelNo, analytics and
	/// ad steps run on every path.
	/// </summary>
	public void ShopPlay_Btn()
	{
		Btn_Sound ();

		// On the very first play, before that key exists, the menu is hidden and the shop panel
		// shown.
		if (PlayerPrefs.HasKey ("GamePlayedForFirstTime") == false) {

			MainMenu.Instance.Menu.SetActive (false);
			MainMenu.Instance.Shop.SetActive (true);
		}
		TopBar.SetActive (false);
		PlayerPrefs.SetInt ("LevelNo", MainMenu.Instance.Level);
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("GamePlay", "Playing" + MainMenu.Instance.Level, "");

        // Levels fall in bands of five, each needing one patch: 5 to 9 use Patches[0], 10 to 14
        // Patches[1], 15 to 19 Patches[2], 20 to 24 Patches[3] and 25 or more Patches[4]. Level
        // 12, for example, checks Patches[1]; if it is still null the download screen starts and
        // Patch2Active polls until it arrives.
        if (MainMenu.Instance.Level >= 5 &&
            MainMenu.Instance.Level < 10) {

			if (CachingLoadExample.Instance.Patches [0] != null) {
				
				NowLoadLevel ();
			} 
			else 
			{
				
				Call_DownloadingScreen ();
				StartCoroutine(Patch1Active());

			}

		} 

		else if (MainMenu.Instance.Level >= 10 &&
            MainMenu.Instance.Level < 15) {

			if (CachingLoadExample.Instance.Patches [1] != null) {

				NowLoadLevel ();
			} 
			else 
			{

				Call_DownloadingScreen ();
				StartCoroutine(Patch2Active());
			}

		} 

		else if (MainMenu.Instance.Level >= 15 &&
            MainMenu.Instance.Level < 20) {

			if (CachingLoadExample.Instance.Patches [2] != null) {

				NowLoadLevel ();
			} 
			else 
			{

				Call_DownloadingScreen ();
				StartCoroutine(Patch3Active());
			}

		} 

		else if (MainMenu.Instance.Level >= 20 &&
            MainMenu.Instance.Level < 25) {

			if (CachingLoadExample.Instance.Patches [3] != null) {

				NowLoadLevel ();
			} 
			else 
			{

				Call_DownloadingScreen ();
				StartCoroutine(Patch4Active());
			}
		} 

		else if (MainMenu.Instance.Level >= 25) {

			if (CachingLoadExample.Instance.Patches [4] != null) {

				NowLoadLevel ();
			} 
			else 
			{

				Call_DownloadingScreen ();
				StartCoroutine(Patch5Active());
			}
		}

		else
		{ 
			// Levels below 5 need no patch and load at once.
			NowLoadLevel ();	
		}

		// Runs on every path above, even while a patch is still downloading, unless AddsFree holds
		// a nonzero value.
		if (PlayerPrefs.GetInt ("AddsFree", 0) == 0) {
			AllAds.Instance.ShowAdmobIntersitial ();
			AllAds.Instance.DestroyAdmobBanner ();

		}

	}

	public void NowLoadLevel()
	{
		// Loads build scene index 1 asynchronously; Load is set afterwards so Update starts
		// feeding the operation's progress to the bar.
		asyn = Application.LoadLevelAsync(1);
		Load = true;
		LoadingScreen.SetActive (true);
	}

	public void Call_DownloadingScreen()
	{
		// Asks CachingLoadExample to start its download, then turns on the spinner animation in
		// Update and shows the download bar.
		CachingLoadExample.Instance.MainCall ();
		Downloading_Screen = true;
		DownloadingBar.SetActive (true);
	}

	/// <summary>
	/// Checks once every three seconds; while Patches[0] is null it starts a fresh copy of itself
	/// and ends, so polling goes on with no limit until the patch is filled. Patch2Active to
	/// Patch5Active do the same for indexes 1 to 4.
	/// </summary>
	public IEnumerator Patch1Active()
	{
		yield return new WaitForSeconds (3.0f);
		if (CachingLoadExample.Instance.Patches [0] != null) {

			// The download bar is hidden before loading so the loading screen from NowLoadLevel
			// takes over.
			DownloadingBar.SetActive (false);
			NowLoadLevel ();
		} 
		else 
		{

			StartCoroutine(Patch1Active());
		}
	}

	public IEnumerator Patch2Active()
	{
		yield return new WaitForSeconds (3.0f);
		if (CachingLoadExample.Instance.Patches [1] != null) {

			DownloadingBar.SetActive (false);
			NowLoadLevel ();
		} 
		else 
		{

			StartCoroutine(Patch2Active());
		}
	}

	public IEnumerator Patch3Active()
	{
		yield return new WaitForSeconds (3.0f);
		if (CachingLoadExample.Instance.Patches [2] != null) {

			DownloadingBar.SetActive (false);
			NowLoadLevel ();
		} 
		else 
		{

			StartCoroutine(Patch3Active());
		}
	}

	public IEnumerator Patch4Active()
	{
		yield return new WaitForSeconds (3.0f);
		if (CachingLoadExample.Instance.Patches [3] != null) {

			DownloadingBar.SetActive (false);
			NowLoadLevel ();
		} 
		else 
		{

			StartCoroutine(Patch4Active());
		}
	}

	public IEnumerator Patch5Active()
	{
		yield return new WaitForSeconds (3.0f);
		if (CachingLoadExample.Instance.Patches [4] != null) {

			DownloadingBar.SetActive (false);
			NowLoadLevel ();
		} 
		else 
		{

			StartCoroutine(Patch5Active());
		}
	}


	/// <summary>
	/// Shows the same panel, index 0, as Weapons_Btn.
	/// </summary>
	public void Coins_Btn()
	{
		CloseAll ();

		Active_Btns [0].SetActive (true);
		OtherObjects [0].SetActive (true);
		MainMenu.Instance.Btn_Sound ();
		Btn_Sound ();
    }

	public void Weapons_Btn()
	{
		CloseAll ();
		Active_Btns [0].SetActive (true);
		OtherObjects [0].SetActive (true);
		Btn_Sound ();
	}

	/// <summary>
	/// Shows panel 1 with every package hidden and without the package selector that the other
	/// power-up tabs turn on.
	/// </summary>
	public void PowerUp_Btn()
	{
		CloseAll ();
		Active_Btns [1].SetActive (true);
		OtherObjects [1].SetActive (true);
		CloseOther_PowerUps ();
		Btn_Sound ();
	}

	/// <summary>
	/// Each package tab stores its group in btnSelected for Pkg_Btn and shows the group's first
	/// package; medikits are group 2, starting at Packages[3].
	/// </summary>
	public void Medi_kits_Btn()
	{
		CloseAll ();
		Active_Btns [2].SetActive (true);
		OtherObjects [2].SetActive (true);
		PackageBtns.SetActive (true);
		btnSelected = 2;
		Packages [3].SetActive (true);
		Btn_Sound ();
	}

	/// <summary>
	/// Armour is group 1, Packages[0] to [2].
	/// </summary>
	public void Armours_Btn()
	{
		CloseAll ();
		Active_Btns [3].SetActive (true);
		OtherObjects [3].SetActive (true);
		PackageBtns.SetActive (true);
		btnSelected = 1;
		Packages [0].SetActive (true);
		Btn_Sound ();
	}

	/// <summary>
	/// Air strike is group 3, Packages[6] to [8].
	/// </summary>
	public void AirStrike_Btn()
	{
		CloseAll ();
		Active_Btns [4].SetActive (true);
		OtherObjects [4].SetActive (true);
		PackageBtns.SetActive (true);
		btnSelected = 3;
		Packages [6].SetActive (true);
		Btn_Sound ();
	}

	/// <summary>
	/// Missiles are group 4, Packages[9] to [11].
	/// </summary>
	public void Missiles_Btn()
	{
		CloseAll ();
		Active_Btns [5].SetActive (true);
		OtherObjects [5].SetActive (true);
		PackageBtns.SetActive (true);
		btnSelected = 4;
		Packages [9].SetActive (true);
		Btn_Sound ();
	}

	/// <summary>
	/// Returns to level selection and shows back button slot 2.
	/// </summary>
	public void ShopBack_Btn()
	{
		MainMenu.Instance.LevelSelection.SetActive (true);
		MainMenu.Instance.Shop.SetActive (false);
		MainMenu.Instance.CloseAll_Back_Btns ();
		MainMenu.Instance.Back_Btns [2].SetActive (true);
		Btn_Sound ();
	}

	/// <summary>
	/// Hides every package, then shows Packages[(btnSelected - 1) * 3 + (num - 1)]; btnSelected 3
	/// with num 2 shows Packages[7]. A num outside 1 to 3 or a btnSelected outside 1 to 4 leaves
	/// all packages hidden.
	/// </summary>
	public void Pkg_Btn(int num)
	{
		CloseOther_PowerUps ();
		switch (btnSelected) {
		case 1:
			switch (num) {
			case 1:
				Packages [0].SetActive (true);
				break;
			case 2:
				Packages [1].SetActive (true);
				break;
			case 3:
				Packages [2].SetActive (true);
				break;
			}
			break;
		case 2:
			switch (num) {
			case 1:
				Packages [3].SetActive (true);
				break;
			case 2:
				Packages [4].SetActive (true);
				break;
			case 3:
				Packages [5].SetActive (true);
				break;
			}
			break;
		case 3:
			switch (num) {
			case 1:
				Packages [6].SetActive (true);
				break;
			case 2:
				Packages [7].SetActive (true);
				break;
			case 3:
				Packages [8].SetActive (true);
				break;
			}
			break;

		case 4:
			switch (num) {
			case 1:
				Packages [9].SetActive (true);
				break;
			case 2:
				Packages [10].SetActive (true);
				break;
			case 3:
				Packages [11].SetActive (true);
				break;
			}
			break;
		}

		Btn_Sound ();
	}

	public void CloseOther_PowerUps()
	{
		// Clears the previous choice before Pkg_Btn shows a new one and when PowerUp_Btn opens.
		for (int a = 0; a <= Packages.Length - 1; a++) {

			Packages [a].SetActive (false);
		}
	}

	public void CloseAll()
	{
		// The bound comes from OtherObjects but the loop also indexes Active_Btns, so Active_Btns
		// needs at least as many entries; PackageBtns is hidden too, and only the package tabs
		// turn it back on.
		for (int a = 0; a <= OtherObjects.Length - 1; a++) {
			
			Active_Btns [a].SetActive (false);
			OtherObjects [a].SetActive (false);
		}
		PackageBtns.SetActive (false);
		
	}
		
	/// <summary>
	/// Closes all three popups and shows back button slot 3.
	/// </summary>
	public void Warning_Back_Btn(){
		Purchased_PopUp.SetActive (false);
		Warning_PopUp.SetActive (false);
		AlreadyEquip_PopUp.SetActive (false);
		MainMenu.Instance.CloseAll_Back_Btns ();
		MainMenu.Instance.Back_Btns [3].SetActive (true);
		Btn_Sound ();
	}

	public void FirstWarning_Back_Btn()
	{
		FirstTimeWarning.SetActive (false);
		Btn_Sound ();
	}

	/// <summary>
	/// Closes the popups, opens the in-app purchase popup with back button slot 6, and switches the
	/// shop to the coins panel underneath.
	/// </summary>
	public void Warning_Buy_Btn(){
		Purchased_PopUp.SetActive (false);
		Warning_PopUp.SetActive (false);
		AlreadyEquip_PopUp.SetActive (false);
		MainMenu.Instance.InAPP_PopUP.SetActive (true);
		MainMenu.Instance.Back_Btns [6].SetActive (true);
		Coins_Btn ();
		Btn_Sound ();
	}
	/// <summary>
	/// Stores the page for later weapon buying and equipping, and shows only that page.
	/// </summary>
	public void Weapons_ButtonCheck(int num){
		CloseOther_Weapons ();
		Weapon_Page = num;
		Weapons [num].SetActive (true);
		Btn_Sound ();
	}
	/// <summary>
	/// E_Btn_Num is set first so Disable_OtherEquippedButtons hides every marker except the chosen
	/// one; n = 3 keeps Equipped_Btn[2], which the case then turns on. An n outside 1 to 6 stores
	/// nothing, though E_Btn_Num still takes the value.
	/// </summary>
	public void Equip_Weapons(int n){

		E_Btn_Num = n;
		switch (n) {


		case 1:
			PlayerPrefs.SetInt ("Secondary_Weapon", 1);
			Disable_OtherEquippedButtons ();
			Equipped_Btn [0].SetActive (true);

			break;

		case 2:
			PlayerPrefs.SetInt ("Secondary_Weapon", 2);
			Disable_OtherEquippedButtons ();
			Equipped_Btn [1].SetActive (true);
			break;

		case 3:
			PlayerPrefs.SetInt ("Secondary_Weapon", 3);
			Disable_OtherEquippedButtons ();
			Equipped_Btn [2].SetActive (true);
			break;

		case 4:
			PlayerPrefs.SetInt ("Secondary_Weapon", 4);
			Disable_OtherEquippedButtons ();
			Equipped_Btn [3].SetActive (true);
			break;

		case 5:
			PlayerPrefs.SetInt ("Secondary_Weapon", 5);
			Disable_OtherEquippedButtons ();
			Equipped_Btn [4].SetActive (true);
			break;
		
		case 6:
			PlayerPrefs.SetInt ("Secondary_Weapon", 6);
			Disable_OtherEquippedButtons ();
			Equipped_Btn [5].SetActive (true);
			break;	

			
		}
		Btn_Sound ();
	}

	public void Disable_OtherEquippedButtons()
	{
		// Index a belongs to weapon number a + 1, the same numbering Secondary_Weapon uses.
		for (int a = 0; a < Equipped_Btn.Length; a++) {

			if (E_Btn_Num != a+1) {
				Equipped_Btn [a].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Each case needs both currencies, compared with the cached Cash and Gold, not PlayerPrefs.
	/// New totals are written from those cached values and Purchased then reloads the cache; a
	/// shortfall in either currency shows the warning. Prices run from 3200 coins and 6 gold for
	/// case 1 up to 9500 and 18 for case 5.
	/// </summary>
	public void Buy_Weapons(int n)
	{
		switch (n) {

		case 1:
			if (Cash >= 3200 && Gold >= 6) {

				PlayerPrefs.SetInt ("Spas12ShotGun", 1);
				Weapon_BuyBtn [0].SetActive (false);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 3200);
				PlayerPrefs.SetInt ("TotalGold", Gold - 6);

                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Purchased ShotGun", "");

                Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 2:
			if (Cash >= 5000 && Gold >= 8) {

				PlayerPrefs.SetInt ("Ak47Rifle", 1);
				Weapon_BuyBtn [1].SetActive (false);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 5000);
				PlayerPrefs.SetInt ("TotalGold", Gold - 8);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Purchased AK47 Rifle", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 3:
			if (Cash >= 6500 && Gold >= 12) {

				PlayerPrefs.SetInt ("Ak12Rifle", 1);
				Weapon_BuyBtn [2].SetActive (false);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 6500);
				PlayerPrefs.SetInt ("TotalGold", Gold - 12);

                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Purchased AK12 Rifle", "");

                Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 4:
			if (Cash >= 8000 && Gold >= 15) {

				PlayerPrefs.SetInt ("Ak5cRifle", 1);
				Weapon_BuyBtn [3].SetActive (false);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 8000);
				PlayerPrefs.SetInt ("TotalGold", Gold - 15);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Purchased AK5C Rifle", "");

                Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 5:
			if (Cash >= 9500 && Gold >= 18) {

				PlayerPrefs.SetInt ("M60MG", 1);
				Weapon_BuyBtn [4].SetActive (false);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 9500);
				PlayerPrefs.SetInt ("TotalGold", Gold - 18);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "M60 MachineGun", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 6:
			if (Cash >= 6500 && Gold >= 15) {

				// The rocket launcher sets two ownership keys and sets the missile count to 2
				// rather than adding to it.
				PlayerPrefs.SetInt ("BoughtRPG_Weapon", 1);
				PlayerPrefs.SetInt ("RPG_Weapon", 1);
				Weapon_BuyBtn [5].SetActive (false);
				PlayerPrefs.SetInt ("Missiles", 2);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 6500);
				PlayerPrefs.SetInt ("TotalGold", Gold - 15);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Purchased RocketLauncher", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;

		}
		Btn_Sound ();
	}

	/// <summary>
	/// Consumable packs add 1, 3 or 5 to a stored count. With 3000 coins and 8 gold, n = 2 passes
	/// both checks (2800 and 7), adds 3 armour and leaves 200 coins and 1 gold. The health pack,
	/// grenade and missile methods follow the same pattern with their own keys and prices.
	/// </summary>
	public void Buy_Armour(int n)
	{
		switch (n) {

		case 1:
			if (Cash >= 1500 && Gold >= 3) {

				PlayerPrefs.SetInt ("Armour", PlayerPrefs.GetInt ("Armour", 0) + 1);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 1500);
				PlayerPrefs.SetInt ("TotalGold", Gold - 3);

                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 1_Armour", "");

                Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 2:
			if (Cash >= 2800 && Gold >= 7) {

				PlayerPrefs.SetInt ("Armour", PlayerPrefs.GetInt ("Armour", 0) + 3);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 2800);
				PlayerPrefs.SetInt ("TotalGold", Gold - 7);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 3_Armour", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 3:
			if (Cash >= 4500 && Gold >= 10) {

				PlayerPrefs.SetInt ("Armour", PlayerPrefs.GetInt ("Armour", 0) + 5);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 4500);
				PlayerPrefs.SetInt ("TotalGold", Gold - 10);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 5_Armour", "");

                Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;

		}
		Btn_Sound ();
	}

	public void Buy_HealthPack(int n)
	{
		switch (n) {

		case 1:
			if (Cash >= 1200 && Gold >= 3) {

				// The count is read fresh with default 0, so a missing HealthPack key becomes the
				// pack size.
				PlayerPrefs.SetInt ("HealthPack", PlayerPrefs.GetInt ("HealthPack", 0) + 1);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 1200);
				PlayerPrefs.SetInt ("TotalGold", Gold - 3);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 1_HealthPack", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 2:
			if (Cash >= 2500 && Gold >= 7) {

				PlayerPrefs.SetInt ("HealthPack", PlayerPrefs.GetInt ("HealthPack", 0) + 3);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 2500);
				PlayerPrefs.SetInt ("TotalGold", Gold - 7);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 3_HealthPack", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 3:
			if (Cash >= 4200 && Gold >= 10) {

				PlayerPrefs.SetInt ("HealthPack", PlayerPrefs.GetInt ("HealthPack", 0) + 5);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 4200);
				PlayerPrefs.SetInt ("TotalGold", Gold - 10);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 5_HealthPack", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;

		}
		Btn_Sound ();
	}

	public void Buy_Grenade(int n)
	{
		switch (n) {

		case 1:
			// The cheapest tier of any consumable: 800 coins and 1 gold for one grenade.
			if (Cash >= 800 && Gold >= 1) {

				PlayerPrefs.SetInt ("Grenades", PlayerPrefs.GetInt ("Grenades", 0) + 1);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 800);
				PlayerPrefs.SetInt ("TotalGold", Gold - 1);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 1_Grenade", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 2:
			if (Cash >= 2000 && Gold >= 3) {

				PlayerPrefs.SetInt ("Grenades", PlayerPrefs.GetInt ("Grenades", 0) + 3);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 2000);
				PlayerPrefs.SetInt ("TotalGold", Gold - 3);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 3_Grenade", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 3:
			if (Cash >= 3600 && Gold >= 6) {

				PlayerPrefs.SetInt ("Grenades", PlayerPrefs.GetInt ("Grenades", 0) + 5);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 3600);
				PlayerPrefs.SetInt ("TotalGold", Gold - 6);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 5_Grenade", "");

                    Purchased ();

			} else {
				NotEnough_Cash ();
			}
			break;

		}
		Btn_Sound ();
	}

	public void Buy_Missile(int n)
	{
		switch (n) {

		case 1:
			if (Cash >= 1000 && Gold >= 1) {

				// Adds to the same Missiles key that Buy_Weapons case 6 sets to 2.
				PlayerPrefs.SetInt ("Missiles", PlayerPrefs.GetInt ("Missiles", 0) + 1);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 1000);
				PlayerPrefs.SetInt ("TotalGold", Gold - 1);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 1_Rpg", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 2:
			if (Cash >= 2500 && Gold >= 3) {

				PlayerPrefs.SetInt ("Missiles", PlayerPrefs.GetInt ("Missiles", 0) + 3);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 2500);
				PlayerPrefs.SetInt ("TotalGold", Gold - 3);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 3_Rpg", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;
		case 3:
			if (Cash >= 4000 && Gold >= 6) {

				PlayerPrefs.SetInt ("Missiles", PlayerPrefs.GetInt ("Missiles", 0) + 5);
				PlayerPrefs.SetInt ("TotalCoins", Cash - 4000);
				PlayerPrefs.SetInt ("TotalGold", Gold - 6);

                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Bought 5_Rpg", "");

                    Purchased ();
			} else {
				NotEnough_Cash ();
			}
			break;

		}
		Btn_Sound ();
	}
	public void CloseOther_Weapons()
	{
		// The bound is fixed at index 7, so Weapons must hold at least eight pages whatever its
		// length.
		for(int a = 0; a <=7 ; a++)
		{
			Weapons [a].SetActive (false);
		}
	}

	/// <summary>
	/// Acts on Weapon_Page, the weapon page that Weapons_ButtonCheck shows. It checks the stored coin
	/// total directly rather than the cached Cash, and charges no gold.
	/// </summary>
	public void Buy_Weapon(){
		// Pages 1 to 4 only reveal their equip button after buying; page 0 also turns on its
		// equipped marker and both LR_Btns. Every page needs a child named Buy, found by
		// FindChild, to hide. A page outside 0 to 4 buys nothing.
		switch (Weapon_Page) {
		case 0:
			if (PlayerPrefs.GetInt ("TotalCoins", 0) >= 1500) {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 1500);
				PlayerPrefs.SetInt ("Pistol", 1);
				Weapons[Weapon_Page].transform.FindChild ("Buy").gameObject.SetActive (false);
				Weapon_Equpped [Weapon_Page].SetActive (true);
				for (int a = 0; a <= 1; a++) {
					LR_Btns [a].SetActive (true);
				}
				// FirstTime is shared with Equip_Secondary_Weapon and stops rising at 2.
				if (PlayerPrefs.GetInt ("FirstTime", 0) < 2) {
					PlayerPrefs.SetInt ("FirstTime", PlayerPrefs.GetInt ("FirstTime", 0) + 1);

				}
				Purchased ();
			} else {
				// Shows the warning alone, without the back button slot that NotEnough_Cash sets.
				Warning_PopUp.SetActive (true);
			}

			break;
		case 1:
			if (PlayerPrefs.GetInt ("TotalCoins", 0) >= 4500) {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 4500);
				PlayerPrefs.SetInt ("M4", 1);
				Weapons[Weapon_Page].transform.FindChild ("Buy").gameObject.SetActive (false);
				Equip_Weapon [Weapon_Page].SetActive (true);
				Purchased ();
			} else {
				Warning_PopUp.SetActive (true);
			}

			break;
		case 2:
			if (PlayerPrefs.GetInt ("TotalCoins", 0) >= 18000) {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 18000);
				PlayerPrefs.SetInt ("AK", 1);
				Weapons[Weapon_Page].transform.FindChild ("Buy").gameObject.SetActive (false);
				Equip_Weapon [Weapon_Page].SetActive (true);
				Purchased ();
			} else {
				Warning_PopUp.SetActive (true);
			}

			break;
		case 3:
			if (PlayerPrefs.GetInt ("TotalCoins", 0) >= 29575) {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 29575);
				PlayerPrefs.SetInt ("AKC", 1);
				Weapons[Weapon_Page].transform.FindChild ("Buy").gameObject.SetActive (false);
				Equip_Weapon [Weapon_Page].SetActive (true);
				Purchased ();
			} else {
				Warning_PopUp.SetActive (true);
			}

			break;
		case 4:
			if (PlayerPrefs.GetInt ("TotalCoins", 0) >= 66000) {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 66000);
				PlayerPrefs.SetInt ("MG", 1);
				Weapons[Weapon_Page].transform.FindChild ("Buy").gameObject.SetActive (false);
				Equip_Weapon [Weapon_Page].SetActive (true);
				Purchased ();
			} else {
				Warning_PopUp.SetActive (true);
			}

			break;

		}
		Btn_Sound ();

	}

	/// <summary>
	/// Pages 1 to 4 store their own number as Secondary_Weapon; page 0 and any other page only play
	/// the sound. While FirstTime is below 2, equipping also raises it, hides PlayOff_Btn and shows
	/// the three StoreInvenotry_Btns, so that happens on at most two equips.
	/// </summary>
	public void Equip_Secondary_Weapon(){
		switch (Weapon_Page) {

		case 1:
			Weapon_Equpped [Weapon_Page].SetActive (true);
			PlayerPrefs.SetInt ("Secondary_Weapon", 1);
			if (PlayerPrefs.GetInt ("FirstTime", 0) < 2) {
				PlayerPrefs.SetInt ("FirstTime", PlayerPrefs.GetInt ("FirstTime", 0) + 1);
				PlayOff_Btn.SetActive (false);
				// Only page 1 raises FirstTimeBtns, and only while it is 0 or 1, so it stops at 2.
				if (PlayerPrefs.GetInt ("FirstTimeBtns", 0) <= 1) {
					PlayerPrefs.SetInt ("FirstTimeBtns", PlayerPrefs.GetInt ("FirstTimeBtns", 0) + 1);
				}
				for (int a = 0; a <= 2; a++) {
					StoreInvenotry_Btns [a].SetActive (true);
				}
			}
			break;

		case 2:
			Weapon_Equpped [Weapon_Page].SetActive (true);
			PlayerPrefs.SetInt ("Secondary_Weapon", 2);
			if (PlayerPrefs.GetInt ("FirstTime", 0) < 2) {
				PlayerPrefs.SetInt ("FirstTime", PlayerPrefs.GetInt ("FirstTime", 0) + 1);
				PlayOff_Btn.SetActive (false);
				for (int a = 0; a <= 2; a++) {
					StoreInvenotry_Btns [a].SetActive (true);
				}
			}
			break;

		case 3:
			Weapon_Equpped [Weapon_Page].SetActive (true);
			PlayerPrefs.SetInt ("Secondary_Weapon", 3);
			if (PlayerPrefs.GetInt ("FirstTime", 0) < 2) {
				PlayerPrefs.SetInt ("FirstTime", PlayerPrefs.GetInt ("FirstTime", 0) + 1);
				PlayOff_Btn.SetActive (false);
				for (int a = 0; a <= 2; a++) {
					StoreInvenotry_Btns [a].SetActive (true);
				}
			}
			break;

		case 4:
			Weapon_Equpped [Weapon_Page].SetActive (true);
			PlayerPrefs.SetInt ("Secondary_Weapon", 4);
			if (PlayerPrefs.GetInt ("FirstTime", 0) < 2) {
				PlayerPrefs.SetInt ("FirstTime", PlayerPrefs.GetInt ("FirstTime", 0) + 1);
				PlayOff_Btn.SetActive (false);
				for (int a = 0; a <= 2; a++) {
					StoreInvenotry_Btns [a].SetActive (true);
				}
			}
			break;		
		}

		Btn_Sound ();

	}
	/// <summary>
	/// Compares the stored Secondary_Weapon, defaulting to 0 here, with the shown page: a match
	/// shows the equipped marker, otherwise the marker is hidden and the page's equip button shown.
	/// </summary>
	public void Close_OtherEquipped(){
		if (PlayerPrefs.GetInt ("Secondary_Weapon", 0) == Weapon_Page) {
			Weapon_Equpped [Weapon_Page].SetActive (true);
		} else {
			Weapon_Equpped [Weapon_Page].SetActive (false);
			Equip_Weapon [Weapon_Page].SetActive (true);
		}
	}

	/// <summary>
	/// Runs after each successful purchase: refreshes the menu's coin and gold labels and reloads
	/// Cash and Gold so the next check sees the new totals. When a key is missing the labels show 0
	/// but the cache takes 500 and 2.
	/// </summary>
	void Purchased()
	{
		MainMenu.Instance.CloseAll_Back_Btns ();
		MainMenu.Instance.Back_Btns [5].SetActive (true);
		Purchased_PopUp.SetActive (true);
		MainMenu.Instance.Cash_Text.text = PlayerPrefs.GetInt ("TotalCoins", 0).ToString ();
		MainMenu.Instance.Gold_Text.text = PlayerPrefs.GetInt ("TotalGold", 0).ToString ();

		Cash = PlayerPrefs.GetInt ("TotalCoins", 500);
		Gold = PlayerPrefs.GetInt("TotalGold",2);

	}

	/// <summary>
	/// Uses back button slot 5, as Purchased does, then shows the warning popup.
	/// </summary>
	void NotEnough_Cash(){
		MainMenu.Instance.CloseAll_Back_Btns ();
		MainMenu.Instance.Back_Btns [5].SetActive (true);
		Warning_PopUp.SetActive (true);
	}

}
