/*
 * Moves a shell forward at 50 units per second and removes it after 5 s. On its first collision it
 * damages every EnemyBody-tagged object within 8 units, then spawns Explosion and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Tank_Bullet : MonoBehaviour {

	public GameObject Explosion;
	public AudioClip MovementSound;
	public AudioClip HitSound;
	public GameObject[] Enemies;
	bool check;

	void Start () {
		Destroy (gameObject , 5f);

		StartCoroutine (EnableTheBeast ());
	}

	IEnumerator EnableTheBeast()
	{
		yield return new WaitForSeconds (0.01f);
		gameObject.GetComponent<BoxCollider> ().enabled = true;
	}

	void Update () {
		gameObject.transform.Translate(Vector3.forward * 50 * Time.deltaTime);

		// Refreshed every frame so the blast uses the current enemy list.
		Enemies = GameObject.FindGameObjectsWithTag ("EnemyBody");
	}

	void OnCollisionEnter(Collision collision){
		// check stops later collision callbacks from dealing damage again before the deferred
		// Destroy takes effect. Tanks take damage only once Standby_Check is set.
		if (check == false) {
			if (Enemies != null) {
					foreach (GameObject T in Enemies) {
						if (Vector3.Distance (transform.position, T.transform.position) < 8f) {
						if (T.gameObject.name == "JS 122" || T.gameObject.name == "T-90") {
							if (T.GetComponent<TankController> ().Standby_Check == true) {
								T.GetComponent<TankController> ().Dg (50);
							}
						} 
						else if (T.gameObject.name == "Heli") {
							T.GetComponent<Heli> ().Dg (50);
						}
						else {
								T.GetComponent<Enemy_Controller> ().Die ();
								T.GetComponent<Enemy_Controller> ().Exploded = true;
							}
						}
					}
				}
				 
				Instantiate (Explosion, transform.position, Quaternion.identity);
				Destroy (gameObject);
				check = true;
			}
		}
	}
