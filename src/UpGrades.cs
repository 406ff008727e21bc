/*
 * Holds base weapon and player stats and exposes them through the static Instance. Awake fills
 * damage, magazine size and total bullets for the primary weapon and six secondary weapons and
 * builds the PH health table, so the values exist before any Start runs. Start only looks up the
 * Player object.
 */
using UnityEngine;

public class UpGrades : MonoBehaviour {


	/// <summary>
	/// Only the first instance is stored; a later one still fills its own fields in Awake.
	/// </summary>
	public static UpGrades Instance;

	public GameObject Player;

	//Primary Weapon
	
	public int PrimaryWeaponDamage;
	
	
	public int PriamryWeaponMagazine;
	
	public int PriamryWeaponBullets;
	
	
	
	//Secondary Weapon M4A1
	
	public int SecondaryWeapon_M4A1_Damage;
	
	
	public int SecondaryWeapon_M4A1_Magazine;
	
	public int SecondaryWeapon_M4A1_Bullets;
	
	
	//Secondary Weapon Ak47 
	
	public int SecondaryWeapon_Ak47_Damage;
	
	
	public int SecondaryWeapon_Ak47_Magazine;
	
	public int SecondaryWeapon_Ak47_Bullets;
	
	
	//Secondary Weapon Ak12
	
	public int SecondaryWeapon_Ak12_Damage;
	
	
	public int SecondaryWeapon_Ak12_Magazine;
	
	public int SecondaryWeapon_Ak12_Bullets;
	
	//Secondary Weapon Ak5c
	
	public int SecondaryWeapon_Ak5c_Damage;
	
	
	public int SecondaryWeapon_Ak5c_Magazine;
	
	public int SecondaryWeapon_Ak5c_Bullets;
	
	//Secondary Weapon M60
	
	public int SecondaryWeapon_M60_Damage;
	
	
	public int SecondaryWeapon_M60_Magazine;
	
	public int SecondaryWeapon_M60_Bullets;
	
	
	//Secondary Weapon ShotGun  
	
	public int SecondaryWeapon_ShotGun_Damage;
	
	
	public int SecondaryWeapon_ShotGun_Magazine;
	
	public int SecondaryWeapon_ShotGun_Bullets;
	
	
	//Player
	
	public int Player_Health;
	
	
	//PistolInfo
	
	public int[] PBD;
	
	public int[] PMC;
	
	public int[] PB;
	
	
	//M4A1 Info
	
	public int[] SM4_BD;
	
	public int[] SM4_MC;
	
	public int[] SM4_B;
	
	
	//ShotGun Info
	
	public int[] SSG_BD;
	
	
	public int[] SSG_MC;
	
	
	public int[] SSG_B;
	
	
	//Player Information
	
	public int[] PH;

	void Awake(){
		if (Instance == null) {
			Instance = this;
		}

		// Each setter overwrites its fields, so calling one again restores the base values.
		SetPrimaryWeapon ();
		SetSecondaryWeapon_M4A1 ();
		SetSecondaryWeapon_SG ();
		SetSecondaryWeapon_Ak47 ();
		SetSecondaryWeapon_Ak12 ();
		SetSecondaryWeapon_Ak5c ();
		SetSecondaryWeapon_M60 ();

		// Six health steps from 120 to 250.
		PH = new int[]{120,150,180,200,225,250};


	}
	// Use this for initialization
	void Start () {
	
		// GameObject.Find gives null if no active object is named Player.
		Player = GameObject.Find("Player");
	}
	
	public void SetPrimaryWeapon()
	{
		
		PrimaryWeaponDamage=5;
		
		PriamryWeaponMagazine=9;
		
		// Total bullets are four magazines: 9 × 4 = 36.
		PriamryWeaponBullets=36 ;

	

		
		

	}

	// M4A1 UpGrades...........................................

	public void SetSecondaryWeapon_M4A1()
	{
		
		SecondaryWeapon_M4A1_Damage=10;

		// Same four-magazine rule: 24 × 4 = 96, as for Ak47 and Ak12 (27 × 4 = 108), Ak5c (120)
		// and M60 (240).
		SecondaryWeapon_M4A1_Magazine=24;
		
		SecondaryWeapon_M4A1_Bullets=96;

	
	}


	// ShotGun UpGrade...........................


	
	public void SetSecondaryWeapon_SG()
	{
		
		SecondaryWeapon_ShotGun_Damage=8;

		// The shotgun breaks the rule: 36 bullets are six magazines of 6.
		SecondaryWeapon_ShotGun_Magazine=6 ;
		
		SecondaryWeapon_ShotGun_Bullets=36 ;

	

	
	}

	// Ak47 UpGrade....................

	public void SetSecondaryWeapon_Ak47()
	{
		SecondaryWeapon_Ak47_Damage=12;
		
		
		SecondaryWeapon_Ak47_Magazine=27;
		
		SecondaryWeapon_Ak47_Bullets=108 ;

	
	}

	// Ak12 UpGrade............................

	public void SetSecondaryWeapon_Ak12()
	{
		SecondaryWeapon_Ak12_Damage=14;
		
		
		SecondaryWeapon_Ak12_Magazine=27;
		
		SecondaryWeapon_Ak12_Bullets=108 ;

	
	}

	// Ak5c UpGrade........................

	public void SetSecondaryWeapon_Ak5c()
	{
		SecondaryWeapon_Ak5c_Damage=16;

		SecondaryWeapon_Ak5c_Magazine=30;
		
		SecondaryWeapon_Ak5c_Bullets=120;

	
	}

	// M60 UpGrade

	public void SetSecondaryWeapon_M60()
	{
		SecondaryWeapon_M60_Damage=20;
		
		
		SecondaryWeapon_M60_Magazine=60;
		
		SecondaryWeapon_M60_Bullets=240;

	
	}
}
