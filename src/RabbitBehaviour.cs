/*
 * Runs the player character every frame. Update reads the virtual joystick, the on-screen buttons
 * and the arrow keys, builds a velocity from them, applies damping and gravity, and passes the
 * step to CharacterController2D.move. Trigger contacts add ammo, eggs and cookies, end the level
 * at the goal, launch the rabbit from springs and platforms, and take a life on enemy hits. A hit
 * starts a timed blinking invincibility that Update counts down. Counts and level progress go
 * through static GameManager state, and Awake must resolve the controller, animator and buttons
 * before Update uses them.
 */
using System;
using UnityEngine;

public class RabbitBehaviour : MonoBehaviour
{
	// movement config
	public float gravity = -15f;
	public float runSpeed = 5f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;
	public float jumpHeight = 2f;
	/// <summary>
	/// Minimum seconds between shots; currentRateToPower has to reach this value before a press
	/// fires.
	/// </summary>
	public float bulletRate = 0.3f;
	/// <summary>
	/// World y below which Update loads the game-over scene.
	/// </summary>
	public float deathPosition;
	public float TimeToInvincible = 2f;
	public float timeToBlink = 0.1f;
	
	// bullets game objects
	public Transform bulletPrefab;
	
	public TextMesh lifeNumberText;
	public TextMesh bulletsNumberText;
	public TextMesh eggsNumberText;
	public TextMesh cookiesNumberText;
	
	public AudioClip pickupClip;
	public AudioClip shotClip;
	public AudioClip hitClip;
	
	private int currentBullets = 0;
	private int currentEggs = 0;
	private float currentTimeToBlink = 0;
	private float currentTimeToInvicible = 0;
	public int lifeNumber = 3;
	/// <summary>
	/// Multiplies the target run speed; nothing shown changes it from 1.
	/// </summary>
	private float rawMovementDirection = 1;
	/// <summary>
	/// Set to bulletRate in Awake, so the first press can fire at once.
	/// </summary>
	private float currentRateToPower = 0;
	private float normalizedHorizontalSpeed = 0;
	private bool facingRight = false;
	private bool invencible = false;
	private bool isIdle = false;
	private bool jumping = false;
	private bool blink = false;
	private CharacterController2D controller;
	private Animator animator;
	private Vector3 velocity;
	private JoypadButton attackButton;
	private JoypadButton jumpButton;
	private JoypadButton downButton;
	
	private int currentHat;
	
	/// <summary>
	/// Hides or shows the SpriteRenderer of every object tagged Rabbit, so tagged parts flicker
	/// together; each tagged object needs a SpriteRenderer.
	/// </summary>
	void Blink(bool show)
	{
		GameObject[] rabbits = GameObject.FindGameObjectsWithTag("Rabbit");
		foreach(GameObject rabbit in rabbits)
		{
			rabbit.GetComponent<SpriteRenderer>().enabled = show;
		}
	}
	
	// Use this for initialization
	void Awake()
    {
		// Clears the per-level counters so the pickups reported later come only from this run.
		GameManager.lastLevelCookies = 0;
		GameManager.lastLevelEggs = 0;
		GameManager.LoadCookies();
        GameManager.LoadSprites();
        currentHat = GameManager.GetCurrentHat();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		animator = GetComponent<Animator>();
		controller = GetComponent<CharacterController2D>();
		controller.onControllerCollidedEvent += onControllerCollider;
		currentRateToPower = bulletRate;
		// Objects named Attack, Jump, Down and hat must be in the scene; GameObject.Find returns
		// null otherwise and Awake throws.
		attackButton = GameObject.Find("Attack").GetComponent<JoypadButton>();
		jumpButton = GameObject.Find("Jump").GetComponent<JoypadButton>();
		downButton = GameObject.Find("Down").GetComponent<JoypadButton>();
        GameObject.Find("hat").GetComponent<SpriteRenderer>().sprite = GameManager.GetHatSprite(currentHat);
	}

	void onControllerCollider(RaycastHit2D hit)
	{
		// bail out on plain old ground hits cause they arent very interesting
		if (hit.normal.y == 1f)
			return;
	}
	
