using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Drives one soldier from setup through patrol, approach, the fire and cover loop, and death.
/// EnemyType picks the weapon and stats, and EnemyDestination picks the behaviour.
/// </summary>
public class Enemy_Controller : MonoBehaviour 
{
	Animator Enemy_Anim;
	
	public GameObject Enemy_Body;
	float Dis;
	
	public GameObject Player;
	public GameObject PlayerBody;
	public GameObject EnemyBody;
	
	public GameObject PistolMuzzleFlash;
	public GameObject RifleMuzzleFlash;
	
	public GameObject Bullet;
	public GameObject DestroyedBody;
	public GameObject DeadBody;
	public GameObject DeadModel;
	
	public GameObject Model;
	
	public GameObject EnemyNosel;
	public GameObject EnemyHealth;
	
	public GameObject PlayerBodyRuntime;
	
	public GameObject Des_Pos;
	
	public GameObject Enemy_Eyes;
	 
	public GameObject[] EnemyWeapon;	
	public GameObject[] DeadBody_Weapon;
	
	float AnimSpeed;
	
	float Fire;
	float StopFire;
	float Dis1;
	float Dis2;
	float EnemySpeed = 3.5f;
	
	float BulletDamage;
	
	public bool StandBy;
	public bool FC_Check;
	public bool GameOver;
	public bool FirstTime;
	public bool Dead;
	public bool Exploded;
	public bool DieCheck;
	public bool PA_Check;
	public bool Right;
	public bool Left;
	public bool Movement_Check;
	public bool Reached;
	public bool Alert;
	public bool OnAlert;
	public bool PatrolingEnemy;
	public bool MoveFro;

	public int EnemyType;
	public int Life;
	
	public int EnemyDestination;
	
	/* 0=NavFirePos, 1=NavNoCover, 2=NavRight, 3=NavLeft, 4=FireAtPlayer  */
	
	public AudioClip[] EnemyFire;
	public AudioClip[] EnemyDie;
	
	public NavMeshAgent EnemySoldier_Nav;
	
	RaycastHit hit;
	
