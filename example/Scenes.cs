// The scenes that the scripts load by name, as the example builds them: the objects the scripts look
// up and the values Unity's inspector would give them. On the 1280x720 screen an offset steps 213
// pixels across and 120 down, and a size is 720 divided by the scale.
using UnityEngine;

/// <summary>
/// One skin is shared by every scene's scripts. FindStyle makes a style the first time a name is
/// asked for, so the background that Register gives "SelectLevelBlocked" is the one that later
/// lookups of that name return.
/// </summary>
public static class Scenes
{
	static readonly GUISkin skin = new GUISkin { name = "skin" };
	/// <summary>
	/// This is the common square button size: 720 / 6 makes each button 120 pixels a side.
	/// </summary>
	static readonly Vector2 button = V(6, 6);
	/// <summary>
	/// The array is indexed by score, 0 to 3, and every select button gets the same four textures.
	/// </summary>
	static readonly Texture2D[] scores = { Texture("score0"), Texture("score1"), Texture("score2"), Texture("score3") };

	/// <summary>
	/// This must run before any scene loads, because Engine looks builders up by name at load time
	/// and a name without a builder gives an empty scene. Every name from Level1 to Level plus
	/// GameManager.totalLevels shares the one level builder. Calling it again only overwrites the
	/// same keys.
	/// </summary>
	public static void Register()
	{
		skin.FindStyle("SelectLevelBlocked").normal.background = Texture("SelectLevelBlocked");
		Engine.scenes["Home"] = HomeScene;
		Engine.scenes["SelectLv"] = SelectLvScene;
		Engine.scenes["StartLevel"] = StartLevelScene;
		for (int level = 1; level <= GameManager.totalLevels; level++)
			Engine.scenes["Level" + level] = LevelScene;
		Engine.scenes["LevelFeedback"] = LevelFeedbackScene;
		Engine.scenes["GameOverLevel"] = GameOverScene;
	}

	static Vector2 V(float x, float y) => new Vector2(x, y);
	static Texture2D Texture(string name) => new Texture2D { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Objects start on the line y = 0, which the character controller stub treats as ground, and x
	/// spaces them out along the level.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", float x = 0)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.position = new Vector3(x, 0);
		return made;
	}

	static T Add<T>(string name, string tag = "Untagged", float x = 0) where T : Component, new() => Make(name, tag, x).AddComponent<T>();

	static void Music()
	{
		MusicController music = Add<MusicController>("Music");
		music.gameObject.AddComponent<AudioSource>();
		music.guiSkin = skin;
		// An offset of (5.5, 0.2) places the music button about 1172 pixels across and 24 down,
		// and a scale of 8 makes it 720 / 8 = 90 pixels.
		music.musicButtonOffset = V(5.5f, 0.2f);
		music.musicButtonScale = V(8, 8);
		music.gameMusic = Clip("gameMusic");
		music.homeMusic = Clip("homeMusic");
	}

	static void HomeScene()
	{
		Home home = Add<Home>("Home");
		home.guiSkin = skin;
		home.playButtonOffset = V(2.5f, 2);
		home.playButtonScale = V(2.4f, 4.8f);
		home.shopButtonOffset = V(1, 4.5f);
		home.shopButtonScale = button;
		home.configOffset = V(4.5f, 4.5f);
		home.configScale = button;
		Music();
	}

	static void SelectLvScene()
	{
		// Five levels a row, each a group holding its button and, below it, its score.
		for (int level = 1; level <= GameManager.totalLevels; level++)
		{
			SelectButton select = Add<SelectButton>("SelectButton" + level);
			select.level = level;
			select.guiSkin = skin;
			// Integer division picks the row before the 1.6 row spacing is applied. Level 7 gives
			// (7 - 1) % 5 = 1 and (7 - 1) / 5 = 1, so the offset is (1.5, 2.1), about 320 pixels
			// across and 252 down.
			select.groupOffset = V(0.5f + (level - 1) % 5, 0.5f + (level - 1) / 5 * 1.6f);
			// The group is 150 by 180 pixels. The button fills its top 150-pixel square, and the
			// 150 by 30 score strip sits 1.25 steps, or 150 pixels, below the group's top, which
			// fills the group exactly.
			select.groupScale = V(4.8f, 4);
			select.buttonScale = V(4.8f, 4.8f);
			select.scoreOffset = V(0, 1.25f);
			select.scoreScale = V(4.8f, 24);
			select.score0Texture = scores[0];
			select.score1Texture = scores[1];
			select.score2Texture = scores[2];
			select.score3Texture = scores[3];
		}
		Music();
	}

	static void StartLevelScene()
	{
		StartGame start = Add<StartGame>("StartGame");
		start.guiSkin = skin;
		start.PlayOffset = V(5, 4.5f);
		start.PlayScale = button;
		Add<TextMesh>("Text");
	}

