// Replacement of the 2D character controller, called members only. No level geometry exists, so
// the ground is the line y = 0.
using System;
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
	public Vector3 velocity;
	public bool isGrounded;
	public event Action<RaycastHit2D> onControllerCollidedEvent;

	public void move(Vector3 deltaMovement)
	{
		Vector3 position = transform.position + deltaMovement;
		// A downward step stops on the ground.
		isGrounded = deltaMovement.y < 0 && transform.position.y >= 0 && position.y <= 0;
		if (isGrounded)
		{
			deltaMovement.y -= position.y;
			position.y = 0;
		}
		transform.position = position;
		velocity = deltaMovement * (1f / Time.deltaTime);
		if (isGrounded && onControllerCollidedEvent != null)
			onControllerCollidedEvent(new RaycastHit2D { normal = new Vector2(0, 1) });
	}
}