	/* script's internal events */
	void Start ()
	{
	    /* Get required references */
		Enemy_Anim = gameObject.GetComponent<Animator>();
		
		/* Get the player references */
		Player = GameObject.Find("Player");
		PlayerBodyRuntime = GameObject.Find("Player");
		PlayerBody = GameObject.Find("PlayerBody");
		
		EnemySoldier_Nav = GetComponent<NavMeshAgent>();
		
		/* Set this variable initially to true so that some actions can be done one time only */
		FirstTime = true;
		
		/* SWITCH STATEMENT :::: Set up the enemy according to its type */
		switch(EnemyType)
		{
			case 0: /* Enable and get reference of Pistol. And also setup some variables to work properly */
				EnemyWeapon[0].SetActive(true);
				DeadBody_Weapon[0].SetActive(true);
				EnemyNosel = EnemyWeapon[0].transform.Find("Nosel").gameObject;
				Enemy_Anim.SetInteger("Weapons",1);
				// The integer Range excludes its maximum, so StartAnim is 0 or 1.
				Enemy_Anim.SetInteger("StartAnim",UnityEngine.Random.Range(0,2));
				
				StopFire = 0.5f;
				Fire = 2.5f;
				Life = 40;
				BulletDamage = 0.05f;
				AnimSpeed = 1;
				PistolMuzzleFlash = Own_MuzzleFlash();
				PistolMuzzleFlash.SetActive(false);
				break;
				
			case 1: /* Enable and get reference of Smg. And also setup some variables to work properly */
				EnemyWeapon[1].SetActive(true);
				DeadBody_Weapon[1].SetActive(true);
				EnemyNosel = EnemyWeapon[1].transform.Find("Nosel").gameObject;
				Enemy_Anim.SetInteger("Weapons",1);
				Enemy_Anim.SetInteger("StartAnim",UnityEngine.Random.Range(0,2));
				
				StopFire = 1f;
				Fire = 2f;
				Life = 40;
				BulletDamage = 0.1f;
				AnimSpeed = 1f;
				PistolMuzzleFlash.SetActive(false);
				break;
				
			case 2: /* Enable and get reference of Colt Rifle. And also setup some variables to work properly */
				EnemyWeapon[2].SetActive(true);
				DeadBody_Weapon[2].SetActive(true);
				EnemyNosel = EnemyWeapon[2].transform.Find("Nosel").gameObject;
				Enemy_Anim.SetInteger("Weapons",2);
				Enemy_Anim.SetInteger("StartAnim",UnityEngine.Random.Range(0,2));
				StopFire = 1f;
				Fire = 2.5f;
				Life = 60;
				
				BulletDamage = 0.1f;
				AnimSpeed = 0.8f;
				RifleMuzzleFlash = Own_MuzzleFlash();
				RifleMuzzleFlash.SetActive(false);
				break;
				
			case 3: /* Enable and get reference of G36-C Rifle. And also setup some variables to work properly */
				EnemyWeapon[3].SetActive(true);
				DeadBody_Weapon[3].SetActive(true);
				EnemyNosel = EnemyWeapon[3].transform.Find("Nosel").gameObject;
				Enemy_Anim.SetInteger("Weapons",2);
				Enemy_Anim.SetInteger("StartAnim",UnityEngine.Random.Range(0,2));
				AnimSpeed = 0.9f;
				StopFire = 1.5f;
				Life = 60;
				Fire = 2f;
				BulletDamage = 0.125f;
				RifleMuzzleFlash = Own_MuzzleFlash();
				RifleMuzzleFlash.SetActive(false);
				break;
				
			case 4: /* Enable and get reference of MP5 MG. And also setup some variables to work properly */
				EnemyWeapon[4].SetActive(true);
				DeadBody_Weapon[4].SetActive(true);
				EnemyNosel = EnemyWeapon[4].transform.Find("Nosel").gameObject;
				Enemy_Anim.SetInteger("Weapons",2);
				Enemy_Anim.SetInteger("StartAnim",UnityEngine.Random.Range(0,2));
				StopFire = 1.5f;
				Fire = 1.5f;
				Life = 60;
				BulletDamage = 0.15f;
				AnimSpeed = 1.2f;
				RifleMuzzleFlash = Own_MuzzleFlash();
				RifleMuzzleFlash.SetActive(false);
				break;
		}
		
		Enemy_Texture();
		
		/* Setup the enemy's life */
		Enemy_Life();
		
		/* Disable the NavAgent in the beginning */
		EnemySoldier_Nav.enabled = false;
		
		/* Enemy Movement Pattern Check */
		if(PatrolingEnemy)
		{
			Enemy_Anim.SetBool("MoveForward", true);
			MovementWalk_Controller();
		}
		
		// Every type uses 0.85 until it reaches its post, where Enemy_Behaviour switches to
		// AnimSpeed.
		Enemy_Anim.speed = 0.85f;
		
	}
	
	
	/* Finds the muzzle flash tagged Enemy_MuzzleFlash among this enemy's own children */
	GameObject Own_MuzzleFlash()
	{
		foreach(Transform child in GetComponentsInChildren<Transform>(true))
		{
			if(child.tag == "Enemy_MuzzleFlash")
			{
				return child.gameObject;
			}
		}
		return null;
	}
	
	
	/* Gives the living and the dead model a random head texture and a body texture for this enemy type */
	void Enemy_Texture()
	{
		// Head picks index 0 or 1. Body is indexed by EnemyType, so it needs an entry for each
		// type.
		Texture HeadTexture = Game_Manager.Instance.Head[UnityEngine.Random.Range(0,2)];
		Model.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", HeadTexture);
		DeadModel.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", HeadTexture);
		Model.GetComponent<Renderer>().materials[2].SetTexture("_MainTex", Game_Manager.Instance.Body[EnemyType]);
		DeadModel.GetComponent<Renderer>().materials[2].SetTexture("_MainTex", Game_Manager.Instance.Body[EnemyType]);
	}
	
	
	/* This function is used for giving life and damage to enemy according to level difficulty */
	void Enemy_Life()
	{
		// A missing key reads as 0. Only modes 2 and 3 change the stats. For example, type 2 on
		// mode 3 gets Life 60+50=110 and damage 0.1+0.2=0.3.
		switch(PlayerPrefs.GetInt("LevelMode",0))
		{
			case 2:
				Life = Life + 25;
				BulletDamage = BulletDamage + 0.1f;
				break;
				
			case 3:
				Life = Life + 50;
				BulletDamage = BulletDamage + 0.2f;
				break;
		}
	}
	
	
	/* called in every 0.02 seconds */
	void FixedUpdate ()
	{
		/* If this enemy is not dead then setup following actions */
		if(!Dead)
		{	
			/* If my enemy is alert (enemy is alert means it is in the certain range of player) or my enemy's destination is set to 1, 2 or 3 then ..... */
			if(Alert || EnemyDestination == 1 || EnemyDestination == 2 || EnemyDestination == 3)
			{
				/* SWITCH STATEMENT :::: Setup the navigation path / enemy behaviour controller */
				StopCoroutine("Move");
				Enemy_Anim.SetBool("MoveForward", false);
				switch(EnemyDestination) 
				{
					case 0:
						if(!OnAlert)
						{
							EnemySoldier_Nav.enabled = true;
							OnAlert = true;
						}
						EnemySoldier_Nav.SetDestination(Des_Pos.transform.position);
						// Just under the 15 used in Enemy0_Behavior, so the agent halts where the
						// enemy switches from walking to firing.
						EnemySoldier_Nav.stoppingDistance = 14.8f;
						Enemy0_Behavior();
						break;
					case 1:
					case 2:
					case 3:
						if(Des_Pos != null)
						{
							Enemy_Behaviour();
						}
						if(!OnAlert && Des_Pos != null)
						{
							EnemySoldier_Nav.enabled = true;
							EnemySoldier_Nav.SetDestination(Des_Pos.transform.position);
							OnAlert = true;	
						}
						// Small enough to reach the post, where the remainingDistance > 1 check in
						// Enemy_Behaviour then counts as arrival.
						EnemySoldier_Nav.stoppingDistance = 0.8f;
					break;
					case 4:
						// This destination never moves; it only turns toward the player and fires.
						gameObject.transform.LookAt(Player.transform.position);
						
						if(!OnAlert)
						{
							Enemy_Anim.SetBool("Attack", true);
							StartCoroutine(Call_Fire());
							OnAlert = true;
						}

						break;
				}
			}
			
			/* If my enemy is not alert and my enemy's destination type is 0 or 4 then ..... */
			else if(EnemyDestination == 0 || EnemyDestination == 4)
			{
				/* Check for a player. If the player is near the enemy then the enemy will be alert. */
				if(Vector3.Distance(gameObject.transform.position,Player.transform.position) < 15f)
				{
					// Only destinations 0 and 4 wait for the player to come within 15 units.
					// Destinations 1 to 3 take the branch above from the first frame.
					Alert = true;
				}
			}
			
			// Patrol drift stops as soon as any alert behaviour has started.
			if(MoveFro && !OnAlert)
			{
				transform.Translate(Vector3.forward * 1.25f * Time.deltaTime);
			}
		}
	}
	
	
	void Update () 
	{
		
	}
	
	
	void MovementWalk_Controller()
	{
		MoveFro = true;
		StartCoroutine("Move");
	}
	
