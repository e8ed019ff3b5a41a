/*
 * Checks the scripts on the level that Program.Level builds, driving Engine.Frame by hand so each
 * test sets exactly how much game time passes. The engine, the time scale and PlayerPrefs are
 * static, so the constructor resets them for every test. Load rebuilds the level when a test needs
 * a fresh start partway through.
 */
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The tests of the scripts, each on the example's level.
public class ScriptTests
{
	DamageManager damage;
	GameObject creature;
	const float Frame = 1f / 60;

	public ScriptTests ()
	{
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("Sound", 0);
		Load ();
	}

	void Load ()
	{
		Program.Level ("Level1");
		damage = GameObject.FindGameObjectWithTag ("Player").GetComponent<DamageManager> ();
		creature = Program.Creature;
	}

	void Hit ()
	{
		// The damage goes through SendMessage. The stub finds a one-parameter ApplyDamage by
		// reflection and converts the 5 to that parameter's type.
		damage.SendMessage ("ApplyDamage", 5, SendMessageOptions.DontRequireReceiver);
	}

	GamePlayController GamePlay { get { return GameObject.FindGameObjectWithTag ("GameController").GetComponent<GamePlayController> (); } }

	[Fact]
	public void PlayerIsHit ()
	{
		// This first frame runs Awake and Start, which the stub calls only inside Frame.
		Engine.Frame (Frame);
		Hit ();
		Assert.Equal (95, damage.CurrentHealth);
		Assert.Equal (0.95f, damage.HealthBar.value, 4);
		Assert.Equal (95, damage.fps.hitPoints);
	}

	[Fact]
	public void EndMenuOpensWhenAHitComesAtElevenHitPoints ()
	{
		Engine.Frame (Frame);
		// From 12, a 5-point hit leaves 7 and the menu stays shut. From 11, it leaves 6 and the
		// menu must open.
		damage.fps.hitPoints = 12;
		Hit ();
		Assert.False (GamePlay.GameEndMenu.activeSelf);
		damage.fps.hitPoints = 11;
		Hit ();
		Assert.True (GamePlay.GameEndMenu.activeSelf);
	}

	[Fact]
	public void RefilHealthPutsAllBackToFull ()
	{
		Engine.Frame (Frame);
		Hit ();
		Hit ();
		GamePlay.CarIndex = 3;
		damage.RefilHealth ();
		Assert.Equal (100, damage.CurrentHealth);
		Assert.Equal (100, damage.fps.hitPoints);
		Assert.Equal (1, damage.HealthBar.value);
		Assert.Equal (0, GamePlay.CarIndex);
	}

	[Fact]
	public void RifleTurnsNinetyDegreesASecondInMenuAndLevel ()
	{
		// Both level names are tried to show that the turn does not depend on the loaded level.
		// Sixty frames make one second, in which forward must go from (0,0,1) to (1,0,0) while the
		// position stays put.
		foreach (var level in new[] { "MainMenu", "Level1" }) {
			Program.Level (level);
			var rifle = Program.Rifle.transform;
			rifle.position = new Vector3 (2, 1, 3);
			for (int i = 0; i < 60; i++)
				Engine.Frame (Frame);
			Assert.Equal (0, Vector3.Distance (rifle.forward, new Vector3 (1, 0, 0)), 3);
			Assert.Equal (0, Vector3.Distance (rifle.position, new Vector3 (2, 1, 3)), 4);
		}
	}

	[Fact]
	public void CreatureChasesPlayerpos ()
	{
		var target = GameObject.FindGameObjectWithTag ("Playerpos").transform;
		target.position = new Vector3 (100, 0, 150);
		var follow = creature.GetComponent<Dino_Follow> ();
		var audio = creature.GetComponent<AudioSource> ();
		Engine.Frame (Frame);
		var before = Vector3.Distance (creature.transform.position, target.position);
		Engine.Frame (Frame);
		// Playerpos lies 100 units along x from the creature, so one frame must close the gap by
		// 100/60, about 1.67, and forward must be (1,0,0).
		Assert.Equal (before - 100 * Frame, Vector3.Distance (creature.transform.position, target.position), 3);
		Assert.Equal (0, Vector3.Distance (creature.transform.forward, new Vector3 (1, 0, 0)), 3);
		Assert.True (creature.GetComponent<Animation> ().IsPlaying ("run"));
		Assert.Equal (1.5f, creature.GetComponent<Animation> () ["run"].speed);
		Assert.True (audio.isPlaying);
		Assert.Same (follow.WalkingClip, audio.clip);

		// With LookatPoint cleared, the script must find Playerpos again by its tag.
		follow.LookatPoint = null;
		Engine.Frame (Frame);
		Assert.Same (target, follow.LookatPoint);

		audio.Stop ();
		PlayerPrefs.SetInt ("Sound", 1);
		Engine.Frame (Frame);
		Assert.False (audio.isPlaying);
	}

