using UnityEngine;

public class Bullet : MonoBehaviour {

    public float BulletDamage;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves 15 units per second along the bullet's local forward axis, independent of frame
        // rate.
        transform.Translate(Vector3.forward * Time.deltaTime * 15f);
	}

    void OnCollisionEnter(Collision hit)
    {

        if (gameObject.tag == "PlayerBullet" && hit.gameObject.tag == "EnemyBody")
            {
                // Starts from the hit collider's parent, so an Enemy_Hit receiver on the parent or
                // its ancestors gets the damage.
                hit.gameObject.transform.parent.gameObject.SendMessageUpwards("Enemy_Hit", BulletDamage, SendMessageOptions.DontRequireReceiver);
            }
        else if (gameObject.tag == "EnemyBullet" && hit.gameObject.name == "Player")
            {
                hit.gameObject.SendMessageUpwards("Damage", BulletDamage, SendMessageOptions.DontRequireReceiver);
            }
        
        // Runs on every collision, including ones that match neither tag check.
        Destroy(gameObject);
    }
}