	/// <summary>
	/// Endless patrol: walk 5.5s, stand 5s, turn 180 degrees, repeat. This walks the enemy back and
	/// forth along one line.
	/// </summary>
	IEnumerator Move()
	{
		yield return new WaitForSeconds(5.5f);
		MoveFro = false;
		Enemy_Anim.SetBool("MoveForward", false);
		yield return new WaitForSeconds(5f);
		Enemy_Anim.SetBool("MoveForward", true);
		transform.Rotate(new Vector3(0,180,0));
		MovementWalk_Controller();
	}
	
	
	void Enemy_Behaviour()
	{
		/* If the enemy's navAgent is enabled and active in hierarchy then ..... */
		if(EnemySoldier_Nav.isActiveAndEnabled)
		{
			/* If the enemy's remaining distance is greater than 1 and enemy's movement_check variable is false then ..... */
			if(EnemySoldier_Nav.remainingDistance > 1 && !Movement_Check)
			{
				Enemy_Anim.SetBool("Walk", true);
				Reached = true;
				gameObject.transform.LookAt(Des_Pos.transform.position);
			}
			/* Or else if the enemy's movement_check is false and reached one of its den then ..... */
			else if(!Movement_Check && Reached)
			{
				Enemy_Anim.SetBool("Walk", false);
				Enemy_Anim.speed = AnimSpeed;
				Enemy_Anim.SetBool("Attack", true); 
				StartCoroutine(Call_Fire());
				
				// The agent is turned off and Movement_Check is set, so arrival runs once. After
				// that the enemy only faces the player and moves by Translate.
				EnemySoldier_Nav.enabled = false;
				Movement_Check = true;
			}
		}
		
		/* Slide the enemy to the right while it steps right */
		if(Right)
		{
			// Moves 1 unit per second. Call_StopFire keeps Right on for 2s, which gives a step of
			// about 2 units.
			transform.Translate(Vector3.right * Time.deltaTime * 1);
		}
		
		/* Slide the enemy to the left while it steps left */
		if(Left)
		{
			transform.Translate(Vector3.left * Time.deltaTime * 1);
		}
		
		/* If enemy stopped at its den then it faces the player */
		if(Movement_Check)
		{
			gameObject.transform.LookAt(Player.transform.position);
		}
	}
	
