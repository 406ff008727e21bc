/*
 * Drives the in-level screens. It hides the HUD for the first-play tutorial, pauses and resumes,
 * and shows the game-over and level-complete panels that Game_Manager asks for. Game over and
 * level complete turn on a transparent DarkScreen, then after 2.5 seconds of game time show their
 * panel and set Time.timeScale to 0; pausing stops time at once. Resume, Home, Restart and Next
 * set timeScale back to 1. Finishing a level pays rewards from per-level tables, unlocks the next
 * level and counts plays in PlayerPrefs, and ads run through AllAds when AddsFree is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour {
	public GameObject[] Weapon_Image;
	public GameObject[] Goal_Image;
	public GameObject[] Score_Stars;
	public GameObject[] PlayerMsgs;

	public GameObject Player;
	public GameObject InGameGUI,Pause_GUI, GameOver_GUI, GameCompete_GUI;

	public GameObject DarkScreen;
	public GameObject Hint;
	public GameObject Radar_Cam;
	public GameObject GAV3;

	public GameObject InGame_Gui,Tutorial_Image;
	public GameObject Pause_Home_Btn, GO_Home_Btn;


	public Text B_RB;
	public Text Health_Text;
	public Text Armor_Text,Coins_Text,Scores_Text,CoinsEarned_Text;
	public Text MissionDescription;
	public Text MissionDescription_S;
	public Text[] Goal_Text;
	public Slider Armour;
	public Slider Life;
	public Slider Pri_Reloading;
	public Slider Sec_Reloading;
	public Slider Goal;


	public static UI_Manager Instance;

	public bool GameOver_Check,LevelFinshed_Check;


	int num;
	int Reward_Coins;
	public AudioClip GameOver_Sound;

	public AudioClip GameComplete_Sound;
	int[] TotalCash;
	int[] TotalGold;

	void Awake(){


		if(Instance == null){
			Instance = this;
		}



	}
	// Use this for initialization
	void Start () {
		Player=GameObject.Find ("Player");
		// Rewards per level, indexed by zero-based LevelNo; both tables hold 30 entries, like
		// TotalEnemies in Game_Manager.
		TotalCash=new int[]{600,650,800,1000,1300,1450,1550,1700,1850,2000,2150,2300,2500,2625,2750,2875,3000,3225,3450,3675,3800,4025,4250,4475,4600,4725,4800,4875,4900,5000};
		TotalGold = new int[]{2,2,2,2,4,3,3,3,3,5,4,4,4,4,6,5,5,5,5,7,6,6,6,6,8,7,7,7,7,8};

		if (AllAds.Instance) {
			AllAds.Instance.DestroyAdmobBanner ();
		}

			// Without the key, the HUD stays off and the tutorial shows until Hide_Tutorial;
			// LevelFinsihed sets the key on the first completion.
			if (!PlayerPrefs.HasKey ("GamePlayedForFirstTime")) {
				InGame_Gui.SetActive (false);
				Player.GetComponent<vp_SimpleHUD> ().enabled = false;
			
			} else {
				Tutorial_Image.SetActive (false);
			}
		


	}


	public void Hide_Tutorial(){
		Tutorial_Image.SetActive (false);
		InGame_Gui.SetActive (true);
		Player.GetComponent<vp_SimpleHUD> ().enabled = true;
	}
	public void HideText(){
		MissionDescription.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void Pause_Btn()
	{
		InGameGUI.SetActive (false);
		GamePaused ();
		// Alpha 0 makes the screen invisible while it is active.
		DarkScreen.GetComponent<Image> ().color = new Color (0,0,0,0);
	
		DarkScreen.SetActive (true);



	}
	
	public void Resume_Btn()
	{
		DarkScreen.SetActive (false);
		// Unity does not run Invoke while timeScale is 0, so the Stop_TimeScale queued by
		// GamePaused would otherwise fire after resuming and freeze the game again.
		CancelInvoke ("Stop_TimeScale");
		Time.timeScale=1;
		Pause_GUI.SetActive(false);
		InGameGUI.SetActive (true);
		Player.GetComponent<vp_SimpleHUD> ().enabled = true;
		Player.GetComponent<vp_SimpleCrosshair> ().enabled = true;
		Call_Admob_HideBanner ();

		
	}
	public void Home_Btn()
	{
		// Time.timeScale is global and carries over to the next scene, so it must be 1 before
		// leaving.
		Time.timeScale=1;
		
		Application.LoadLevel (0);


		if (PlayerPrefs.GetInt("AddsFree") == 0) {
			AllAds.Instance.ShowHeyzAppVideo();

		}
		Call_Admob_HideBanner ();
	}
	
	public void Restart_Btn()
	{
		
		Time.timeScale=1;
		
		Application.LoadLevel(1);
		Call_Admob_Int ();
		Call_Admob_HideBanner ();
	}
	public void Next_Btn(){

	
		Time.timeScale=1;
		
		
		PlayerPrefs.SetInt ("LevelSelect", 1);
		Application.LoadLevel (0);
		Call_Admob_Int ();
			Call_Unity_Int ();
	}
	public void GamePaused()
	{
		Player.GetComponent<vp_SimpleHUD> ().enabled = false;
		Player.GetComponent<vp_SimpleCrosshair> ().enabled = false;
		Pause_GUI.SetActive(true);
		Time.timeScale=0;
		// Time is already stopped; this queued call only fires once timeScale is raised again,
		// which Resume_Btn prevents by cancelling it.
		Invoke ("Stop_TimeScale",2.5f);
	
		AndroidGoogleAnalytics.instance.SendEvent("Gameplay","Paused at Level ="+PlayerPrefs.GetInt ("LevelNo",0).ToString(),"");


		// Random.Range with ints excludes the top value, so each branch runs about half the time;
		// the first branch is gated inside Call_Unity_Int itself.
		if (Random.Range (0, 2) == 0) {
			Call_Unity_Int ();
		} else if (PlayerPrefs.GetInt ("AddsFree") == 0) {
			AllAds.Instance.ShowHeyzAppVideo ();
		}




	}
	public void GameOver()
	{
		Player.GetComponent<vp_SimpleHUD> ().enabled = false;
		Player.GetComponent<vp_SimpleCrosshair> ().enabled = false;
		PlayerPrefs.SetInt ("Armour",0);

		gameObject.GetComponent<AudioSource> ().PlayOneShot(GameOver_Sound);
		DarkScreen.GetComponent<Image> ().color = new Color (0,0,0,0);
		DarkScreen.SetActive (true);

		Hide_Stop_GUI ();
		// Game time still runs here, so the panel appears 2.5 seconds after this call, on top of
		// Game_Manager's own 2-second wait.
		Invoke ("GameOver_TimeScale",2.5f);
		AndroidGoogleAnalytics.instance.SendEvent("Gameplay","GameOver at Level ="+PlayerPrefs.GetInt ("LevelNo",0).ToString(),"");

		if (PlayerPrefs.GetInt ("AddsFree") == 0) {
			Invoke ("Call_Admob_Banner", .5f);
		}
	


	}

     
	public void LevelFinsihed(int Score,int Coins)
	{
		print ("Complete");
		Player.GetComponent<vp_SimpleHUD> ().enabled = false;
		Player.GetComponent<vp_SimpleCrosshair> ().enabled = false;
		if (!PlayerPrefs.HasKey ("GamePlayedForFirstTime")) {
			PlayerPrefs.SetInt ("GamePlayedForFirstTime",1);

		}
		DarkScreen.GetComponent<Image> ().color = new Color (0,0,0,0);
		DarkScreen.SetActive (true);
		Invoke ("GameCompete_TimeScale",2.5f);




	
		// Adds this level's rewards to totals whose missing-key defaults are 500 coins and 2 gold:
		// a first finish of LevelNo 0 stores 1100 coins and 4 gold.
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins",500)+TotalCash[PlayerPrefs.GetInt("LevelNo",0)] );
		PlayerPrefs.SetInt ("TotalGold",PlayerPrefs.GetInt ("TotalGold",2)+TotalGold[PlayerPrefs.GetInt("LevelNo",0)] ); 
		Scores_Text.text=TotalCash[PlayerPrefs.GetInt("LevelNo",0)]+"";
		CoinsEarned_Text.text=TotalGold[PlayerPrefs.GetInt ("LevelNo", 0)]+"";

		print (PlayerPrefs.GetInt ("UnlockedLevels", 0));
		// A level is unlocked only when the highest unlocked level is finished, so replays unlock
		// nothing. The cap keeps UnlockedLevels at or below 29, the last level. For example, UnlockedLevels 3 with
		// LevelNo 3 gives 4, while replaying LevelNo 1 leaves it at 3.
		if (PlayerPrefs.GetInt ("UnlockedLevels", 0) < 29) {
			if (PlayerPrefs.GetInt ("UnlockedLevels", 0) == PlayerPrefs.GetInt ("LevelNo", 0)) {
				PlayerPrefs.SetInt ("UnlockedLevels", PlayerPrefs.GetInt ("UnlockedLevels", 0) + 1);


			}
		}


		Hide_Stop_GUI ();
		AndroidGoogleAnalytics.instance.SendEvent("GamePlay","Level Completed ="+PlayerPrefs.GetInt ("LevelNo",0).ToString(),"");
		// GamePlayed counts finished levels only while RateisOver is 0.
		if (PlayerPrefs.GetInt ("RateisOver",0) == 0) {
			PlayerPrefs.SetInt ("GamePlayed",PlayerPrefs.GetInt ("GamePlayed",0)+1);
		}


		if (PlayerPrefs.GetInt ("AddsFree") == 0) {
			Invoke ("Call_Admob_Banner", .50f);

		}
	}
	public void Hide_Stop_GUI()
	{

		InGameGUI.SetActive (false);
	}
	void Stop_TimeScale()
	{
		Time.timeScale=0;
	}
	
	void GameOver_TimeScale()
	{
		GameOver_GUI.SetActive(true);
		// GameObject.Find returns only active objects, so All Missions must still be active when
		// this runs.
		GameObject.Find("All Missions").SetActive (false);
	
		Time.timeScale=0;


	}
	void GameCompete_TimeScale()
	{
		GameCompete_GUI.SetActive(true);
		GameObject.Find("All Missions").SetActive (false);

		gameObject.GetComponent<AudioSource> ().PlayOneShot(GameComplete_Sound);
		Time.timeScale=0;



		
		
	}

	public void Call_Unity_Int()
	{


		if (PlayerPrefs.GetInt ("AddsFree") == 0) {
			AllAds.Instance.ShowUnityVideo ();
		}
	}
	public void Call_Admob_Int(){
		if (PlayerPrefs.GetInt ("AddsFree") == 0) {
			AllAds.Instance.ShowAdmobIntersitial();
		}

	}
	
	public void Call_Admob_Banner(){

		if (PlayerPrefs.GetInt ("AddsFree") == 0) {
			AllAds.Instance.ShowAdmobBanner();
		}
	}
	/// <summary>
	/// Removes the banner regardless of AddsFree.
	/// </summary>
	public void Call_Admob_HideBanner(){
		AllAds.Instance.DestroyAdmobBanner ();
	}
}