	[Fact]
	public void CreatureInRangeBitesOncePerAttackClip ()
	{
		var length = creature.GetComponent<Animation> () ["attack"].length;
		creature.transform.position = new Vector3 (0, 0, 2);
		Engine.Frame (Frame);
		Assert.True (creature.GetComponent<Animation> ().IsPlaying ("attack"));
		// At 2 units, the first frame bites once. Two frames of 0.45 of the clip add no bite, and
		// only after the clip has run out, at 1.1 of it, does a second bite land.
		Assert.Equal (95, damage.CurrentHealth);
		Engine.Frame (length * 0.45f);
		Engine.Frame (length * 0.45f);
		Assert.Equal (95, damage.CurrentHealth);
		Engine.Frame (length * 0.2f);
		Engine.Frame (Frame);
		Assert.Equal (90, damage.CurrentHealth);

		Load ();
		// A creature with this name must not bite on its first frame but must bite within 0.6 of
		// the clip.
		creature.name = "4(Clone)";
		creature.transform.position = new Vector3 (0, 0, 2);
		Engine.Frame (Frame);
		Assert.Equal (100, damage.CurrentHealth);
		Engine.Frame (length * 0.6f);
		Assert.Equal (95, damage.CurrentHealth);

		Load ();
		var animator = creature.AddComponent<Animator> ();
		var audio = creature.GetComponent<AudioSource> ();
		creature.transform.position = new Vector3 (0, 0, 2);
		PlayerPrefs.SetInt ("Sound", 1);
		audio.Play ();
		Engine.Frame (Frame);
		Assert.True (animator.GetBool ("Attack"));
		Assert.False (audio.isPlaying);
	}

	[Fact]
	public void CreatureDiesOnTheHitThatTakesItToZeroAndIsRemovedAfterItsDeathClip ()
	{
		var health = creature.GetComponent<Dino_HealthManager> ();
		var length = creature.GetComponent<Animation> () ["die"].length;
		Engine.Frame (Frame);
		// 75 damage leaves the creature alive, and 25 more, 100 in all, kills it.
		health.Damage (75);
		Assert.False (health.isdead);
		health.Damage (25);
		Assert.True (health.isdead);
		Assert.True (creature.GetComponent<Animation> ().IsPlaying ("die"));
		Assert.True (UIControl.Static.CoinAwardMessage.activeSelf);
		Assert.True (creature.GetComponent<AudioSource> ().isPlaying);
		Assert.Same (health.Deathclip, creature.GetComponent<AudioSource> ().clip);

		var at = creature.transform.position;
		// At 0.9 of the death clip, the creature is still in the level and has not moved. By 1.1,
		// the delayed Destroy has removed it.
		Engine.Frame (length * 0.9f);
		Assert.True (creature.GetComponent<Dino_Ai> ().DieOnce);
		Assert.Equal (at, creature.transform.position);
		Assert.Contains (creature, Engine.Level);
		Engine.Frame (length * 0.2f);
		Assert.DoesNotContain (creature, Engine.Level);

		// A creature driven by an Animator alone.
		creature = new GameObject ("Dino");
		// This creature has no Animation, so death must set the Animator's Dead flag instead. A
		// hit after death must not bring the coin message back.
		var animator = creature.AddComponent<Animator> ();
		creature.AddComponent<AudioSource> ();
		health = creature.AddComponent<Dino_HealthManager> ();
		creature.AddComponent<Dino_Follow> ();
		creature.AddComponent<Dino_Attack> ();
		creature.AddComponent<Dino_Ai> ();
		Engine.Frame (Frame);
		UIControl.Static.CoinAwardMessage.SetActive (false);
		health.Damage (100);
		Assert.True (health.isdead);
		Assert.True (animator.GetBool ("Dead"));
		Assert.True (UIControl.Static.CoinAwardMessage.activeSelf);
		UIControl.Static.CoinAwardMessage.SetActive (false);
		health.Damage (25);
		Engine.Frame (Frame);
		Assert.False (UIControl.Static.CoinAwardMessage.activeSelf);
		Assert.True (creature.GetComponent<Dino_Ai> ().DieOnce);
	}

	[Fact]
	public void NothingRunsWhilePausedOrThePlayerIsDead ()
	{
		// The creature must neither move, even at RunSpeed 100, nor bite at 2 units, either when
		// paused with timeScale 0 or when the player is dead at full speed.
		foreach (var paused in new[] { true, false }) {
			Load ();
			Time.timeScale = paused ? 0 : 1;
			damage.playerisdead = !paused;
			creature.GetComponent<Dino_Follow> ().RunSpeed = 100;
			var at = creature.transform.position;
			Engine.Frame (Frame);
			Assert.Equal (at, creature.transform.position);
			creature.transform.position = new Vector3 (0, 0, 2);
			Engine.Frame (Frame);
			Assert.Equal (100, damage.CurrentHealth);
		}
	}
}
