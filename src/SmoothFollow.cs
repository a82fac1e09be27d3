/*
 * Moves the camera in LateUpdate, easing it toward the target minus an offset. The offset's x is
 * mirrored when the player is not moving right, so the view shifts to the side it is heading.
 * Awake also fetches a rewarded video.
 */
using UnityEngine;
 
[AddComponentMenu("Camera-Control/Smooth Follow2")]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float followSpeed = 2.0f;
	/// <summary>
	/// This field hides Component.transform and is filled in Awake.
	/// </summary>
	public Transform transform;
	public Vector3 cameraOffset;

	private CharacterController2D _playerController;
	
	void Awake()
	{
		transform = gameObject.transform;
		_playerController = target.GetComponent<CharacterController2D>();
		AdBuddizBinding.RewardedVideo.Fetch();
	}
	
	public void LateUpdate()
	{
		if (_playerController == null)
		{
			// A target without CharacterController2D is followed with the plain offset.
			transform.position = Vector3.Lerp(transform.position, target.position - cameraOffset, followSpeed * Time.deltaTime);
		}
		else
		{
			// Zero horizontal speed counts as not moving right and uses the mirrored offset. With
			// followSpeed 2 at 60 fps, each frame closes about 3% of the distance.
			if (_playerController.velocity.x > 0)
			{
				transform.position = Vector3.Lerp(transform.position,
												  target.position - cameraOffset,
												  followSpeed * Time.deltaTime);			
			}
			else
			{
				Vector3 lastCameraPos = cameraOffset;
				lastCameraPos.x = lastCameraPos.x * -1;
				transform.position = Vector3.Lerp(transform.position,
														  target.position - lastCameraPos,
														  followSpeed * Time.deltaTime);							
			}
		}
	}
}
