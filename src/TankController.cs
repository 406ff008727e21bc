/*
 * Drives an enemy tank to StandBy_Position, then swaps its fake turret for the live one and fights
 * the player from there. Update picks between two self-repeating coroutines by distance: MG_Fire
 * within 22 units and Tank_Fire beyond. Lets_Fire records which mode is running. Hits arrive
 * through Dg. Die stops everything, breaks EnemyParts off as physics pieces, swaps the body model
 * and reports the level complete.
 */
using UnityEngine;
using System.Collections;

public class TankController : MonoBehaviour {

	public bool Standby_Check;
	public bool Destroyed_Check;
	public bool Lets_Fire;
	public bool IamIn;
    public bool DieCheck;
    public bool FirstTime;

	public GameObject FakeTurret;
	public GameObject Turret;
	public GameObject TankBullet;
	public GameObject BulletPos;
	public GameObject Player;
	public GameObject StandBy_Position;
	public GameObject MachineGun;
	public GameObject Mg_Body;
	public GameObject Mg_Bullet;
	public GameObject Mg_Pos;
	public GameObject Mg_Muzzle;
	public GameObject Gunner;
	public GameObject [] EnemyParts;
	public GameObject [] Bodies;
	int Tank_Life = 50;

	public AudioClip Mg_Sound;
	public AudioClip T_Sound;

	public UnityEngine.NavMeshAgent Tank_Nav;

	private Quaternion _lookRotation1;
	private Quaternion _lookRotation2;
	private Quaternion _lookRotation3;

	private Vector3 _direction1;
	private Vector3 _direction2;
	private Vector3 _direction3;

	void Awake()
	{
		Player = GameObject.Find ("PlayerBody");

	}
	void Start () {
		Player = GameObject.Find ("PlayerBody");
	    FirstTime = true;
		Tank_Nav = gameObject.GetComponent<UnityEngine.NavMeshAgent> ();

		Tank_Nav.SetDestination (StandBy_Position.transform.position);
	}


	void Update () {
		if (Destroyed_Check == false) {

			// Arrival is checked only after the path is computed, because remainingDistance is not
			// reliable while pathPending is true.
			if (!Tank_Nav.pathPending && Tank_Nav.remainingDistance < 1f && Standby_Check == false) {
				FakeTurret.SetActive (false);
				Turret.SetActive (true);
				Standby_Check = true;

			} else if (Standby_Check == true) {
				if (Vector3.Distance (gameObject.transform.position, Player.transform.position) < 22f) {
					MachineGun.transform.LookAt (Player.transform.position);
					Mg_Body.transform.LookAt (Player.transform.position);
					IamIn = true;

					// Lets_Fire is false in machine-gun mode, so MG_Fire starts once on entering
					// range rather than every frame. FirstTime covers the first frame, when
					// Lets_Fire still holds its default false.
					if (Lets_Fire == true || FirstTime == true) {
						Lets_Fire = false;
                        FirstTime = false;
						StartCoroutine ("MG_Fire");
						StopCoroutine ("Tank_Fire");
					}
				} else{
					IamIn = false;

					_direction1 = (Player.transform.position - MachineGun.transform.position).normalized;
					_lookRotation1 = Quaternion.LookRotation (_direction1);
					MachineGun.transform.rotation = Quaternion.Slerp (MachineGun.transform.rotation, _lookRotation1, Time.deltaTime * 2f);

					_direction2 = (Player.transform.position - Mg_Body.transform.position).normalized;
					_lookRotation2 = Quaternion.LookRotation (_direction2);
					Mg_Body.transform.rotation = Quaternion.Slerp (Mg_Body.transform.rotation, _lookRotation2, Time.deltaTime * 2f);

					_direction3 = (Player.transform.position - Turret.transform.position).normalized;
					_lookRotation3 = Quaternion.LookRotation (_direction3);
					Turret.transform.rotation = Quaternion.Slerp (Turret.transform.rotation, _lookRotation3, Time.deltaTime * 2f);

					// Starts the cannon once per move out of range. Setting Lets_Fire true blocks
					// a restart on the next frame and also ends the MG_Fire loop, which repeats
					// only while Lets_Fire is false.
					if (Lets_Fire == false || FirstTime == true) {
                        FirstTime = false;
						StartCoroutine ("Tank_Fire");
						StopCoroutine ("MG_Fire");
						Lets_Fire = true;
					}
				}
			} 
		}
	}

