/*
 * Drives the main menu by switching panels on and off, reading and writing progress and settings
 * in PlayerPrefs, and playing a click sound on most buttons. Start restores coins, gold, music and
 * sound state, and it may open the rating popup, the first-play button or level selection
 * directly. Level selection shows the current mission from the UnlockedLevels count. The left and
 * right buttons move a cursor through the five levels of that mission, show each level's
 * description or a locked text, and save the chosen index as LevelNo. Most panel switches hide
 * every back button and then show the one for the new panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	/// <summary>
	/// Set by the first Start to run; a later instance leaves it pointing at the first one.
	/// </summary>
	public static MainMenu Instance;

	public GameObject Med_btn,Hard_btn,RateUs_PopUp,InAPP_PopUP,FirstTimePlay_Btn,R_Btn,L_Btn;
	public GameObject[] Back_Btns;

	public AudioClip MainMenuMusic,Btn_Click;

	public Image LoadingBar;
	public Text Tip,MissionTitle,Gold_Text,Cash_Text;
	public Text[] HighScore;
	int L_N;
	public GameObject[] TipImage;
	string[] Hint={"Use grenades when you are surrounded",
		"Use the radar on the right to find out the Enemy location",
		"Remember to reload your weapon frequently",
		"Use armor to protect yourself in longer gunfights",
		"Change Weapon While Reloading Current Weapon",
		"Buy and Upgrade weapons to gain advantage over the enemy",
		"" 
	};
	void Start () {
		if (Instance == null) {
			Instance=this;}
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		// Missing keys show 500 coins and 2 gold; these defaults are only displayed, not saved
		// here.
		Cash_Text.text=PlayerPrefs.GetInt("TotalCoins",500).ToString();
		Gold_Text.text=PlayerPrefs.GetInt("TotalGold",2).ToString();
		SA_Singleton < AndroidGoogleAnalytics > .instance.SendView ("MainMenu");
		// Fills the mission title, the level number text and Level from UnlockedLevels, even when
		// level selection stays hidden.
		MissionSelection_Controller();
		// Music_Btns[0] is the control shown while music plays and [1] the one shown while it is
		// off; Sound_Btns use the same order.
		if(PlayerPrefs.GetInt("Music", 1)==0){
			gameObject.GetComponent<AudioSource>().Stop();
			Music_Btns[0].SetActive(false);
			Music_Btns[1].SetActive(true);
		}
		if(PlayerPrefs.GetInt("Sound", 1)==0){
			Sound_Btns[0].SetActive(false);
			Sound_Btns[1].SetActive(true);}

		if (PlayerPrefs.GetInt ("AddsFree", 0) == 1) {
			GameObject.Find("RemoveAdds").SetActive(false);}
		// The rating popup opens only when GamePlayed is exactly 2 and the player has not rated,
		// and the counter goes back to 0 so it can reach 2 again.
		if(PlayerPrefs.GetInt("RateisOver",0)!=1 && PlayerPrefs.GetInt ("GamePlayed", 0)==2){
			RateUs_PopUp.SetActive(true);
			PlayerPrefs.SetInt("GamePlayed",0);}
		// While this key is absent, each start seeds 2 missiles and 2 grenades and shows the
		// first-play button.
		if(!PlayerPrefs.HasKey("GamePlayedForFirstTime")){
			PlayerPrefs.SetInt("Missiles",2);
			PlayerPrefs.SetInt("Grenades",2);
			FirstTimePlay_Btn.SetActive(true);}
		// A LevelSelect value of 1 opens the menu straight on level selection, and the flag is
		// then cleared so it applies only once.
		if(PlayerPrefs.GetInt("LevelSelect",0)==1){
			Menu.SetActive(false);
			LevelSelection.SetActive(true);
			BackinLevelSelection();
			PlayerPrefs.SetInt("LevelSelect",0);
			Back_Btns[2].SetActive(true);
		}
	}
	void Update(){}
	public GameObject Menu,GameMode,LevelSelection,Shop,Setting,Exit,RateUs,WatchVideo;
	public GameObject[] PlayOff_Btn;
	/// <summary>
	/// i is also the loop counter of LockLevels, which leaves it at 30, and Level_Btn compares
	/// against it; L_NO is the UnlockedLevels count that cursor positions are checked against;
	/// LevelNum is the first level index of the shown mission.
	/// </summary>
	public int i,LevelNum,L_NO;
	// Main Menu Buttons Variable
	public Text Level_Description,Level_D_No;
	public bool LS_Check;
	public int Level;
	public GameObject[] Music_Btns,Sound_Btns;
	/// <summary>
	/// Set by picking a game mode and cleared by GameMode_Back; GameMode_Play does nothing while it
	/// is false.
	/// </summary>
	bool GM_Check;
	public GameObject Levels,LevelNo_Selection,Locked,WeaponLock;
	/// <summary>
	/// Level_InMission is the level's position inside the current five-level mission, from 1 to 5.
	/// Locked_Steps tracks how many steps the cursor has moved onto locked levels.
	/// </summary>
	int Level_InMission=1,Locked_Steps,Level_NumIncreased;

	// Levels_Details
	string[] Descriptions={ "600                     2",
		"650                     2",
		"800                     2",
		"1000                    2",
		"1300                    4",
		"1450                    3",
		"1550                    3",
		"1700                    3",
		"1850                    3",
		"2000                    5",
		"2150                    4",
		"2300                    4",
		"2500                    4",
		"2625                    4",
		"2750                    6",
		"2875                    5",
		"3000                   5",
		"3225                    5",
		"3450                    5",
		"3675                    7",
		"3800                   6",
		"4025                    6",
		"4250                    6",
		"4475                    6",
		"4600                    8",
		"4725                    7",
		"4800                   7",
		"4875                    7",
	    "4900                    7",
		"5000                    8"
		};
	// Main Menu Buttons Functions
	public void MainMenu_play_Btn(){
		
		Menu.SetActive(false);
		LevelSelection.SetActive(true);
		CloseAll_Back_Btns();
		Back_Btns[2].SetActive(true);
		SA_Singleton < AndroidGoogleAnalytics > .instance.SendView ("LevelSelection");
		// Puts the cursor back on the highest unlocked level each time this panel opens.
		BackinLevelSelection();
		Btn_Sound ();
	}
	/// <summary>
	/// Puts the cursor on the level whose index equals UnlockedLevels, shows that level's
	/// description, hides the PlayOff_Btn[0] overlay that locked positions show, and clears the
	/// locked step count; for UnlockedLevels 7 this shows Descriptions[7].
	/// </summary>
	public void BackinLevelSelection(){
		MissionSelection_Controller ();
		int level = PlayerPrefs.GetInt ("UnlockedLevels", 0);
		Level_Description.text = Descriptions [level];
		PlayOff_Btn [0].SetActive (false);
		L_NO = level;
		Level_NumIncreased = level;
		Locked_Steps = 0;
	}

	public void Store_Btn(){
		Menu.SetActive(false);
		Shop.SetActive(true);
		Btn_Sound ();}

	public void Settings_Btn(){
		Menu.SetActive(false);
		Setting.SetActive(true);
		CloseAll_Back_Btns();
		Back_Btns[1].SetActive(true);
		Btn_Sound ();
	}
	public void RateUs_Btn(){
		// Opens the store page built from the running app's bundle identifier.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
		Btn_Sound ();
	}
	public void MoreGames(){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
		Btn_Sound ();
	}
	public void Exit_Btn(){
		Menu.SetActive(false);
		Exit.SetActive(true);
		// Opening the exit panel also shows a video ad unless ads were removed.
		Call_Unity_Int();
		CloseAll_Back_Btns();
		Back_Btns[4].SetActive(true);
		Btn_Sound ();
	}

	/// <summary>
	/// Back_Btns needs at least seven entries: index 0 belongs to the main menu, 1 to settings, 2
	/// to level selection, 3 to the shop, 4 to exit and 6 to the in-app popup.
	/// </summary>
	public void CloseAll_Back_Btns(){
		for(int i=0; i<=6; i++){
			Back_Btns[i].SetActive(false);}
	}

	/// <summary>
	/// Picks the mission from UnlockedLevels in blocks of five: 0 to 4 keeps the first title, 5 to
	/// 9 enables one button, and each further block enables one more, up to five for 25 and above.
	/// LevelNum becomes the block's first index, and the in-mission number is UnlockedLevels mod 5
	/// plus 1. For example, 12 gives LevelNum 10, two enabled buttons and the text 03, while 10
	/// gives 01.
	/// </summary>
	public void MissionSelection_Controller(){
		MissionTitle.text = "Enemy's Den";
		LevelNum = 0;
		if(PlayerPrefs.GetInt("UnlockedLevels",0) > 4 && PlayerPrefs.GetInt("UnlockedLevels",0) <= 9){
			for(int i=0; i<1; i++){
				Level_Buttons[i].SetActive(true);
				Locked_Level_Buttons[i].SetActive(false);
				MissionTitle.text = "Boulder Trail";
				LevelNum=5;}
		}else if(PlayerPrefs.GetInt("UnlockedLevels",0) > 9 && PlayerPrefs.GetInt("UnlockedLevels",0) <= 14){
			for(int i=0; i<2; i++){
				Level_Buttons[i].SetActive(true);
				Locked_Level_Buttons[i].SetActive(false);
				MissionTitle.text = "Antarctic Wars";
				LevelNum=10;}
		}else if(PlayerPrefs.GetInt("UnlockedLevels",0) > 14 && PlayerPrefs.GetInt("UnlockedLevels",0) <= 19){
			for(int i=0; i<3; i++){
				Level_Buttons[i].SetActive(true);
				Locked_Level_Buttons[i].SetActive(false);
				MissionTitle.text = "The Dying Forest";
				LevelNum=15;}
		}else if(PlayerPrefs.GetInt("UnlockedLevels",0) > 19 && PlayerPrefs.GetInt("UnlockedLevels",0) <= 24){
			for(int i=0; i<4; i++){
				Level_Buttons[i].SetActive(true);
				Locked_Level_Buttons[i].SetActive(false);
				MissionTitle.text = "Nuclear Dump";
				LevelNum=20;}
		}else if(PlayerPrefs.GetInt("UnlockedLevels",0) > 24){
			for(int i=0; i<5; i++){
				Level_Buttons[i].SetActive(true);
				Locked_Level_Buttons[i].SetActive(false);
				MissionTitle.text = "Civil Defence";
				LevelNum=25;}
		}
		// Level starts at the UnlockedLevels index so that the arrow buttons step from it.
		Level = PlayerPrefs.GetInt ("UnlockedLevels", 0);
		if(PlayerPrefs.GetInt("UnlockedLevels",0)%5 != 0){				
			Level_D_No.text = "0"+(PlayerPrefs.GetInt("UnlockedLevels",0)%5+1).ToString();
			Level_InMission=PlayerPrefs.GetInt("UnlockedLevels",0)%5+1;
		}else{
			Level_D_No.text = "01";
			Level_InMission=1;
		}
	}

	public void FB_Btn(){
		Btn_Sound ();}

	public void Fb_Share_Btn(){
		Btn_Sound ();}

	public void Fb_Like_Btn(){
		Btn_Sound ();}

	public void Fb_Invite_Btn(){
		Btn_Sound ();}

	/// <summary>
	/// Does not call CloseAll_Back_Btns, so the current panel's back button stays shown beside
	/// Back_Btns[6].
	/// </summary>
	public void IN_APP_Button(){
		InAPP_PopUP.SetActive(true);
		Back_Btns[6].SetActive(true);
		Btn_Sound ();
	}
	public void IN_APP_EXIT(){
		InAPP_PopUP.SetActive(false);
		Back_Btns[6].SetActive(false);
		Btn_Sound ();
	}

	// RateUs_PopUp_Buttons

	public void R_Yes_Btn(){  
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.gallevio.elite.army.killer");
		// RateisOver stops Start from opening the popup again; declining with R_No_Btn leaves it
		// unset.
		PlayerPrefs.SetInt("RateisOver",1);
		RateUs_PopUp.SetActive(false);}

	public void R_No_Btn(){
		RateUs_PopUp.SetActive(false);}

	// Exit Buttons
	public void Yes_Btn(){ 
		Application.Quit();
		Btn_Sound (); }

	public void No_Btn(){
		Exit.SetActive(false);
		Menu.SetActive(true);
		CloseAll_Back_Btns();
		Back_Btns[0].SetActive(true);
		Btn_Sound ();
	}

	// Promotional Buttons

	public void Link1_Btn(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.gallevio.gunners.battelfield.freegames");
		Btn_Sound ();}

	public void Link2_Btn(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.gallevio.newmotoracer.traffic");
		Btn_Sound ();}

	public void Link3_Btn(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.gallevio.moto.racer2016.google");
		Btn_Sound ();}

	// Game Settings

	public void Music_OnBtn(){
		// This button is shown while music is on, so pressing it stores 0 and stops the menu's
		// AudioSource.
		PlayerPrefs.SetInt("Music", 0);
		Music_Btns[0].SetActive(false);
		Music_Btns[1].SetActive(true);
		gameObject.GetComponent<AudioSource>().Stop();

		Btn_Sound ();
	}	
	public void Music_OffBtn(){
		PlayerPrefs.SetInt("Music", 1);
		Music_Btns[1].SetActive(false);
		Music_Btns[0].SetActive(true);
		gameObject.GetComponent<AudioSource> ().Play ();
		Btn_Sound ();
	}	
	public void Sound_OnBtn(){
		// Storing 0 before the call below makes Btn_Sound skip its own click.
		PlayerPrefs.SetInt("Sound", 0);
		Sound_Btns[0].SetActive(false);
		Sound_Btns[1].SetActive(true);
		Btn_Sound ();
	}	
	public void Sound_OffBtn(){
		// Storing 1 first means the click below already plays.
		PlayerPrefs.SetInt("Sound", 1);
		Sound_Btns[1].SetActive(false);
		Sound_Btns[0].SetActive(true);
		Btn_Sound ();
	}
	public void Setting_Back_Btn(){
		Setting.SetActive(false);
		Menu.SetActive(true);
		CloseAll_Back_Btns();
		Back_Btns[0].SetActive(true);
		Btn_Sound ();
	}

	//Game Mode Btn

	public void GameModeSelection_Btn(int num){	
		switch(num){
		case 1: 
			PlayerPrefs.SetInt("LevelMode", 1);
			MissionTitle.text="Enemy's Den";
			Level_Description.text=Descriptions[0];
			Level=0;
			break;
		case 2:
			PlayerPrefs.SetInt("LevelMode", 2);
			MissionTitle.text="Boulder Trail";
			Level_Description.text=Descriptions[5];
			Level=5;
			break;
		case 3:
			PlayerPrefs.SetInt("LevelMode", 3);
			MissionTitle.text="Antarctic Wars";
			Level_Description.text=Descriptions[10];
			Level=10;
			break;
		case 4:
			PlayerPrefs.SetInt("LevelMode", 4);
			MissionTitle.text="The Dying Forests";
			Level_Description.text=Descriptions[15];
			Level=15;
			break;
		case 5:
			PlayerPrefs.SetInt("LevelMode", 5);
			MissionTitle.text="Nuclear Dump";
			Level_Description.text=Descriptions[20];
			Level=20;
			break;
		case 6:
			PlayerPrefs.SetInt("LevelMode", 6);
			MissionTitle.text="Civil Defence";
			Level_Description.text=Descriptions[25];
			Level=25;
			break;
		}
		PlayOff_Btn[0].SetActive(false);
		Btn_Sound ();
		// L_NO is reloaded so that locked checks use the current UnlockedLevels count.
		L_NO= PlayerPrefs.GetInt("UnlockedLevels",0);

		Active_OtherlS_Details();
		GM_Check = true;
		// Buttons_LR computes the cursor's level as LevelNum + Level_InMission - 1, so LevelNum
		// must equal the mission's first index.
		LevelNum = Level;
		WeaponLock.SetActive(false);
		// The arrow buttons are shown only when the menu was not opened with LevelSelect set.
		if(PlayerPrefs.GetInt("LevelSelect",0)==0){
			if(L_Btn!=null){
				L_Btn.SetActive(true);}
			if(R_Btn!=null){
				R_Btn.SetActive(true);}
		}
	}
	/// <summary>
	/// Puts the cursor on level 1 of the mission; with Level_NumIncreased at 0, the left button's
	/// second branch reloads the description from L_NO.
	/// </summary>
	void Active_OtherlS_Details(){
		LevelNo_Selection.SetActive(true);
		Level_NumIncreased = 0;
		Level_InMission=1;
		Level_D_No.text="0"+Level_InMission;
	}

	public void GameMode_Play(){
		if(GM_Check){
			LevelSelection.SetActive(true);
			LockLevels();
			GameMode.SetActive(false);
			PlayOff_Btn[0].SetActive(true);
		}
	}

	/// <summary>
	/// Needs 30 Level_Buttons and 30 LevelStars, and each button must have a Locked child and a
	/// Score child holding Star1 to Star3. Locks every button, hides all stars and leaves the field
	/// i at 30.
	/// </summary>
	public void LockLevels(){		
		for(i=0; i<=29; i++){
			Level_Buttons[i].transform.FindChild("Locked").gameObject.SetActive(true);
			Level_Buttons[i].GetComponent<Button>().enabled=false;
			LevelStars[i].SetActive(false);
			for(int j=1; j<=3; j++){
				Level_Buttons[i].transform.FindChild("Score").transform.FindChild("Star"+j).gameObject.GetComponent<Image>().enabled =false;}
		}
	}

	public void GameMode_Back(){
		GameMode.SetActive(false);
		Menu.SetActive(true);
		GM_Check = false;
		PlayOff_Btn[0].SetActive(true);
		Btn_Sound ();
	}
	//Level Selection Buttons

	public void Buttons_LR(string ButtonName){
		switch (ButtonName) {			
		case "Left":
			if(Level_InMission > 1){
				Level_InMission -= 1;
				Level_D_No.text="0"+Level_InMission;
				if(LevelNum+Level_InMission-1 > L_NO){
					Level_Description.text="Locked                Locked";
					PlayOff_Btn [0].SetActive (true);
					// Locked_Steps counts the locked positions passed while moving right, so
					// stepping left over one lowers it.
					if(Locked_Steps>=0){
						Locked_Steps-=1;}
				}else if(Level_NumIncreased == 0 && Locked_Steps<=0){
					Level_Description.text=Descriptions[L_NO-1];
					Level = L_NO -1;
					PlayOff_Btn [0].SetActive (false);
				}else if(Locked_Steps == 1){
					Level_Description.text=Descriptions[Level];
					PlayOff_Btn [0].SetActive (false);
					Locked_Steps=0;
				}else if(Locked_Steps<=0){
					// Moving left over unlocked levels shows the description one below
					// Level_NumIncreased and lowers Level by one.
					Level_Description.text=Descriptions[Level_NumIncreased-1];
					Level_NumIncreased = Level-1;
					Level = Level_NumIncreased;
					PlayOff_Btn [0].SetActive (false);}
			}	
			break;	
		case "Right":
			if(Level_InMission < 5){
				Level_InMission += 1;
				Level_D_No.text="0"+Level_InMission;
				if(LevelNum+Level_InMission-1 > L_NO){
					Level_Description.text="Locked                Locked";
					PlayOff_Btn [0].SetActive (true);
					// Capped at 4, the most locked steps a five-level mission allows.
					if(Locked_Steps<4){
						Locked_Steps+=1;}
				}else if(Level_InMission <= 5){
					// Moving right onto an unlocked level advances Level by one and shows that
					// level's description.
					Level_Description.text=Descriptions[Level+1];
					Level_NumIncreased = Level+1;
					Level = Level_NumIncreased;
					PlayOff_Btn [0].SetActive (false);}
			}
			break;	
		}
				
		Btn_Sound ();
		// Saved after every press, even when the position was already at its limit and nothing moved.
		PlayerPrefs.SetInt("LevelNo", Level);
		print (PlayerPrefs.GetInt("LevelNo"));
	}                

	public GameObject[] Level_Buttons,Locked_Level_Buttons;
	public GameObject[] LevelStars;

	/// <summary>
	/// Acts only when level - 1 is below the field i, which is 30 after LockLevels. It then saves
	/// level as LevelNo, hides PlayOff_Btn[1] and shows Descriptions[level].
	/// </summary>
	public void Level_Btn(int level){
		if(level-1 < i){
			PlayerPrefs.SetInt("LevelNo", level);
			print(level);
			LS_Check = true;
			PlayOff_Btn [1].SetActive (false);
			M_Description.text=Descriptions [level];
			Btn_Sound ();}
	}

	public Text M_Description;

	// Buttons Back Play
	public void LevelSelection_Play(){		
		LevelSelection.SetActive(false);
		Shop.SetActive(true);
		CloseAll_Back_Btns();
		Back_Btns[3].SetActive(true);
		PlayOff_Btn [1].SetActive (true);
		SA_Singleton < AndroidGoogleAnalytics > .instance.SendView ("Shop");
		Btn_Sound ();
	}

	public void LevelSelection_Back(){
		Menu.SetActive(true);
		LevelSelection.SetActive(false);
		CloseAll_Back_Btns();
		Back_Btns[0].SetActive(true);
		// Recomputes the mission details from UnlockedLevels, then sets the in-mission position to
		// 1, replacing the value just computed.
		MissionSelection_Controller();
		Level_InMission=1;
		Btn_Sound ();
	}
	/// <summary>
	/// Shows a video through AllAds only while AddsFree is 0.
	/// </summary>
	public void Call_Unity_Int(){
		if (PlayerPrefs.GetInt("AddsFree", 0) == 0) {
			AllAds.Instance.ShowUnityVideo();}		
	}
	/// <summary>
	/// Plays the click on this object's AudioSource only when Sound is 1, which is the default.
	/// </summary>
	public void Btn_Sound(){
		if(PlayerPrefs.GetInt("Sound", 1)==1){
			gameObject.GetComponent<AudioSource> ().PlayOneShot (Btn_Click);}
	}
}
