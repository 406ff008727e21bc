/*
 * Explode spawns the explosion prefab at the drum, hides its mesh and starts Kill_All. After 0.3
 * s, Kill_All hits every object in Enemies within 8 units: the two named tanks take Dg(50) only
 * when Standby_Check is set, Heli takes Dg(50), and all others die and are marked Exploded. The
 * drum object is destroyed one second later.
 */
using UnityEngine;
using System.Collections;

public class OilDrum_Explosion : MonoBehaviour {

	public GameObject Explosion;
	public GameObject[] Enemies;
	bool E_Check;

	void Start () {}

	void Update () {
		// Once Explode has run, Enemies is refilled every frame, so the 0.3 s wait in Kill_All
		// gets a fresh list.
		if(E_Check){
			Enemies = GameObject.FindGameObjectsWithTag ("EnemyBody");
		}
	}

	public void Explode(){
		E_Check = true;
		Instantiate(Explosion,transform.position, Quaternion.identity);
		gameObject.GetComponent<MeshRenderer>().enabled=false;
		StartCoroutine(Kill_All());
	}

	public IEnumerator Kill_All(){
		yield return new WaitForSeconds(0.3f);

		if (Enemies != null) {

			foreach (GameObject Enemy in Enemies) {
				if(Vector3.Distance(gameObject.transform.position,Enemy.transform.position)<8f){
					if(Enemy.gameObject.name=="JS 122" || Enemy.gameObject.name=="T-90"){
						if(Enemy.GetComponent<TankController>().Standby_Check){			
							Enemy.GetComponent<TankController>().Dg(50);}						
					}else if(Enemy.gameObject.name=="Heli"){
						Enemy.GetComponent<Heli>().Dg(50);	
					}else{
						Enemy.GetComponent<Enemy_Controller>().Die();
						Enemy.GetComponent<Enemy_Controller>().Exploded=true;}
				}
			}
		}
		Destroy (gameObject,1f);
	}
}
