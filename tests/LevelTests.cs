/*
 * Runs the example's Level scenes through GameTest's helpers and checks what the rabbit, its
 * bullets, the joypad, the joystick, the camera and the pause menu leave behind: positions,
 * facing, animator hashes, HUD texts, saved prefs and the loaded scene name. xUnit builds a new
 * instance for each test, so the GameTest constructor resets the engine, the prefs and the level
 * first. Frame counts turn seconds into frames at the stub's fixed 1/60 s step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static int Hash(string state) => Animator.StringToHash(state);
	static RabbitBehaviour Behaviour => Rabbit.GetComponent<RabbitBehaviour>();
	/// <summary>
	/// Copies are counted by the name Instantiate gives them, so the inactive template named Bullet
	/// is never counted.
	/// </summary>
	static int Bullets => Engine.Active().Count(shown => shown.name == "Bullet(Clone)");

	[Fact]
	public void RabbitRunsTurnsCrouchesJumpsAndLands()
	{
		// Both values are saved before the level loads, and the asserts below expect hat03 on the
		// hat and 7 in the cookies text.
		PlayerPrefs.SetInt("Cookies", 7);
		GameManager.SaveCurrentHat(3);
		Load("Level1");
		Assert.Equal("hat03", GameObject.Find("hat").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("3 0 0 7", string.Join(" ", Text("lifeNumberText"), Text("bulletsNumberText"), Text("eggsNumberText"), Text("cookiesNumberText")));
		Hold(KeyCode.RightArrow, 20);
		Assert.True(Rabbit.transform.position.x > 0.5f);
		Assert.True(Rabbit.transform.localScale.x > 0);
		Assert.Equal(Hash("Run"), Played);
		Hold(KeyCode.LeftArrow, 5);
		Assert.True(Rabbit.transform.localScale.x < 0);
		Hold(KeyCode.DownArrow, 1);
		Assert.Equal(Hash("Down"), Played);
		Hold(KeyCode.UpArrow, 10);
		Assert.True(Rabbit.transform.position.y > 0.5f);
		Assert.Equal(Hash("Jump"), Played);
		// One second lets the jump end. The y equals exactly 0 because the controller stub snaps
		// any downward step that crosses y = 0 onto that line.
		Frames(60);
		Assert.Equal(0, Rabbit.transform.position.y);
		Assert.True(Rabbit.GetComponent<CharacterController2D>().isGrounded);
	}

	[Fact]
	public void PickupsCountAndHazardsTakeLives()
	{
		PlayerPrefs.SetInt("Music", 1);
		Load("Level1");
		// Spawn puts a 1 by 1 collider on the rabbit, so its trigger fires in the frame that Spawn
		// runs.
		GameObject carrot = Spawn("Carrot");
		Assert.Equal("pickup", Rabbit.GetComponent<AudioSource>().clip.name);
		Spawn("Egg");
		Spawn("Cookie");
		Frames(1);
		// This holds once the carrot is destroyed, because the stub's == treats destroyed objects
		// as null.
		Assert.True(carrot == null);
		Assert.Equal("1 1 1", string.Join(" ", Text("bulletsNumberText"), Text("eggsNumberText"), Text("cookiesNumberText")));
		Assert.Equal(1, GameManager.lastLevelCookies);

		GameManager.isPaused = true;
		Spawn("Enemy");
		GameManager.isPaused = false;
		Assert.Equal(3, Behaviour.lifeNumber);
		// An Enemy and then an EnemyShot in the next frame cost only one life between them.
		Spawn("Enemy");
		Spawn("EnemyShot");
		Assert.Equal(2, Behaviour.lifeNumber);
		// This waits out TimeToInvincible; a value of 2 seconds, for example, gives 121 frames.
		Frames((int)(Behaviour.TimeToInvincible * 60) + 1);
		Spawn("Enemy");
		Assert.Equal(1, Behaviour.lifeNumber);

		Frames(1);
		Spawn("DinamicVPlatform");
		Assert.True(Rabbit.transform.position.y > 0);
		Frames(60);
		Spawn("Spring");
		// The bound is a normal jump's take-off speed, sqrt(2 h g). For example, a jumpHeight of 2
		// and a gravity of -25 give sqrt(100) = 10.
		Assert.True(Rabbit.GetComponent<CharacterController2D>().velocity.y > Mathf.Sqrt(2f * Behaviour.jumpHeight * -Behaviour.gravity));

		Load("Level1");
		// The position is one unit below the deathPosition of -10 that Scenes sets. Seeing the new
		// scene after one frame relies on the stub loading a requested scene at the end of that
		// same frame.
		Rabbit.transform.position = new Vector3(0, Behaviour.deathPosition - 1);
		Frames(1);
		Assert.Equal("GameOverLevel", Application.loadedLevelName);
		Load("Level1");
		Behaviour.lifeNumber = 0;
		Frames(1);
		Assert.Equal("GameOverLevel", Application.loadedLevelName);
	}

	[Fact]
	public void EasterEggsSaveTheLevelAndOpenTheNext()
	{
		GameManager.SaveLevel(3, 1);
		GameManager.SetCurrentLevel(3);
		Load("Level3");
		Spawn("Egg");
		Spawn("Egg");
		Spawn("Cookie");
		Spawn("EasterEggs");
		// Collecting two eggs and a cookie and then reaching EasterEggs saves the level's eggs and
		// the cookies, and level 4 opens.
		Assert.Equal("LevelFeedback", Application.loadedLevelName);
		Assert.Equal(2, GameManager.GetLevelEggsNumber(3));
		Assert.Equal(1, PlayerPrefs.GetInt("Cookies"));
		Assert.True(GameManager.isUnlocked(4));

		Load("Level3");
		Spawn("EasterEggs");
		// Finishing again with no eggs keeps the saved count of 2.
		Assert.Equal(2, GameManager.GetLevelEggsNumber(3));

		GameManager.SetCurrentLevel(15);
		Load("Level15");
		Spawn("EasterEggs");
		// Scenes registers no EndGame builder, so this loads an empty scene, but the scene's name
		// is still set.
		Assert.Equal("EndGame", Application.loadedLevelName);
	}

	[Fact]
	public void RabbitShootsCarrotsTheWayItFaces()
	{
		Load("Level1");
		Hold(KeyCode.RightArrow, 5);
		Hold(KeyCode.Space, 1);
		Spawn("Carrot");
		Hold(KeyCode.Space, 1);
		// Neither press gives a bullet. Only a press more than bulletRate seconds later does, and
		// it spends the one carrot.
		Assert.Equal(0, Bullets);
		Frames((int)(Behaviour.bulletRate * 60) + 1);
		Hold(KeyCode.Space, 1);
		Frames(1);
		Assert.Equal(1, Bullets);
		Assert.Equal("0", Text("bulletsNumberText"));
		Spawn("Carrot");
		Hold(KeyCode.Space, 1);
		Assert.Equal(1, Bullets);
		GameObject bullet = GameObject.Find("Bullet(Clone)");
		Frames(5);
		Assert.True(bullet.transform.position.x > Rabbit.transform.position.x);
	}

	[Fact]
	public void BulletFliesItsWayAndTakesOutAnEnemy()
	{
		GameObject prefab = new GameObject("Bullet");
		prefab.AddComponent<BulletBehaviour>();
		prefab.AddComponent<Collider2D>();
		prefab.SetActive(false);
		GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
		enemy.AddComponent<Collider2D>();
		enemy.transform.position = new Vector3(3, 0);
		// The copies are active although the template is not, and no Load is needed because Frame
		// runs every active object.
		GameObject left = (GameObject)Object.Instantiate(prefab, new Vector3(), Quaternion.identity);
		GameObject right = (GameObject)Object.Instantiate(prefab, new Vector3(), Quaternion.identity);
		right.GetComponent<BulletBehaviour>().right = true;
		Frames(30);
		// At 10 units a second, 30 frames of 1/60 s carry the left bullet to x = -5. The right
		// bullet overlaps the enemy at x = 3 once it passes x = 2, after 13 frames, and the two
		// are destroyed together.
		Assert.True(left.transform.position.x < -1);
		Assert.True(right == null && enemy == null);
	}

	[Fact]
	public void JumpButtonTakesOnlyATouchBegunInside()
	{
		Load("Level1");
		JoypadButton jump = GameObject.Find("Jump").GetComponent<JoypadButton>();
		Rect rect = jump.GetComponent<GUITexture>().pixelInset;
		Finger(new Vector2(rect.x - 10, rect.y + 10), TouchPhase.Began);
		// A finger that begins outside and is then held inside does not press the button.
		Finger(new Vector2(rect.x + 10, rect.y + 10), TouchPhase.Stationary, 5);
		Assert.False(jump.clicked);
		Assert.Equal(0, Rabbit.transform.position.y);
		Frames(1);
		Finger(new Vector2(rect.x + 10, rect.y + 10), TouchPhase.Began);
		Finger(new Vector2(rect.x + 10, rect.y + 10), TouchPhase.Stationary, 5);
		Assert.True(jump.clicked);
		Assert.True(Rabbit.transform.position.y > 0);
		Finger(new Vector2(rect.x + 10, rect.y + 10), TouchPhase.Ended);
		Assert.False(jump.clicked);

		// A second finger enumerated after the button's finger neither takes nor releases it.
		Vector2 inside = new Vector2(rect.x + 10, rect.y + 10), outside = new Vector2(rect.x - 10, rect.y + 10);
		Engine.touches = new[] { new Touch { position = inside, phase = TouchPhase.Began }, new Touch { fingerId = 1, position = outside, phase = TouchPhase.Began } };
		Frames(1);
		Engine.touches = new[] { new Touch { position = inside, phase = TouchPhase.Stationary }, new Touch { fingerId = 1, position = outside, phase = TouchPhase.Ended } };
		Frames(1);
		Assert.True(jump.clicked);
		Finger(inside, TouchPhase.Ended);
		Assert.False(jump.clicked);
	}

	[Fact]
	public void JoystickRunsTheRabbit()
	{
		Load("Level1");
		Frames(5);
		Assert.Equal(Hash("Idle"), Played);
		Rect region = GameObject.Find("VJR-Joystick Back").GetComponent<GUITexture>().pixelInset;
		// The touch is five pixels inside the right edge at mid height. With the region Scenes
		// gives, x = 195 deflects (195 - 20) / 180 * 2 - 1, about 0.94, and y = 110 deflects 0.
		Finger(new Vector2(region.xMax - 5, region.y + region.height / 2), TouchPhase.Stationary, 10);
		Assert.True(Rabbit.transform.position.x > 0);
		Assert.Equal(Hash("Run"), Played);
	}

	[Fact]
	public void CameraLeadsTheRabbit()
	{
		Load("Level1");
		Assert.Contains("RewardedVideo.Fetch", AdBuddizBinding.Calls);
		Transform camera = GameObject.Find("Camera").transform;
		Frames(120);
		Assert.True(camera.position.x < Rabbit.transform.position.x - 2);
		Hold(KeyCode.RightArrow, 90);
		Assert.True(camera.position.x > Rabbit.transform.position.x);
	}

	[Fact]
	public void PauseStopsTheRabbitAndShowsTheMenu()
	{
		Load("Level1");
		Click("Pause");
		Assert.True(GameManager.isPaused);
		Assert.False(Behaviour.enabled || Rabbit.GetComponent<Animator>().enabled);
		Assert.False(GameObject.Find("Cookie").GetComponent<Animator>().enabled);
		Assert.False(GameObject.Find("VJR-Joystick Back").GetComponent<GUITexture>().enabled);
		// Find sees only active objects, so a missing Jump and a present MenuPanel show that the
		// joypad is hidden and the menu is shown.
		Assert.True(GameObject.Find("Jump") == null && GameObject.Find("MenuPanel") != null);
		Click("Pause");
		Assert.False(GameManager.isPaused);
		Assert.True(Behaviour.enabled && Rabbit.GetComponent<Animator>().enabled);
		Assert.True(GameObject.Find("Jump") != null && GameObject.Find("MenuPanel") == null);
		Click("Pause");
		// The extra frame lets the pause menu draw its Refresh button, which Click looks for among
		// the last frame's drawings.
		Frames(1);
		Click("Refresh");
		Assert.False(GameManager.isPaused);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void CookieSoundsOnlyForThePlayer()
	{
		Load("Level1");
		GameObject cookie = GameObject.Find("Cookie");
		AudioSource sound = cookie.GetComponent<AudioSource>();
		// An untagged object on the cookie must leave its sound off, while the rabbit, tagged
		// Player, must start it.
		new GameObject("Stone").AddComponent<Collider2D>().transform.position = cookie.transform.position;
		Frames(1);
		Assert.False(sound.isPlaying);
		cookie.transform.position = Rabbit.transform.position;
		Frames(1);
		Assert.True(sound.isPlaying);
		Assert.Equal("pickup", sound.clip.name);
	}
}