	/// <summary>
	/// Fires one shell 4.5 s after starting, but only if the player is still out of range, then
	/// restarts itself while Lets_Fire is true. It is started by name so StopCoroutine("Tank_Fire")
	/// can stop it.
	/// </summary>
	public IEnumerator Tank_Fire()
	{
		yield return new WaitForSeconds (4.5f);
		if (IamIn == false) {
			GameObject B = Instantiate (TankBullet, BulletPos.transform.position, transform.rotation) as GameObject;
			B.GetComponent<Tank_Bullet> ().Explosion.GetComponent<vp_Explosion> ().enabled = true;
			B.GetComponent<Tank_Bullet> ().Explosion.GetComponent<UnityStandardAssets.Effects.ExplosionPhysicsForce> ().enabled = false;

			B.transform.LookAt (Player.transform.position);
			gameObject.GetComponent<AudioSource> ().PlayOneShot (T_Sound);

			switch (gameObject.name) {
			case "JS 122":
				{
					gameObject.GetComponent<Animation> ().Play ("Tank1_Turret_Fire");
				}
				break;
			case "T-90":
				{
					gameObject.GetComponent<Animation> ().Play ("Tank2_Turret_Fire");
				}
				break;
			}
			if (Lets_Fire == true) {
				StartCoroutine ("Tank_Fire");
			}
		}
	}

	/// <summary>
	/// Every 0.5 s spawns a bullet aimed at the player, adds a second flash and sound 0.2 s later
	/// through Mg_SoundReplay, and repeats while Lets_Fire stays false.
	/// </summary>
	public IEnumerator MG_Fire()
	{
		yield return new WaitForSeconds (0.5f);
		GameObject B = Instantiate (Mg_Bullet, Mg_Pos.transform.position, transform.rotation) as GameObject;
		B.transform.LookAt (Player.transform.position);
        Mg_Muz_Fire();
        gameObject.GetComponent<AudioSource>().PlayOneShot(Mg_Sound);
        StartCoroutine(Mg_SoundReplay());

        switch (gameObject.name) {
		case "JS 122":
			{
				gameObject.GetComponent<Animation> ().Play ("Turret");
			}
			break;
		case "T-90":
			{
				gameObject.GetComponent<Animation> ().Play ("Turret2");
			}
			break;
		}

		if (Lets_Fire == false) {
			StartCoroutine ("MG_Fire");
		}

	}

	IEnumerator Mg_SoundReplay()
	{
		yield return new WaitForSeconds (0.2f);
		Mg_Muz_Fire ();
		gameObject.GetComponent<AudioSource> ().PlayOneShot (Mg_Sound);

	}

	void Mg_Muz_Fire()
	{
		Mg_Muzzle.SetActive (true);
		StartCoroutine (Mg_Muz_Stop ());
	}
	IEnumerator Mg_Muz_Stop()
	{
		yield return new WaitForSeconds (0.1f);
		Mg_Muzzle.SetActive (false);
	}

	/// <summary>
	/// With the starting life of 50, a 50-damage hit brings Tank_Life to 0 without killing the
	/// tank. Die runs on the next hit, and DieCheck keeps it from running twice.
	/// </summary>
	public void Dg(int Damage)
	{
		if (Tank_Life > 0) {
			Tank_Life -= Damage;
		} else {
            if (DieCheck == false)
            {
                Die();
            }
		}
	}

	public void Die()
	{
		// Stopping coroutines and disabling this component end all firing and the Update loop
		// before the tank breaks apart.
		StopAllCoroutines ();
		gameObject.GetComponent<TankController> ().enabled = false;
		Tank_Nav.enabled = false;
		Gunner.SetActive (false);
		Destroyed_Check = true;
		DestroyThisTank();
        DieCheck = true;
        Bodies[0].SetActive(false);
        Bodies[1].SetActive(true);
        // The parts were unparented in DestroyThisTank, so this timed destroy removes the tank but
        // not the loose pieces.
        Destroy(gameObject , 6f);
        Game_Manager.Instance.Level_Complete();
	}

	/// <summary>
	/// Each part is detached and given a 1000-mass Rigidbody with drag 10. polySurface646 has its
	/// existing BoxCollider removed before the new one is added.
	/// </summary>
	public void DestroyThisTank()
	{
		for (int i = 0; i <= EnemyParts.Length - 1; i++) {
			EnemyParts [i].transform.parent = null;

			EnemyParts [i].AddComponent<Rigidbody> ();

            if (EnemyParts[i].gameObject.name == "polySurface646")
            {
                Destroy(EnemyParts[i].gameObject.GetComponent<BoxCollider>());
            }
			EnemyParts [i].AddComponent<BoxCollider> ();

			EnemyParts [i].GetComponent<Rigidbody> ().mass = 1000f; 
			EnemyParts [i].GetComponent<Rigidbody> ().drag = 10f; 
		}
		Invoke ("ReturnTOGround",0.2f);
	}

	/// <summary>
	/// Runs 0.2 s after the break-up. Setting drag to zero lets the pieces fall freely, and
	/// polySurface646 gets a small collider and a lighter mass of 100.
	/// </summary>
	void ReturnTOGround()
	{
		for (int i = 0; i <= EnemyParts.Length - 1; i++) {
			EnemyParts [i].GetComponent<Rigidbody> ().drag = 0f; 
            if (EnemyParts[i].gameObject.name == "polySurface646")
            {
                EnemyParts[i].gameObject.GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.015f, 0.06f);
                EnemyParts[i].GetComponent<Rigidbody>().mass = 100f;
            }
        }
	}
}
