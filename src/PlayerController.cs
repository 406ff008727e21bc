/*
 * Connects on-screen buttons to the first-person input singleton vp_FPInput and keeps player state
 * around them. Start finds the inventory. After 0.1 s, StartPlayer_WithUpgrades fills the unit
 * banks from UpGrades and PlayerPrefs and removes the secondary banks that were not chosen. Update
 * hides any on-screen banner. It also shows MoveF_Image while no EnemyBody-tagged object exists
 * and kills are below the level total. Fire alerts enemies on the first shot and spends one stored
 * missile per rocket-launcher press, and StopFire must follow before another missile is counted.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public static PlayerController Instance;

	vp_PlayerInventory PlayerInventory;
	public GameObject[] Enemies;

	public GameObject[] WeaponImage;
	 bool FirstTime;
	 bool Zoom_Check;
	 bool Crouch_Check;
	 bool Fire_Check;
	 /// <summary>
	 /// True while MoveF_Image is hidden or not yet shown; Update flips it on each show or hide so
	 /// SetActive runs once per change.
	 /// </summary>
	 bool MF_Check;
	
	public Text Timer;
    public GameObject Body;
    public GameObject Sit_Btn;
    public GameObject Stand_Btn;
    public GameObject MoveF_Image;

    public int[] Weapons;

	void Awake()
	{

	}

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        PlayerInventory = gameObject.GetComponent <vp_PlayerInventory>();
        Fire_Check = true;
        Invoke("StartPlayer_WithUpgrades", 0.1f);
        Enemies = GameObject.FindGameObjectsWithTag("EnemyBody");
        if (Enemies.Length <= 0)
        {
            // With no enemies at start the flag begins true, so the first Update can show
            // MoveF_Image.
            MF_Check = true;
        }
    }

    void StartPlayer_WithUpgrades()
    {
        print(PlayerPrefs.GetInt("Missiles", 0));
        PlayerInventory.UnitBankInstances[0].DoAddUnits(UpGrades.Instance.PriamryWeaponMagazine);
        PlayerInventory.UnitBankInstances[1].DoAddUnits(UpGrades.Instance.SecondaryWeapon_M4A1_Magazine);
        PlayerInventory.UnitBankInstances[2].DoAddUnits(UpGrades.Instance.SecondaryWeapon_ShotGun_Magazine);
        PlayerInventory.UnitBankInstances[3].DoAddUnits(UpGrades.Instance.SecondaryWeapon_Ak47_Magazine);
		PlayerInventory.UnitBankInstances[4].DoAddUnits(UpGrades.Instance.SecondaryWeapon_Ak12_Magazine);
		PlayerInventory.UnitBankInstances[5].DoAddUnits(UpGrades.Instance.SecondaryWeapon_Ak5c_Magazine);
		PlayerInventory.UnitBankInstances[6].DoAddUnits(UpGrades.Instance.SecondaryWeapon_M60_Magazine);
        // Slots 7 and 8 take the grenade and missile counts saved in PlayerPrefs, while slots 0–6
        // take magazine counts and the internal banks below take reserve bullets.
        PlayerInventory.UnitBankInstances[7].DoAddUnits(PlayerPrefs.GetInt("Grenades",0));
        PlayerInventory.UnitBankInstances[8].DoAddUnits(PlayerPrefs.GetInt("Missiles", 0));
        PlayerInventory.m_InternalUnitBanks[0].DoAddUnits(UpGrades.Instance.PriamryWeaponBullets);
        PlayerInventory.m_InternalUnitBanks[1].DoAddUnits(UpGrades.Instance.SecondaryWeapon_M4A1_Bullets);
        PlayerInventory.m_InternalUnitBanks[2].DoAddUnits(UpGrades.Instance.SecondaryWeapon_ShotGun_Bullets);
        PlayerInventory.m_InternalUnitBanks[3].DoAddUnits(UpGrades.Instance.SecondaryWeapon_Ak47_Bullets);
		PlayerInventory.m_InternalUnitBanks[4].DoAddUnits(UpGrades.Instance.SecondaryWeapon_Ak12_Bullets);
		PlayerInventory.m_InternalUnitBanks[5].DoAddUnits(UpGrades.Instance.SecondaryWeapon_Ak5c_Bullets);
		PlayerInventory.m_InternalUnitBanks[6].DoAddUnits(UpGrades.Instance.SecondaryWeapon_M60_Bullets);

        // The inner pass repeats six times with i unused, re-reading the count and slots each
        // time. With 9 banks, J covers 1 to 6, skipping the primary at 0 and the grenade and
        // missile banks at 7 and 8. A bank stays only if its index equals Secondary_Weapon
        // (default 0) or its ID equals Secondary_Weapon (default 1).
        for (int i = 1; i <=6; i++)
        {
            for (int J = 1; J < PlayerInventory.UnitBankInstances.Count - 2; J++)
            {
                if (J != PlayerPrefs.GetInt("Secondary_Weapon") && PlayerInventory.UnitBankInstances[J] != null)
                {
                    if (PlayerInventory.UnitBankInstances[J].ID != PlayerPrefs.GetInt("Secondary_Weapon", 1))
                    {
                        PlayerInventory.TryRemoveUnitBank(PlayerInventory.UnitBankInstances[J]);
                    }
                }
            }
        }

        // When the stored choice is 2, the bank sitting at index 2 after the passes above is
        // removed as well.
        if (PlayerPrefs.GetInt("Secondary_Weapon", 1) == 2)
        {
        	PlayerInventory.TryRemoveUnitBank(PlayerInventory.UnitBankInstances[2]);
        }

    }

	void Update ()
    {
        if (AllAds.Instance.banner.IsOnScreen)
        {
            AllAds.Instance.DestroyAdmobBanner();
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyBody");

        if (enemies.Length > 0)
        {
            if (MF_Check == false)
            {
                MoveF_Image.SetActive(false);
                MF_Check = true;
            }

        }
        else 
        {
            // The image shows only while kills are below the total for the saved LevelNo, so it
            // stays hidden once all of the level's enemies are killed.
            if (MF_Check == true && Game_Manager.Instance.EnemyKilled < Game_Manager.Instance.TotalEnemies[PlayerPrefs.GetInt("LevelNo", 0)])
            {
                MoveF_Image.SetActive(true);
                MF_Check = false;
            }
        }
	}

	public void Fire()
	{
		vp_FPInput.Instance.Fire();

        // If no enemies exist at the first shot, FirstTime stays false and the alert is tried
        // again on later shots.
        if (FirstTime == false)
        {
            Enemies = GameObject.FindGameObjectsWithTag("EnemyBody");
            if (Enemies.Length > 0)
            {
                for (int i = 0; i <= Enemies.Length - 1; i++)
                {
                    if (Enemies[i].gameObject.name == "Enemy")
                    {
                        Enemies[i].GetComponent<Enemy_Controller>().Alert = true;
                    }
                }
                FirstTime = true;
            }
        }

        // Fire_Check allows one missile decrement per press until StopFire resets it, and the
        // count is checked first so it never drops below zero.
        if (Fire_Check == true)
        {
            if (vp_FPPlayerEventHandler.Instance.CurrentWeaponName.Get() == "9RocketLauncher")
            {
                if (PlayerPrefs.GetInt("Missiles", 0) >= 1)
                {
                    PlayerPrefs.SetInt("Missiles", PlayerPrefs.GetInt("Missiles", 0) - 1);
                    print(PlayerPrefs.GetInt("Missiles", 0));
                }
            }
            Fire_Check = false;
        }
	}
	public void StopFire()
	{
		vp_FPInput.Instance.StopFire ();
        Fire_Check = true;
	}
	public void Reload()
	{
		vp_FPInput.Instance.Reload ();
	}
	public void Crouch()
	{
		// Crouching lowers Body by 0.8 units and standing raises it by the same amount, so the
		// shifts cancel out as long as only this method toggles crouch.
		if (Crouch_Check == false) {
			vp_FPInput.Instance.Crouch ();

			Body.transform.position -= new Vector3(0f  , 0.8f , 0f);
			Crouch_Check = true;
		} else {
			vp_FPInput.Instance.StopCrouch ();

			Body.transform.position += new Vector3 (0f, 0.8f, 0f);
			Crouch_Check = false;
		}
	}

	/// <summary>
	/// Changes neither Crouch_Check nor Body, so after Crouch it leaves Body lowered and the next
	/// Crouch call stands up.
	/// </summary>
	public void StopCrouch()
	{
		vp_FPInput.Instance.StopCrouch ();
	}

	public void Run()
	{
		vp_FPInput.Instance.Run ();
	}
	public void StopRun()
	{
		vp_FPInput.Instance.StopRun ();
	}

	public void WeaponChange()
	{
		vp_FPInput.Instance.WeaponChange ();
	}

	public void Zoom_In_Out()
	{
		vp_FPInput.Instance.Zoom ();
	}
}