	void Enemy0_Behavior()
	{
		/* Enemy looks at the player initially */
		gameObject.transform.LookAt(Player.transform.position);
		
		/* If the player is still far away then the enemy keeps walking, otherwise it attacks */
		if(EnemySoldier_Nav.remainingDistance > 15f)
		{
			Enemy_Anim.SetBool("Walk",true);
			Enemy_Anim.SetBool("Attack",false);
			// Cancels any running fire cycle while out of range. Setting Movement_Check lets the
			// attack restart once the enemy is in range again.
			StopAllCoroutines();
			Movement_Check = true;
		}
		
		else
		{
			if(FirstTime)
			{
				Movement_Check = true;
				FirstTime = false;
			}
			
			if(Movement_Check)
			{
				Enemy_Anim.SetBool("Attack",true);
				Enemy_Anim.SetBool("Walk",false);
				StartCoroutine(Call_Fire());
				// Cleared so that Call_Fire starts only once per approach, not on every
				// FixedUpdate.
				Movement_Check = false;
			}
		}
		
	}
	
	/// <summary>
	/// Forms an endless loop with Call_Fire: fire 3s, then a pause before firing again. The pause
	/// lasts 4+1=5s for destinations 0 and 1, and 2+4+2+1=9s for destinations 2 and 3.
	/// </summary>
	public IEnumerator Call_StopFire()
	{
		/* SWITCH STATEMENT :::: Check again for a type of enemy and play some specific animation  */
		switch(EnemyDestination)
		{
			/* If enemy is a 0 type enemy then return nothing */
			case 0:

				break;
			
			/* If enemy is a 1 type enemy then play a TakeCover & StayinCover animation */
			case 1:
				Enemy_Anim.SetBool("TakeCover",true);
				Enemy_Anim.SetBool("StayinCover",true);
				Invoke("Coll_Decrease",0.5f);
				break;
			
			/* If enemy is a 2 type enemy then play a Right animation */
			case 2:
				Enemy_Anim.SetBool("Right",true);
				Right = true;
				yield return new WaitForSeconds(2f);
				Enemy_Anim.SetBool("StayinCover",true);
				Enemy_Anim.SetBool("Right",false);
				Right = false;
				break;
				
			case 3:
				/* If enemy is a 3 type enemy then play a Left animation */
				Enemy_Anim.SetBool("Left",true);
				Left = true;
				yield return new WaitForSeconds(2f);
				Enemy_Anim.SetBool("StayinCover",true);
				Enemy_Anim.SetBool("Left",false);
				Left = false;
				break;
		}
		
		/* SWITCH STATEMENT :::: Again check for a type of enemy and play some specific animation */
		yield return new WaitForSeconds(4f);
		switch(EnemyDestination)
		{
			/* If enemy is a 0 type enemy then return nothing */
			case 0:

				break;
				
			/* If enemy is a 1 type enemy then play a StopTakeCover animation */
			case 1:
				Enemy_Anim.SetBool("TakeCover",false);
				Enemy_Anim.SetBool("StayinCover",false);
				break;
				
			/* If enemy is a 2 type enemy then play a Left animation */
			case 2:
				Enemy_Anim.SetBool("StayinCover",false);
				// Steps back the other way for the same 2s, so the enemy ends near where it
				// started.
				Enemy_Anim.SetBool("Left",true);
				Left = true;
				yield return new WaitForSeconds(2f);
				Enemy_Anim.SetBool("Left",false);
				Left = false;
				break;
			
			/* If enemy is a 3 type enemy then play a Right animation */
			case 3:
				Enemy_Anim.SetBool("StayinCover",false);
				Enemy_Anim.SetBool("Right",true);
				Right = true;
				yield return new WaitForSeconds(2f);
				Enemy_Anim.SetBool("Right",false);
				Right = false;
				break;
		}
		
		/* For all types the enemy type then .... */
		yield return new WaitForSeconds(1f);
		StartCoroutine(Call_Fire());
		Enemy_Anim.SetBool("Attack",true);
		// The standing collider returns 0.5s after firing resumes. This runs for every
		// destination, even those that never shrank it.
		Invoke("Coll_Increase",0.5f);
	}
	