	static void LevelScene()
	{
		// The rabbit starts at the origin, on the ground line. The pickups below sit from x = 3 to
		// x = 12, so none of the 1 by 1 colliders overlaps it at load, since an overlap needs
		// centres less than 1 apart on each axis.
		GameObject rabbit = Make("Rabbit", "Player");
		rabbit.AddComponent<CharacterController2D>();
		rabbit.AddComponent<Animator>();
		rabbit.AddComponent<AudioSource>();
		rabbit.AddComponent<Collider2D>();
		RabbitBehaviour behaviour = rabbit.AddComponent<RabbitBehaviour>();
		behaviour.deathPosition = -10;
		behaviour.pickupClip = Clip("pickup");
		behaviour.shotClip = Clip("shot");
		behaviour.hitClip = Clip("hit");
		behaviour.lifeNumberText = Add<TextMesh>("lifeNumberText");
		behaviour.bulletsNumberText = Add<TextMesh>("bulletsNumberText");
		behaviour.eggsNumberText = Add<TextMesh>("eggsNumberText");
		behaviour.cookiesNumberText = Add<TextMesh>("cookiesNumberText");
		// Body and hat are children of the rabbit, so they drop out of the active objects whenever
		// the rabbit does.
		Add<SpriteRenderer>("body", "Rabbit").transform.parent = rabbit.transform;
		Add<SpriteRenderer>("hat", "Rabbit").transform.parent = rabbit.transform;

		Transform joypad = Make("Joypad").transform;
		Pad("Attack", 1, joypad, false);
		Pad("Jump", 2, joypad, false);
		Pad("Down", 1, joypad, true);
		// The panel starts hidden under Menu. GameObject.Find sees only active objects, so it
		// cannot find MenuPanel until something activates it.
		GameObject menu = Make("MenuPanel");
		menu.transform.parent = Make("Menu").transform;
		menu.SetActive(false);
		GameObject stick = Make("VJR-Joystick Back");
		// The inset is measured from the bottom left, as touch positions are, so the stick spans
		// 20 to 200 on each axis and is centred on (110, 110).
		stick.AddComponent<GUITexture>().pixelInset = new Rect(20, 20, 180, 180);
		stick.AddComponent<VirtualJoystickRegion>();

		SmoothFollow follow = Add<SmoothFollow>("Camera");
		follow.target = rabbit.transform;
		// The camera's starting position (3, 1, -10) is the rabbit's (0, 0, 0) minus this offset.
		follow.cameraOffset = new Vector3(-3, -1, 10);
		follow.gameObject.transform.position = new Vector3(3, 1, -10);

		PauseGame pause = Add<PauseGame>("PauseGame");
		pause.btnTexture = Texture("Pause");
		pause.guiSkin = skin;
		pause.pauseButtonOffset = V(5, 0.2f);
		pause.pauseButtonScale = V(8, 8);
		pause.HomeButtonOffset = V(2, 2.5f);
		pause.HomeButtonScale = button;
		pause.SelectLvButtonOffset = V(3, 2.5f);
		pause.SelectLvButtonScale = button;
		pause.RefreshButtonOffset = V(4, 2.5f);
		pause.RefreshButtonScale = button;
		Music();

		// The bullet is a template kept inactive, so it never updates or triggers on its own,
		// while the stub's Instantiate gives active copies. Its 0.5 collider meets a 1 by 1
		// collider when their centres are less than 0.75 apart.
		GameObject bullet = Make("Bullet");
		bullet.AddComponent<BulletBehaviour>();
		bullet.AddComponent<Collider2D>().size = V(0.5f, 0.5f);
		bullet.SetActive(false);
		behaviour.bulletPrefab = bullet.transform;

		Add<Collider2D>("Carrot", "Carrot", 3);
		GameObject cookie = Make("Cookie", "Cookie", 5);
		cookie.AddComponent<Collider2D>();
		cookie.AddComponent<Animator>();
		cookie.AddComponent<AudioSource>();
		cookie.AddComponent<PickupController>().pickupClip = Clip("pickup");
		Add<Collider2D>("Egg", "Egg", 7);
		Add<Collider2D>("Enemy", "Enemy", 9);
		Add<Collider2D>("EasterEggs", "EasterEggs", 12);
	}

	static void Pad(string name, float offset, Transform joypad, bool left)
	{
		JoypadButton pad = Add<JoypadButton>(name);
		pad.transform.parent = joypad;
		pad.texture = Texture(name);
		pad.offset = V(offset, 1);
		pad.left = left;
	}

	static void LevelFeedbackScene()
	{
		LevelFeedback feedback = Add<LevelFeedback>("LevelFeedback");
		feedback.guiSkin = skin;
		// Select, refresh and next sit in a row at about 426, 639 and 852 pixels across and 480
		// down, each one 120 pixels square.
		feedback.SelectLvButtonOffset = V(2, 4);
		feedback.SelectLvButtonScale = button;
		feedback.RefreshButtonOffset = V(3, 4);
		feedback.RefreshButtonScale = button;
		feedback.nextButtonOffset = V(4, 4);
		feedback.nextButtonScale = button;
		// The three egg sprites start disabled, so Program's print leaves them out until a script
		// enables them.
		for (int egg = 1; egg <= 3; egg++)
			Add<SpriteRenderer>("egg" + egg).enabled = false;
		Add<TextMesh>("cookiesNumberText");
		Add<TextMesh>("LevelNumberText");
		Add<TextMesh>("LevelText");
		Add<TextMesh>("CompletedText");
	}

	static void GameOverScene()
	{
		GameOver gameOver = Add<GameOver>("GameOver");
		gameOver.guiSkin = skin;
		gameOver.HomeButtonOffset = V(2, 4);
		gameOver.HomeButtonScale = button;
		gameOver.SelectLvButtonOffset = V(3, 4);
		gameOver.SelectLvButtonScale = button;
		gameOver.RefreshButtonOffset = V(4, 4);
		gameOver.RefreshButtonScale = button;
	}
}
