/*
 * Sets up a level from the zero-based LevelNo saved in PlayerPrefs. Start places the player at
 * that level's spawn point, applies CachingLoadExample patches, wakes the level's opening enemies
 * and fills the kill targets. Each kill is reported through Level_Complete, which ends the level
 * once TotalEnemies for that level is reached, while GameOver is the losing path. Both wait two
 * seconds before calling UI_Manager, and they record the result in GameStatus as 1 for won and 2
 * for lost.
 */
using UnityEngine;
using UnityEngine.UI;
using	UnityStandardAssets.Vehicles.Car;
public class Game_Manager : MonoBehaviour {


	public static Game_Manager Instance;

	public GameObject Player;
	public GameObject Player_Controller;

	public GameObject[] Spawn_Points;

	public GameObject[] Start_Enemies;
	float deltaTime = 0.0f;
	public Text Total_Fps;
	public int EnemyKilled;
	public int GameStatus;

	public int[] TotalEnemies;
	public bool FinishIt;

	// Soldiers' textures: Head holds the two faces, Body one texture per enemy type.
	public Texture[] Head;
	public Texture[] Body;

	// Use this for initialization
	void Start () {
		// Unity's == treats a destroyed manager as null, so the manager from a reloaded scene
		// takes over the static.
		if (Instance == null) {
			Instance = this;
		}


		Player=GameObject.Find("Player");
		Player.transform.position = Spawn_Points[PlayerPrefs.GetInt("LevelNo",0)].transform.position;

		if(PlayerPrefs.GetInt("LevelNo",0)+1>=5&&PlayerPrefs.GetInt("LevelNo",0)+1<10){
			
			CachingLoadExample.Instance.Patch1();
			
		}
		else if(PlayerPrefs.GetInt("LevelNo",0)+1>=11&&PlayerPrefs.GetInt("LevelNo",0)+1<15){
			
			
			CachingLoadExample.Instance.Patch2();
			
		}



		
		
				// One kill target per level, indexed by LevelNo: LevelNo 2 needs 8 kills.
				TotalEnemies = new int[]{7,5,8,11,5,7,10,10,5,6,
			
			8,7,11,8,6,9,10,9,8,7,
			
			8,10,9,9,7,9,9,10,9,3};
		
		// Cases use LevelNo+1, so LevelNo 0 wakes Start_Enemies[0]; levels without a case wake
		// none.
		switch(PlayerPrefs.GetInt("LevelNo",0)+1){
			
		case 1:
			{
				Start_Enemies[0].SetActive(true);
				break;
			}
		case 3:
			{
				Start_Enemies[1].SetActive(true);
				break;
			}
		case 4:
			{
				Start_Enemies[2].SetActive(true);
				break;
			}
		case 7:
			{
				Start_Enemies[3].SetActive(true);
				break;
			}
		case 14:
			{
				Start_Enemies[4].SetActive(true);
				break;
			}
			
		}
		
		// Thresholds add up: LevelNo 20 calls Patch1 through Patch4 in that order.
		if(PlayerPrefs.GetInt("LevelNo",0)>=5){
			
			CachingLoadExample.Instance.Patch1();
			
		}
		if(PlayerPrefs.GetInt("LevelNo",0)>=10){
			
			CachingLoadExample.Instance.Patch2();
			
		}
		if(PlayerPrefs.GetInt("LevelNo",0)>=15){
			
			CachingLoadExample.Instance.Patch3();
			
		}
		if(PlayerPrefs.GetInt("LevelNo",0)>=20){
			
			CachingLoadExample.Instance.Patch4();
			
		}
		if(PlayerPrefs.GetInt("LevelNo",0)>=25){
			
			CachingLoadExample.Instance.Patch5();
			
		}

		if(PlayerPrefs.GetInt("LevelNo",0)>5){
			Destroy(GameObject.Find ("Level Design 1"));
		}

	}
		

	// Update is called once per frame
	void Update () {

		
	}
	public void Level_Complete(){

		EnemyKilled++;
		if (EnemyKilled >= TotalEnemies [PlayerPrefs.GetInt ("LevelNo", 0)]) {
			Invoke("LevelComplete",2);

			GameStatus = 1;
			if (GameObject.Find ("Timers")) {
				Destroy (GameObject.Find ("Timers"));
			}
		}
	}
	public void LevelComplete()
	{
	
		UI_Manager.Instance.LevelFinsihed (1,1);
	}
	public void GameOver()
	{
		Player_Controller.SetActive (false);
		GameStatus = 2;
		Invoke ("CallGameOver", 2);
	}

	public void SetTrigersObjects()
	{
		
	}

	void CallGameOver()
	{
		
		UI_Manager.Instance.GameOver ();
	}

	/// <summary>
	/// PlayerPrefs.GetInt gives 0 for a missing key, so ads show until AddsFree is set to a nonzero
	/// value.
	/// </summary>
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
	public void Call_Admob_HideBanner(){
		AllAds.Instance.DestroyAdmobBanner ();
	}
}
