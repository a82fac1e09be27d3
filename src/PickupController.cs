/*
 * Plays pickupClip from this object's AudioSource when a collider tagged "Player" enters its
 * trigger.
 */
using UnityEngine;

public class PickupController : MonoBehaviour {
	public AudioClip pickupClip;
	
	void OnTriggerEnter2D (Collider2D hit) {
		if(hit.transform.tag == "Player") {			
			audio.clip = pickupClip;
			audio.Play();
		}
	}
}