	void OnTriggerEnter2D(Collider2D hit)
	{
		if (hit.transform.tag =="Carrot")
		{
			if (GameManager.musicOn)
			{
				audio.clip = pickupClip;
				audio.Play();
			}
			currentBullets++;
			Destroy(hit.gameObject);
		}
		if (hit.transform.tag =="EasterEggs")
		{
			// At the goal, egg and cookie progress is saved before the scene changes.
			GameManager.SaveLevel(GameManager.GetCurrentLevel(), currentEggs);
			GameManager.SaveCurrentCookies();
			GameManager.lastLevelEggs = currentEggs;
			// The last level is found by its scene name containing totalLevels as text: with
			// totalLevels 5, a scene named "Level5" leads to EndGame.
			if (Application.loadedLevelName.Contains(GameManager.totalLevels.ToString()))
			{
				Application.LoadLevel("EndGame");
			}
			else
			{
				GameManager.UnlockLevel(GameManager.GetCurrentLevel()+1);
				Application.LoadLevel("LevelFeedback");
			}
		}
		if (hit.transform.tag =="Egg")
		{
			if (GameManager.musicOn)
			{
				audio.clip = pickupClip;
				audio.Play();
			}
			currentEggs++;
			Destroy(hit.gameObject);
		}
		if (hit.transform.tag =="Cookie")
		{
			if (GameManager.musicOn)
			{
				audio.clip = pickupClip;
				audio.Play();
			}
			GameManager.currentCookies++;
			GameManager.lastLevelCookies++;
			Destroy(hit.gameObject);
		}
		if (hit.transform.tag =="Spring")
		{
			// This is the speed needed to rise three times jumpHeight: sqrt(2·2·3·15) = sqrt(180)
			// ≈ 13.4 with the defaults. One move step follows at once, using the same damping and
			// gravity as Update.
			velocity.y = Mathf.Sqrt(2f * jumpHeight * 3f * -gravity);
			animator.Play(Animator.StringToHash("Jump"));
			var smoothedMovementFactor = controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?			
			velocity.x = Mathf.Lerp(velocity.x, normalizedHorizontalSpeed * rawMovementDirection * runSpeed, Time.deltaTime * smoothedMovementFactor);
			velocity.y += gravity * Time.deltaTime;
			controller.move(velocity * Time.deltaTime);
			Destroy(hit.gameObject);	
		}
		if (hit.transform.tag =="DinamicVPlatform" && isIdle)
		{
			// The lift happens only while idle and reaches jumpHeight/20: sqrt(2·0.1·15) ≈ 1.73
			// with the defaults.
			velocity.y = Mathf.Sqrt(2f * jumpHeight/20f * -gravity);
			var smoothedMovementFactor = controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?			
			velocity.x = Mathf.Lerp(velocity.x, normalizedHorizontalSpeed * rawMovementDirection * runSpeed, Time.deltaTime * smoothedMovementFactor);
			velocity.y += gravity * Time.deltaTime;
			controller.move(velocity * Time.deltaTime);	
		}
		// Hits are ignored while invincible or paused, so each counted hit costs one life and
		// starts the blink timer.
		if ((hit.transform.tag =="Enemy" ||
			 hit.transform.tag == "EnemyShot") &&
			!invencible && !GameManager.isPaused)
		{
			if (GameManager.musicOn)
			{
				audio.clip = hitClip;
				audio.Play();
			}
			lifeNumber--;
			invencible = true;
		}
	}
	
