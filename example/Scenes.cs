// The host's part of loading a scene: just the objects the scripts look up, with their components.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Layer of the ground only; MovementController's GroundMask is built from it as 1 &lt;&lt; 8 =
	/// 256, and OverlapCircle tests the bit of the box's layer in that mask, so both uses must stay
	/// the same number.
	/// </summary>
	public const int GroundLayer = 8;

	// a fresh start in the named scene
	public static void Start(string i_Scene)
	{
		// Set before anything runs so that string.Format with "0.00" in Status writes a dot as the
		// decimal separator whatever the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Reset();
		Host.SceneBuilder = Build;
		Host.LoadLevel(i_Scene);
	}

	static void Build(string i_Scene)
	{
		// Only the exact name "MainScene" builds the fight; every other name, "Menu" included,
		// builds the menu.
		if (i_Scene == "MainScene")
		{
			MainScene();
		}
		else
		{
			Menu();
		}
	}

	/// <summary>
	/// Objects given SetActive(false) start hidden: AButton, Controller1 to Controller4, Stat and
	/// BackCheck. Stat's two percentage texts stay active themselves but are not activeInHierarchy
	/// while Stat is off.
	/// </summary>
	static void Menu()
	{
		GameObject t_Canvas = new GameObject("Canvas");
		GameObject t_Balloon = Child(t_Canvas, "TextBalloon", 0f, 0f);
		Child(t_Balloon, "Text", 0f, 0f).AddComponent<Text>();
		Child(t_Balloon, "AButton", 0f, 0f).SetActive(false);
		GameObject t_Check = Child(t_Canvas, "CheckJoysticks", 0f, 0f);
		// i runs 1 to 4, giving Controller1 to Controller4.
		for (int i = 1; i <= 4; i++)
		{
			Child(t_Check, "Controller" + i, 0f, 0f).SetActive(false);
		}
		GameObject t_Stat = Child(t_Canvas, "Stat", 0f, 0f);
		Child(t_Stat, "T1Percentage", 0f, 0f).AddComponent<Text>();
		Child(t_Stat, "T2Percentage", 0f, 0f).AddComponent<Text>();
		t_Stat.SetActive(false);
		GameObject t_Backgrounds = new GameObject("Backgrounds");
		Child(t_Backgrounds, "BackMonoscromo", 0f, 0f);
		Child(t_Backgrounds, "BackCheck", 0f, 0f).SetActive(false);
		new GameObject("Player1");
		new GameObject("Player2");
		new GameObject("BackTutorial");
		// Added last because AddComponent runs Awake at once, so all other menu objects already
		// exist by then; BrainsAnimationPrefab is assigned only after that Awake has returned.
		new GameObject("MenuController").AddComponent<MenuController>().BrainsAnimationPrefab = Host.Prefab("Brains");
	}

	static void MainScene()
	{
		// Built first because the Bullet and PowerUp prefabs below take its ParticleSystem.
		GameObject t_Explosion = Host.Prefab("Explosion");
		t_Explosion.AddComponent<ParticleSystem>().startLifetime = 0.5f;
		t_Explosion.AddComponent<SelfDestructor>();

		GameObject t_Bullet = Host.Prefab("Bullet");
		t_Bullet.AddComponent<Rigidbody2D>();
		Box(t_Bullet, 0.2f, 0.2f, true);
		t_Bullet.AddComponent<Bullet>().Explosion = t_Explosion.GetComponent<ParticleSystem>();

		GameObject t_Beam = Host.Prefab("Beam");
		Child(t_Beam, "Ray", 0f, 0f).AddComponent<ParticleSystem>();
		Child(t_Beam, "InvertSpark", 0f, 0f).AddComponent<ParticleSystem>();
		GameObject t_Ray = Child(t_Beam, "Collider", 0f, 0f);
		// An 8 by 1 trigger with centre (4, 0) spans 0 to 8 along the beam's local x, so the ray
		// reaches forward from its origin; turned 180° about up, WorldCenter maps that centre to
		// (-4, 0).
		Box(t_Ray, 8f, 1f, true).center = new Vector2(4f, 0f);
		t_Ray.AddComponent<RayCollision>().MaxDamagePerSecond = 1f;

		GameObject t_PowerUp = Host.Prefab("PowerUp");
		t_PowerUp.tag = "PowerUp";
		Box(t_PowerUp, 0.5f, 0.5f, true);
		t_PowerUp.AddComponent<PowerUp>().Explosion = t_Explosion.GetComponent<ParticleSystem>();

		GameObject t_Ground = new GameObject("Ground");
		// Ground at y -1 with height 1 has its top at -0.5. A player at y 0 with a 1 by 1 box
		// stands exactly there, and its GroundCheck at local y -0.5 lands on that edge, so
		// OverlapCircle finds the ground at distance 0.
		t_Ground.layer = GroundLayer;
		t_Ground.transform.position = new Vector3(0f, -1f, 0f);
		Box(t_Ground, 20f, 1f, false);

		GameObject t_Platform = new GameObject("Platform");
		t_Platform.transform.position = new Vector3(0f, 2f, 0f);
		Box(t_Platform, 4f, 0.2f, false);
		// At local y -0.7 under the platform at y 2, the trigger sits at y 1.3 and spans 0.8 to
		// 1.8, just below the platform's solid box at 1.9 to 2.1.
		GameObject t_OneWay = Child(t_Platform, "OneWay", 0f, -0.7f);
		Box(t_OneWay, 4f, 1f, true);
		t_OneWay.AddComponent<PlatformerCollision>();

		Player("Player1", -4f, "P1_", "P2_", t_Bullet, t_Beam);
		// Player2 uses the third and fourth input sets and is turned 180° about up after it is
		// built. Its transform.right becomes (-1, 0, 0), facing Player1, and its Weapon at local x
		// 0.8 lands at world x 3.2.
		Player("Player2", 4f, "P3_", "P4_", t_Bullet, t_Beam).transform.Rotate(Vector3.up, 180f);

		new GameObject("Bullets");
		GameObject t_Screens = new GameObject("Screens");
		Child(t_Screens, "GameOver1", 0f, 0f).SetActive(false);
		Child(t_Screens, "GameOver2", 0f, 0f).SetActive(false);

		GameObject t_Microphone = new GameObject("Microphone");
		t_Microphone.tag = "Microphone";
		t_Microphone.AddComponent<MicrophoneInput>();

		new GameObject("PowerUpController").AddComponent<PowerUpController>().PowerUp = t_PowerUp;
		// Two spawn points, at x -4 and 4 and 3 above the players, looked up by tag since both
		// share one name.
		foreach (float t_X in new float[] { -4f, 4f })
		{
			GameObject t_Spawn = new GameObject("PowerUpSpawn");
			t_Spawn.tag = "PowerUpSpawn";
			t_Spawn.transform.position = new Vector3(t_X, 3f, 0f);
		}

		GameObject t_Camera = new GameObject("Main Camera");
		t_Camera.transform.position = new Vector3(0f, 0f, -10f);
		t_Camera.AddComponent<Camera>().orthographicSize = 10f;
		t_Camera.AddComponent<ZoomBehaviour>();

		GameObject t_HealthBar = new GameObject("HealthBar");
		Child(t_HealthBar, "Lifebar1", 0f, 0f).AddComponent<Slider>();
		Child(t_HealthBar, "Lifebar2", 0f, 0f).AddComponent<Slider>();
		// Added after the Lifebar1 and Lifebar2 children so they already exist when its Awake
		// runs.
		t_HealthBar.AddComponent<HealthBar>();

		// Added last, so every object above already exists when its Awake runs.
		new GameObject("MatchManager").AddComponent<MatchManager>();
	}

	// one character, steered by two players' inputs
	static GameObject Player(string i_Name, float i_X, string i_First, string i_Second, GameObject i_Bullet, GameObject i_Beam)
	{
		GameObject t_Player = new GameObject(i_Name);
		t_Player.tag = "Player";
		t_Player.transform.position = new Vector3(i_X, 0f, 0f);
		t_Player.AddComponent<Rigidbody2D>();
		Box(t_Player, 1f, 1f, false);
		Child(t_Player, "Weapon", 0.8f, 0f);
		Child(t_Player, "MegaWeapon", 0.8f, 0f);
		GameObject t_Volphante = Child(t_Player, "Volphante", 0f, 0f);
		t_Volphante.AddComponent<Animator>();
		Child(Child(t_Volphante, "character__0013_coda", -0.5f, 0f), "CodaParticle", 0f, 0f).AddComponent<ParticleSystem>();
		Child(t_Player, "ScudoPotere", 0f, 0f).AddComponent<ParticleSystem>().enableEmission = false;

		MovementController t_Movement = t_Player.AddComponent<MovementController>();
		// Every public string field of MovementController has "P1_" replaced by i_First, then
		// "P2_" by i_Second; for Player2 a value "P1_X" becomes "P3_X". This runs after
		// AddComponent, so Awake has already run with the unrenamed values.
		foreach (FieldInfo t_Field in typeof(MovementController).GetFields())
		{
			if (t_Field.FieldType == typeof(string))
			{
				t_Field.SetValue(t_Movement, ((string)t_Field.GetValue(t_Movement)).Replace("P1_", i_First).Replace("P2_", i_Second));
			}
		}
		// One probe at the bottom edge of the 1 by 1 box; with radius 0.1 the player counts as
		// grounded up to 0.1 above a box on the ground layer.
		t_Movement.GroundCheck = new Transform[] { Child(t_Player, "GroundCheck", 0f, -0.5f).transform };
		t_Movement.GroundMask = 1 << GroundLayer;
		t_Movement.GroundRadius = 0.1f;

		t_Player.AddComponent<Weapon>().BulletPrefab = i_Bullet;
		t_Player.AddComponent<MegaShoot>().p_Beam = i_Beam;
		t_Player.AddComponent<Lifebar>();
		t_Player.AddComponent<AnimController>();
		t_Player.AddComponent<ShieldController>();
		return t_Player;
	}

	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the world position;
	/// localPosition written afterwards is then relative to the parent.
	/// </summary>
	static GameObject Child(GameObject i_Parent, string i_Name, float i_X, float i_Y)
	{
		GameObject t_Child = new GameObject(i_Name);
		t_Child.transform.parent = i_Parent.transform;
		t_Child.transform.localPosition = new Vector3(i_X, i_Y, 0f);
		return t_Child;
	}

	static BoxCollider2D Box(GameObject i_Object, float i_Width, float i_Height, bool i_Trigger)
	{
		// Only size and trigger are set; center stays (0, 0) unless the caller changes it, as the
		// beam does.
		BoxCollider2D t_Box = i_Object.AddComponent<BoxCollider2D>();
		t_Box.size = new Vector2(i_Width, i_Height);
		t_Box.isTrigger = i_Trigger;
		return t_Box;
	}
}
