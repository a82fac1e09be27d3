using UnityEngine;

/// <summary>
/// The carrot shot: flies along x the way the rabbit faced and takes out the enemy it hits.
/// </summary>
public class BulletBehaviour : MonoBehaviour {
	public bool right;
	public float speed = 10f;
	
	void Update () {
		transform.position += new Vector3(right ? speed : -speed, 0, 0) * Time.deltaTime;
	}
	
	void OnTriggerEnter2D (Collider2D hit) {
		if(hit.transform.tag == "Enemy") {
			Destroy(hit.gameObject);
			Destroy(gameObject);
		}
	}
}