	// Update is called once per frame
	void Update()
	{		
		//GUI Texts updating
		bulletsNumberText.text = currentBullets.ToString();
		eggsNumberText.text = currentEggs.ToString();
		lifeNumberText.text = lifeNumber.ToString();
		cookiesNumberText.text = GameManager.currentCookies.ToString();
		
		if (transform.position.y < deathPosition ||
			lifeNumber <= 0)
		{
			Application.LoadLevel("GameOverLevel");			
		}

		// Visibility toggles every timeToBlink seconds, starting hidden because blink begins
		// false. After TimeToInvincible seconds the sprites are forced visible again.
		if (invencible)
		{
			currentTimeToBlink+=Time.deltaTime; 
			if (currentTimeToBlink > timeToBlink)
			{
				currentTimeToBlink = 0;
				Blink(blink);
				blink = !blink;
			}
			currentTimeToInvicible+=Time.deltaTime; 
			if (currentTimeToInvicible > TimeToInvincible)
			{
				Blink(true);				
				invencible = false;
				currentTimeToInvicible = 0;
			}			
		}
		
		if (controller.isGrounded)
			jumping = false;
		
		// grab our current _velocity to use as a base for all calculations
		velocity = controller.velocity;

		if (controller.isGrounded)
			velocity.y = 0;
		
		// The joystick must pass ±0.5, and right wins over left. Flipping the sign of localScale.x
		// mirrors the sprite.
		if (VirtualJoystickRegion.VJRnormals.x > 0.5f || Input.GetKey(KeyCode.RightArrow))
		{
			normalizedHorizontalSpeed = 1;
			facingRight = true;
			isIdle = false;
			if( transform.localScale.x < 0f )
				transform.localScale = new Vector3( -transform.localScale.x, transform.localScale.y, transform.localScale.z );
			if (!jumping)
				animator.Play(Animator.StringToHash("Run"));
		}
		else if (VirtualJoystickRegion.VJRnormals.x < -0.5f || Input.GetKey(KeyCode.LeftArrow))
		{
			normalizedHorizontalSpeed = -1;
			facingRight = false;
			isIdle = false;
			if( transform.localScale.x > 0f )
				transform.localScale = new Vector3( -transform.localScale.x, transform.localScale.y, transform.localScale.z );
			if (!jumping)
				animator.Play(Animator.StringToHash("Run"));
		}
		else if (downButton.clicked || (Input.GetKey(KeyCode.DownArrow) && !jumping))
        {
            normalizedHorizontalSpeed = 0;
			animator.Play(Animator.StringToHash("Down"));
        }
		else
		{
			normalizedHorizontalSpeed = 0;
			isIdle = true;
			if (controller.isGrounded)
				animator.Play(Animator.StringToHash("Idle"));
		}
		
		// we can only jump whilst grounded
		if (controller.isGrounded)
		{
			if ((jumpButton.clicked || Input.GetKeyDown(KeyCode.UpArrow)))
			{
				jumping = true;
				// This gives the speed to reach jumpHeight: sqrt(2·2·15) ≈ 7.75 with the defaults.
				velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity);
				animator.Play(Animator.StringToHash("Jump"));
			}
		}
		currentRateToPower+=Time.deltaTime;
		// calculation if the player wants to attack or not
		if (attackButton.clicked || Input.GetKeyDown(KeyCode.Space))
		{
			// Any press after the cooldown resets the timer, even with zero bullets.
			if (currentRateToPower >= bulletRate)
			{
				currentRateToPower = 0;
				if (currentBullets > 0)
				{
					if (GameManager.musicOn)
					{
						audio.clip = shotClip;
						audio.Play();
					}
					GameObject obj = Instantiate(bulletPrefab.gameObject, transform.position, transform.rotation) as GameObject;
					// The bullet spawns at the rabbit's position and takes its direction from
					// facingRight.
					obj.GetComponent<BulletBehaviour>().right = facingRight;
					currentBullets--;
				}
			}
		}

		// apply horizontal speed smoothing it. dont really do this with Lerp. Use SmoothDamp or something that provides more control
		var smoothedMovementFactor = controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Each frame closes a share of the gap to the target speed: about 20/60 ≈ 0.33 when
		// grounded at 60 fps, and 5/60 ≈ 0.08 in the air.
		velocity.x = Mathf.Lerp(velocity.x, normalizedHorizontalSpeed * rawMovementDirection * runSpeed, Time.deltaTime * smoothedMovementFactor);
		
		// apply gravity before moving
		velocity.y += gravity * Time.deltaTime;
		
		controller.move(velocity * Time.deltaTime);
	}	
}	
