/*
 * Tests of the match scene: the constructor starts MainScene through Scenes.Start, then each test
 * feeds typed lines to Program.Play and checks bodies, lives, bullets, power-ups, the mega shot
 * and the game-over screens through GameObject.Find and components. Every frame lasts 1/60 s, so a
 * line "60" plays one second and "30" half a second. Debug.Log writes to the console, which Frames
 * redirects into Log, so messages such as "[Player1] JUMP" are checked by searching Log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : Frames
{
	public MatchTests()
	{
		Scenes.Start("MainScene");
	}

	static float Life(string i_Player)
	{
		return Get<Lifebar>(i_Player).Life;
	}

	static Rigidbody2D Body(string i_Player)
	{
		return Get<Rigidbody2D>(i_Player);
	}

	/// <summary>
	/// Pins MinTimeInterval and MaxTimeInterval both to 0.5 s (30 frames), so the power-up tests
	/// below can count frames against one interval.
	/// </summary>
	static void PowerUpsEveryHalfSecond()
	{
		PowerUpController t_Spawner = Get<PowerUpController>("PowerUpController");
		t_Spawner.MinTimeInterval = 0.5f;
		t_Spawner.MaxTimeInterval = 0.5f;
	}

	[Fact]
	public void TheKeptGameManagerFindsBothPlayersAndTheHealthBarFollowsTheirLives()
	{
		// Host.Frame lists the behaviours once, before Start, so objects made during the first
		// frame only start on the second; two frames let both run.
		Play("2");
		Assert.Contains("GAME MANAGER INITIALIZED.", Log.ToString());
		Assert.DoesNotContain("MISSING", Log.ToString());
		// Kept to prove, after the reload below, that the same manager is still the instance.
		GameManager t_Manager = Singleton<GameManager>.Instance;
		Find("Player2").SendMessage("AddDamage", 0.25f);
		// The slider is checked only after a frame: 0.25 damage on a full life reads 1 - 0.25 =
		// 0.75.
		Play("1");
		Assert.Equal(1f, Get<Slider>("Lifebar1").value);
		Assert.Equal(0.75f, Get<Slider>("Lifebar2").value);

		// Application.LoadLevel only records the name; the first frame below performs the load at
		// its end, and the second starts the new scene's behaviours.
		Application.LoadLevel("MainScene");
		Play("1", "1");
		Assert.Same(t_Manager, Singleton<GameManager>.Instance);
		Assert.Single(Object.FindObjectsOfType<GameManager>());
		// A second GameManager added by hand must not take over Instance; Lifebar2 reads 1 again
		// because the reloaded scene has its own full-life Player2.
		new GameObject("SceneGameManager").AddComponent<GameManager>();
		Play("1");
		Assert.Same(t_Manager, Singleton<GameManager>.Instance);
		Assert.Equal(1f, Get<Slider>("Lifebar2").value);
		Find("Player2").SendMessage("AddDamage", 1f);
		// GameOver is expected at once, with no frame played after the fatal damage.
		Assert.True(t_Manager.GameOver);
	}

	[Fact]
	public void BothAxesPushingTheSameWayMoveTheCharacterUpToMaxSpeedAndTurnIt()
	{
		// 30 frames with P1_Horizontal = 1 and P2_Horizontal = 0.9 are expected to reach the top
		// speed of 5 and face right; 8 reversed frames reach -5, while Player2 stays at x = 4
		// because its own axes are P3 and P4.
		Play("1", "30 P1_Horizontal=1 P2_Horizontal=0.9");
		Assert.Equal(5f, Body("Player1").velocity.x, 3);
		Assert.True(Find("Player1").transform.position.x > -3f);
		Assert.True(Find("Player1").transform.right.x > 0f);
		Play("8 P1_Horizontal=-1 P2_Horizontal=-1");
		Assert.Equal(-5f, Body("Player1").velocity.x, 3);
		Assert.True(Find("Player1").transform.right.x < 0f);
		Assert.Equal(4f, Find("Player2").transform.position.x);
	}

	[Fact]
	public void AxesThatDisagreeOrAStillAxisDoNotMove()
	{
		// Here 1 and 0.7 count as disagreeing and 1 with a still 0 gives no motion; Player2's
		// axes, -1 and -0.85, do move it.
		Play("1", "10 P1_Horizontal=1 P2_Horizontal=0.7", "10 P1_Horizontal=1");
		Assert.Equal(0f, Body("Player1").velocity.x);
		Play("10 P3_Horizontal=-1 P4_Horizontal=-0.85");
		Assert.True(Body("Player2").velocity.x < 0f);
		Assert.Equal(0f, Body("Player1").velocity.x);
	}

	[Fact]
	public void OneJumpPressedWhileTheOtherIsHeldJumpsFromTheGroundAndOnceInTheAirWhenAllowed()
	{
		// One jump button alone does nothing; both held on the same frame give an upward velocity
		// of 20.
		Play("1", "1 P1_Jump");
		Assert.Equal(0f, Body("Player1").velocity.y);
		Play("1 P1_Jump P2_Jump");
		Assert.Equal(20f, Body("Player1").velocity.y, 3);
		Assert.Contains("[Player1] JUMP", Log.ToString());

		Play("10", "1 P1_Jump P2_Jump");
		Assert.Equal(20f, Body("Player1").velocity.y, 3);
		Get<MovementController>("Player1").AllowDoubleJump = true;
		// Velocity is zeroed before each press so any jump shows up; the first air press may jump,
		// but the second must leave velocity.y at 0.
		for (int i = 0; i < 2; i++)
		{
			Body("Player1").velocity = new Vector2(0f, 0f);
			Play("1", "1 P1_Jump P2_Jump");
		}
		Assert.Equal(0f, Body("Player1").velocity.y);
		Play("1");
		Assert.True(Find("Player1").transform.position.y > 3f);
	}

	[Fact]
	public void BothFireButtonsShootABulletThatDamagesTheOtherPlayerAndExplodes()
	{
		// 45 frames (0.75 s) pass before firing, and each fire line holds both buttons.
		Play("45", "1 P1_Fire P2_Fire");
		Assert.Contains("[Player1] FIRE", Log.ToString());
		GameObject t_Bullet = Find("Bullet(Clone)");
		Assert.Same(Find("Bullets").transform, t_Bullet.transform.parent);
		Assert.Equal(15f, t_Bullet.GetComponent<Rigidbody2D>().velocity.x);
		// 40 frames at 15 units/s carry the bullet 10 units; it is expected to hit Player2 for
		// 0.05 (1 - 0.05 = 0.95) and leave an explosion that is gone 30 frames later.
		Play("40");
		Assert.True(t_Bullet == null);
		Assert.Equal(0.95f, Life("Player2"), 4);
		Assert.NotNull(Find("Explosion(Clone)"));
		Play("30");
		Assert.Null(Find("Explosion(Clone)"));
		Play("1 P1_Attack P2_Attack");
		Assert.Contains("[Player1] ATTACK", Log.ToString());
	}

	[Fact]
	public void NoShotWithOneButtonOrBeforeFireDelayAndABulletNeverHitsItsShooter()
	{
		// Putting the weapon at Player1's centre makes the bullet start inside its shooter, so
		// Player1's full life at the end shows a bullet never hits the one who fired it.
		Find("Player1").transform.Find("Weapon").localPosition = new Vector3(0f, 0f, 0f);
		Play("1", "1 P1_Fire P2_Fire");
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
		Play("45", "1 P1_Fire");
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
		Play("1 P1_Fire P2_Fire");
		Assert.Single(Object.FindObjectsOfType<Bullet>());
		// A second shot a frame after the first is refused, so one bullet remains.
		Play("1", "1 P1_Fire P2_Fire");
		Assert.Single(Object.FindObjectsOfType<Bullet>());
		Play("40");
		Assert.Equal(1f, Life("Player1"));
		Assert.Equal(0.95f, Life("Player2"), 4);
	}

	[Fact]
	public void APowerUpAppearsWhenNobodyHoldsOneIsTakenByTouchAndLapses()
	{
		PowerUpsEveryHalfSecond();
		// 20 frames are 1/3 s, under the interval, so nothing is expected; after 40 frames (2/3 s)
		// exactly one power-up is expected, at y = 3.
		Play("20");
		Assert.Empty(Object.FindObjectsOfType<PowerUp>());
		Play("20");
		PowerUp t_PowerUp = Assert.Single(Object.FindObjectsOfType<PowerUp>());
		Assert.Equal(3f, t_PowerUp.transform.position.y);

		// Moving Player1 onto the power-up makes their colliders overlap, so the next
		// Physics2D.Step sends trigger messages; two frames let the pickup take effect.
		Find("Player1").transform.position = t_PowerUp.transform.position;
		Play("2");
		Assert.True(t_PowerUp == null);
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.True(Get<MegaShoot>("Player1").bCanShoot);
		ParticleSystem t_Shield = Find("Player1").transform.Find("ScudoPotere").gameObject.GetComponent<ParticleSystem>();
		Assert.True(t_Shield.enableEmission);
		Find("Player1").transform.position = new Vector3(-4f, 0f, 0f);
		// While Player1 holds the power-up none appears in 300 frames (5 s); by 310 frames more
		// (about 10.2 s after pickup) it has lapsed, and 40 frames after that a new one appears.
		Play("300");
		Assert.Empty(Object.FindObjectsOfType<PowerUp>());
		Play("310");
		Assert.False(Get<MegaShoot>("Player1").bCanShoot);
		Assert.False(t_Shield.enableEmission);
		Play("40");
		Assert.Single(Object.FindObjectsOfType<PowerUp>());
	}

	[Fact]
	public void NoPowerUpAppearsAfterTheGameIsOver()
	{
		PowerUpsEveryHalfSecond();
		Play("1");
		Find("Player2").SendMessage("AddDamage", 1f);
		// 60 frames are two intervals, yet no power-up may appear after game over.
		Play("60");
		Assert.Empty(Object.FindObjectsOfType<PowerUp>());
	}

	[Fact]
	public void TheMegaShotStopsTheGameChargesByTheMicrophoneAndItsRayDamagesByTheIntensity()
	{
		// mic=0.4 sets Microphone.Amplitude, which stays until another line sets it, so the
		// recorded tone keeps that amplitude for the rest of the test.
		Play("1 mic=0.4", "1 P3_MegaFire P4_MegaFire");
		Assert.Contains("[Player2] Can't shoot", Log.ToString());
		Assert.Null(Find("Beam(Clone)"));

		// The Debug buttons start the charge even without a power-up; while charging, Player1's
		// movement is expected to be off.
		Play("1", "1 P3_MegaFireDebug P4_MegaFireDebug");
		MegaShoot t_Shot = Get<MegaShoot>("Player2");
		Assert.True(t_Shot.bPreparingShoot);
		Assert.NotNull(Find("Beam(Clone)"));
		Assert.False(Get<MovementController>("Player1").enabled);
		Play("150");
		Assert.True(Get<Camera>("Main Camera").orthographicSize < 9.5f);
		Assert.True(Find("Main Camera").transform.position.x > 0f);
		Assert.True(Find("Player2").GetComponentInChildren<ParticleSystem>().startSize > 1.2f);
		Assert.True(Get<ParticleSystem>("InvertSpark").startSpeed > 1.2f);

		Play("155");
		Assert.True(t_Shot.bShooting);
		float t_Intensity = t_Shot.Intensity;
		Assert.InRange(t_Intensity, 0.22f, 0.29f);
		// The ray's particle size and the collider's height are both expected to equal Intensity ×
		// MaxBeamSize.
		Assert.Equal(t_Intensity * t_Shot.MaxBeamSize, Find("Ray").GetComponent<ParticleSystem>().startSize, 4);
		Assert.Equal(t_Intensity * t_Shot.MaxBeamSize, Get<BoxCollider2D>("Collider").size.y, 4);
		float t_Life = Life("Player1");
		// 30 frames are 0.5 s, and Player1's life is expected to fall by Intensity / 2 over them,
		// while the shooter keeps a full life.
		Play("30");
		Assert.Equal(t_Life - t_Intensity / 2f, Life("Player1"), 3);
		Assert.Equal(1f, Life("Player2"));

		Play("200");
		Assert.Null(Find("Beam(Clone)"));
		Assert.True(Get<MovementController>("Player1").enabled);
		Assert.Equal(10f, Get<Camera>("Main Camera").orthographicSize);
	}

	[Fact]
	public void ALifeAtZeroEndsTheMatchShowsTheWinnerAndStartRestartsWithFullLives()
	{
		Play("1");
		Find("Player2").SendMessage("AddDamage", 1f);
		Assert.True(Singleton<GameManager>.Instance.GameOver);
		Assert.False(Get<MovementController>("Player1").enabled);
		// 110 frames and a Start press are too early: no screen and no restart, Player2's life
		// stays 0; 15 more frames show GameOver1 only, for the winning Player1.
		Play("110", "1 P1_Start");
		Assert.Null(Find("GameOver1"));
		Assert.Equal(0f, Life("Player2"));
		Play("15");
		Assert.NotNull(Find("GameOver1"));
		Assert.Null(Find("GameOver2"));

		// Start then one frame: lives back to 1 and GameOver cleared.
		Play("1 P1_Start", "1");
		Assert.Null(Find("GameOver1"));
		Assert.Equal(1f, Life("Player1"));
		Assert.Equal(1f, Life("Player2"));
		Assert.False(Singleton<GameManager>.Instance.GameOver);
	}

	[Fact]
	public void TheAnimatorIsFedTheCharactersStateOrTheForcedValues()
	{
		// After 10 frames at full axes the animator is expected to hold Speed 5 and Grounded, with
		// no action flags set.
		Play("1", "10 P1_Horizontal=1 P2_Horizontal=1");
		Animator t_Animator = Find("Player1").GetComponentInChildren<Animator>();
		Assert.Equal(5f, t_Animator.GetFloat("Speed"), 3);
		Assert.True(t_Animator.GetBool("Grounded"));
		Assert.False(t_Animator.GetBool("Fire") || t_Animator.GetBool("Charging") || t_Animator.GetBool("Special") || t_Animator.GetBool("Dead"));
		Play("1 P1_MegaFireDebug P2_MegaFireDebug");
		Assert.True(t_Animator.GetBool("Charging"));
		Find("Player2").SendMessage("AddDamage", 1f);
		Play("1");
		Assert.True(Find("Player2").GetComponentInChildren<Animator>().GetBool("Dead"));

		AnimController t_Controller = Get<AnimController>("Player1");
		// With ForceParams on, the forced values are expected to replace the character's own on
		// the next frame.
		t_Controller.ForceParams = true;
		t_Controller.ForcedSpeed = 2f;
		t_Controller.ForcedGrounded = false;
		Play("1");
		Assert.Equal(2f, t_Animator.GetFloat("Speed"));
		Assert.False(t_Animator.GetBool("Grounded"));
	}

	[Fact]
	public void APlatformIsSetApartFromWhatEntersItsTriggerUntilItLeaves()
	{
		Play("1");
		GameObject t_Player = Find("Player1");
		Collider2D t_Platform = Get<BoxCollider2D>("Platform");
		// At (0, 1.2) Player1's box overlaps the platform's trigger, so Physics2D.Step sends
		// OnTriggerEnter2D; moving to (-4, 0) ends the overlap and OnTriggerExit2D follows.
		t_Player.transform.position = new Vector3(0f, 1.2f, 0f);
		Play("1");
		Assert.True(Physics2D.GetIgnoreCollision(t_Player.collider2D, t_Platform));
		t_Player.transform.position = new Vector3(-4f, 0f, 0f);
		Play("1");
		Assert.False(Physics2D.GetIgnoreCollision(t_Player.collider2D, t_Platform));
	}
}
