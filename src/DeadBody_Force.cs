/*
 * When a dead body appears, its Rigidbody is pushed away from the player's position by an
 * explosion force, then the Enemy object is destroyed after three seconds. The force's strength
 * and radius depend on the body's tag, on the Exploded flag of Enemy's Enemy_Controller, or on the
 * player's current weapon name. Enemy must be assigned before Start runs.
 */
using UnityEngine;

public class DeadBody_Force : MonoBehaviour 
{
	
	/* public variables used in the script */	
	public Transform BodyRotation;
	
	public GameObject Player;
	public GameObject Enemy;

	Animator Anim;
	
	
	/* script's internal events */
	void Start ()
	{
		Player = GameObject.Find("Player");
		
		
		/* if my enemy is killed by rocket launcher then ..... */
		if(gameObject.tag == "EnemyWeapon")
		{
			// The force is centred on the player, so a body more than 10 units away gets no push.
			gameObject.GetComponent<Rigidbody>().AddExplosionForce(500,Player.transform.position,10,0f,ForceMode.Force);
			
		}
		
		/* If my enemy is not killed by their grenade and nuke then ..... */
		else if(!Enemy.GetComponent<Enemy_Controller>().Exploded)
		{
			// A weapon name that matches no case applies no force at all.
			switch(vp_FPPlayerEventHandler.Instance.CurrentWeaponName.Get())
			{
				case "1Pistol":
					gameObject.GetComponent<Rigidbody>().AddExplosionForce(1000,Player.transform.position,15,0f,ForceMode.Force);
					break;
					
				case "2AssaultRifle":
					gameObject.GetComponent<Rigidbody>().AddExplosionForce(1500,Player.transform.position,15,0f,ForceMode.Force);
					break;
					
				case "3Ak47Rifle":
					gameObject.GetComponent<Rigidbody>().AddExplosionForce(1800,Player.transform.position,15,0f,ForceMode.Force);
					break;
					
				case "4Ak12Rifle":
					gameObject.GetComponent<Rigidbody>().AddExplosionForce(2000,Player.transform.position,15,0f,ForceMode.Force);
					break;
					
				case "5Ak5CRifle":
					gameObject.GetComponent<Rigidbody>().AddExplosionForce(2200,Player.transform.position,15,0f,ForceMode.Force);
					break;
					
				case "6M60MG":
					gameObject.GetComponent<Rigidbody>().AddExplosionForce(2500,Player.transform.position,15,0f,ForceMode.Force);
					break;
					
				case "7Shotgun":
					gameObject.GetComponent<Rigidbody>().AddExplosionForce(2000,Player.transform.position,15,0f,ForceMode.Force);
					break;
			}
		}
		else
		{
			// The wider 25-unit radius still reaches bodies that lie far from the player.
			gameObject.GetComponent<Rigidbody>().AddExplosionForce(2000,Player.transform.position,25,0f,ForceMode.Force);
		}
		
		Destroy(Enemy,3f);
	}
	
	
	void Update ()
	{
	
	}
	
}