	public IEnumerator Call_Fire()
	{
		yield return new WaitForSeconds(3f);
		StartCoroutine(Call_StopFire());
		Enemy_Anim.SetBool("Attack",false);
		Enemy_Anim.SetBool("Walk",false);
	}
	
	/* Decrease the box collider size of the enemy if he/she makes a action like Taking Cover at the Enemy Den or somewhere else */
	public void Coll_Decrease()
	{
		// Crouched box: height 1.05 centred at 0.5, compared with 1.4 at 0.8 when standing.
		gameObject.GetComponent<BoxCollider>().size = new Vector3(0.6f, 1.05f, 0.6f);
		gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
	}
	
	/* Restore the box collider size of the enemy after taking cover */
	public void Coll_Increase()
	{
		gameObject.GetComponent<BoxCollider>().size = new Vector3(0.6f, 1.4f, 0.6f);
		gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0.8f, 0);
	}
	
	/* Call to pistol fire sound */
	/* Called from animation to fire bullet when playing 'Attack' animation */
	public void Call_Player_Pistol_Muzzle()
	{
		/* Check the player's life */
		if(!Dead && PlayerBodyRuntime.name == "Player")
		{
			/* if the pistol muzzle flash object is not null then .... */
			if(PistolMuzzleFlash != null)
			{	
				PistolMuzzleFlash.SetActive(true);
			}
			
			/* Instantiate the bullet at the weapon's nosel, aim it at the player and fire :D */
			var bullet = Instantiate(Bullet,EnemyNosel.transform.position,Quaternion.identity) as  GameObject;
			// Each bullet carries its own damage, so the difficulty bonus from Enemy_Life applies
			// per shot.
			bullet.GetComponent<Bullet>().BulletDamage = BulletDamage;
			bullet.tag = "EnemyBullet";
			bullet.transform.LookAt(PlayerBody.transform.position);
			GetComponent<AudioSource>().PlayOneShot(EnemyFire[0]);
		} 
		else //IF PLAYER DEAD
		{
			// Once the player is gone, this stops the fire and cover loop and ends all coroutines
			// on this enemy.
			Enemy_Anim.SetBool("Attack",false);
			Enemy_Anim.SetBool("Walk",false);
			StopAllCoroutines();
		}
	}
	
	/* Called from animation to stop firing bullet after playing attack animation */
	public void Stop_Player_Pistol_Muzzle()
	{
		/* If the pistol muzzle flash object is not null then stop fireing :D */
		if(PistolMuzzleFlash != null)
		{
			PistolMuzzleFlash.SetActive(false);
		}
	}
	
	/* Call to rifle fire sound */
	/* Called from animation to fire bullet when playing 'Attack' animation */
	public void Call_Player_Rifle_Muzzle()	
	{
		/* Check the player's life */
		if(!Dead && PlayerBodyRuntime.name == "Player")
		{
			RifleMuzzleFlash.SetActive(true);
			var bullet = Instantiate(Bullet,EnemyNosel.transform.position,Quaternion.identity) as  GameObject;
		
			switch(EnemyType)
			{
				case 2: 
				case 3: 
				case 4:
					bullet.GetComponent<Bullet>().BulletDamage = BulletDamage;
					break;
			}
			bullet.tag = "EnemyBullet";
			bullet.transform.LookAt(PlayerBody.transform.position);
			// The sound is indexed by EnemyType, so EnemyFire needs entries up to index 4.
			GetComponent<AudioSource>().PlayOneShot(EnemyFire[EnemyType]);
		}
		else //IF PLAYER DEAD
		{
			Enemy_Anim.SetBool("Attack",false);
			Enemy_Anim.SetBool("Walk",false);
			StopAllCoroutines();
		}	
	}
	
	/* Called from animation to stop firing bullet after playing attack animation */
	public void Stop_Player_Rifle_Muzzle()
	{
		RifleMuzzleFlash.SetActive(false);
	}
	
	/* Damages the enemy; called by the player's weapons */
	public void Damage(int Damage)
	{
		// Damage only subtracts while Life is above 0. Die runs on the first hit that arrives once
		// Life is already 0 or below.
		if(Life >0)
		{
			Life = Life - Damage;
		}
		else if(!DieCheck)
		{
			Die();
		}
	}
	
	/* Called when enemy died */
	public void Die()
	{
		// A blast can reach a soldier that is already dead; it dies, and counts, only once.
		if(DieCheck)
		{
			return;
		}
		DeadBody.SetActive(true);
		// Disabling this script stops FixedUpdate, so no further behaviour runs after death.
		gameObject.GetComponent<Enemy_Controller>().enabled = false;
		gameObject.GetComponent<BoxCollider>().enabled = false;
		EnemySoldier_Nav.enabled = false;
		DestroyedBody.SetActive(false);
		Dead = true;	
		// Range(0,4) picks 0 to 3, so EnemyDie needs at least four clips.
		GetComponent<AudioSource>().PlayOneShot(EnemyDie[UnityEngine.Random.Range(0,4)]);
		Game_Manager.Instance.Level_Complete();
		// Detached so the dropped weapon is not destroyed together with its parent.
		DeadBody_Weapon[EnemyType].transform.parent = null;
		
		// Keeps Damage from calling Die a second time.
		DieCheck = true;
	}
}
