using UnityEngine;
using System.Collections;

/// <summary>
/// Flies to Destination, then cycles through attacks on the player until destroyed.
/// </summary>
public class Heli : MonoBehaviour {
	public GameObject Player;
	public GameObject Player_Body;
	public GameObject PlayerHeliPos;
	public GameObject HeliBullet;
	public GameObject HeliBulletPos;
	int T_Num=3;
	public GameObject HeliMuzzle;
	public GameObject HeliMissile;
	public GameObject Destination;
	public GameObject[] EnemyParts;
	public GameObject[] Fire;
	bool Fire_Check;
	public AudioClip MG_Sound;
	public AudioClip C_Sound;
	int Attack_Phase;


	int Turn=2;
	// Use this for initialization
	void Start () {
		Player=GameObject.Find ("PlayerBody");
		Player_Body=GameObject.Find("PlayerBody_High");
		PlayerHeliPos=GameObject.Find("Gun_Pos");
		
	}
	
	// Update is called once per frame
	int Heli_Life=50;
	void Update () {

		// Within 2 units of Destination the attack cycle starts once, guarded by Fire_Check.
		if (Vector3.Distance (gameObject.transform.position, Destination.transform.position) > 2) {
			// Once firing has begun, drifting beyond 2 units only turns the helicopter toward the
			// player. It no longer flies back.
			if (!Fire_Check) {
				transform.Translate (Vector3.forward * Time.deltaTime * 15); 
				transform.LookAt (Destination.transform.position);
			} else {
				
				_direction = (Player_Body.transform.position - transform.position).normalized;
				//create the rotation we need to be in to look at the target
				_lookRotation = Quaternion.LookRotation (_direction);
				
				//rotate us over time according to speed until we are in the required rotation
				transform.rotation = Quaternion.Slerp (transform.rotation, _lookRotation, Time.deltaTime * 2.5f);
			}
		} else {
			
			if(!Fire_Check){
				StartCoroutine(LetThem_Fire());
				Fire_Check=true;
			}
			
			_direction = (Player_Body.transform.position - transform.position).normalized;
			//create the rotation we need to be in to look at the target
			_lookRotation = Quaternion.LookRotation (_direction);
			
			//rotate us over time according to speed until we are in the required rotation
			transform.rotation = Quaternion.Slerp (transform.rotation, _lookRotation, Time.deltaTime * 2.5f);
		}

		// Turn starts at 2, which means no strafing. The first volley sets it to 0 (right) or 1
		// (left) at 2.5 units per second.
		if (Turn == 1) {
			gameObject.transform.Translate (Vector3.left * Time.deltaTime * 2.5f);
		} else if (Turn == 0) {
			
			gameObject.transform.Translate (Vector3.right * Time.deltaTime * 2.5f);
		}



	}

	private Vector3 _direction;
	
	/// <summary>
	/// rotation we need to be in to look at the target
	/// </summary>
	private Quaternion _lookRotation;
	/// <summary>
	/// Fires a missile every 4.5 s and restarts itself until StopAllCoroutines ends it.
	/// </summary>
	public IEnumerator Heli_MissileFire()
	{
		yield return new WaitForSeconds (4.5f);
		HeliMuzzle.SetActive (false);
		gameObject.GetComponent<AudioSource> ().PlayOneShot (C_Sound);
		GameObject Bullet_C1 = Instantiate (HeliMissile, HeliBulletPos.transform.position, transform.rotation) as GameObject;
		Bullet_C1.GetComponent<Tank_Bullet> ().Explosion.GetComponent<vp_Explosion>().enabled = true;
		Bullet_C1.GetComponent<Tank_Bullet> ().Explosion.GetComponent<UnityStandardAssets.Effects.ExplosionPhysicsForce> ().enabled = false;
		Bullet_C1.transform.LookAt (Player.transform.position);
		StartCoroutine (Heli_MissileFire());

	}

	/// <summary>
	/// Each burst step takes 0.1 s, which gives about 10 rounds per second.
	/// </summary>
	public IEnumerator Heli_Fire()
	{

		yield return new WaitForSeconds (0.05f);

		HeliMuzzle.SetActive (true);
		gameObject.GetComponent<AudioSource> ().PlayOneShot (MG_Sound);
		yield return new WaitForSeconds (0.05f);
		HeliMuzzle.SetActive (false);

		GameObject Bullet_C1 = Instantiate (HeliBullet, HeliBulletPos.transform.position, transform.rotation) as GameObject;
		Bullet_C1.transform.LookAt (Player.transform.position);

		StartCoroutine (Heli_Fire());

	}

	/// <summary>
	/// Each phase lasts 8–11 s, since the int max is exclusive. StopAllCoroutines ends the previous
	/// attack before the next one starts. The order is gun, pause, missile, pause, then it repeats.
	/// </summary>
	public IEnumerator LetThem_Fire()
	{
		yield return new WaitForSeconds (Random.Range (8, 12));
	
		StopAllCoroutines ();
		if (Attack_Phase == 0) {
			StartCoroutine (Heli_Fire());
			Attack_Phase = 1;
			Turn = Random.Range (0, 2);
			
			T_Num = 8;

		} else if (Attack_Phase == 1) {

			Attack_Phase = 2;
		
			T_Num = 4;
		} else if (Attack_Phase == 2) {
			StartCoroutine (Heli_MissileFire());
			Attack_Phase = 3;
		
			T_Num = 12;
		
			
		} else {

			Attack_Phase = 0;
		
			T_Num = 4;
		}

		StartCoroutine (LetThem_Fire());

	}
	
	public void Dg (int Damage){

		// Only a living helicopter takes damage, so a hit on the wreck counts no second kill.
		if (Heli_Life > 0) {
			Heli_Life -= Damage;
			if (Heli_Life <= 0) {
				Die ();

				// Audio stops after the wreck is set up, so firing and engine sounds end with the kill.
				gameObject.GetComponent<AudioSource> ().Stop ();
			}
		}

	}
	/// <summary>
	/// Disabling this script stops Update from moving the wreck. The object is removed 8 s later,
	/// and the death counts as one kill.
	/// </summary>
	public void Die(){
		StopAllCoroutines ();
		gameObject.GetComponent<Heli> ().enabled = false;
		DestroyThisHeli ();
		Destroy (gameObject, 8);
		Game_Manager.Instance.Level_Complete ();
	}

	public void DestroyThisHeli(){
		
		for (int a=0;a<=EnemyParts.Length-1;a++){
			
			EnemyParts[a].transform.parent=null;
			
			EnemyParts[a].AddComponent<Rigidbody>();



			// Any part not named "Default" lights both fire effects, so Fire needs at least two
			// entries.
			if(EnemyParts[a].name!="Default"){

				Fire[0].SetActive (true);
				Fire[1].SetActive (true);

			}
			// Rotors get physics but no collider. Other parts get a box collider and heavy mass
			// with drag, so they fall slowly.
			if(EnemyParts[a].name!="rotor"&&  EnemyParts[a].name!="tail_rotor"){
				EnemyParts[a].AddComponent<BoxCollider>();
				EnemyParts[a].GetComponent<Rigidbody>().mass=600;
				EnemyParts[a].GetComponent<Rigidbody>().drag=2.5f;
				}

			
			
		}
		
	}

}
