// The example level: it does the engine's part. It lays out a level as a scene would hold it, runs its
// frames and prints what the scripts do.
using System;
using System.Linq;
using UnityEngine;

public class Program
{
	/// <summary>
	/// Static so Main and the tests can reach the two objects that have no tag. Every Level call
	/// replaces both, so a reference kept from an earlier level points at an object that is gone
	/// from Engine.Level.
	/// </summary>
	public static GameObject Creature, Rifle;

	/// <summary>
	/// Application.LoadLevel first empties Engine.Level and the pending delayed calls, so each call
	/// starts from nothing, and every GameObject made afterwards adds itself to the level. The tags
	/// set here are how Main and the tests find the controller, the player and Playerpos again.
	/// </summary>
	public static void Level (string levelName)
	{
		Application.LoadLevel (levelName);
		var controller = new GameObject ("GameController");
		controller.tag = "GameController";
		var gamePlay = controller.AddComponent<GamePlayController> ();
		gamePlay.GameEndMenu = new GameObject ("GameEndMenu");
		// Starts inactive so that activeSelf shows whether gameEndMenuActive has run.
		gamePlay.GameEndMenu.SetActive (false);
		var ui = new GameObject ("UI").AddComponent<UIControl> ();
		ui.CoinAwardMessage = new GameObject ("CoinAwardMessage");
		ui.CoinAwardMessage.SetActive (false);
		var fps = new GameObject ("FPSPlayer");
		var player = new GameObject ("Player");
		player.tag = "Player";
		var damage = player.AddComponent<DamageManager> ();
		damage.fps = fps.AddComponent<FPSPlayer> ();
		damage.PlayerTarget = fps;
		damage.HealthBar = new GameObject ("HealthBar").AddComponent<UISlider> ();
		new GameObject ("Playerpos").tag = "Playerpos";
		Rifle = new GameObject ("Rifle");
		Rifle.AddComponent<DemoRifleAnimation> ();

		Creature = new GameObject ("Dino");
		// The player stays at the origin, so the creature starts 150 units away along z.
		Creature.transform.position = new Vector3 (0, 0, 150);
		var animation = Creature.AddComponent<Animation> ();
		// The tests read these lengths back to time their frames around the bite and the removal
		// after death.
		animation.AddClip (new AnimationClip { length = 0.8f }, "run");
		animation.AddClip (new AnimationClip { length = 1.2f }, "attack");
		animation.AddClip (new AnimationClip { length = 2f }, "die");
		Creature.AddComponent<AudioSource> ();
		var health = Creature.AddComponent<Dino_HealthManager> ();
		health.Dino_DieHealthAnim = "die";
		health.Deathclip = new AudioClip ();
		var follow = Creature.AddComponent<Dino_Follow> ();
		follow.RunAnimationName = "run";
		follow.WalkingClip = new AudioClip ();
		Creature.AddComponent<Dino_Attack> ().AttackAnim_Name = "attack";
		var ai = Creature.AddComponent<Dino_Ai> ();
		// The tests put the creature 2 units from the player so that it falls inside this range.
		ai.attackRange = 3;
		ai.deadAnimationName = "die";
	}

	public static void Main ()
	{
		Level ("Level1");
		var damage = GameObject.FindGameObjectWithTag ("Player").GetComponent<DamageManager> ();
		var gamePlay = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GamePlayController> ();
		var animation = Creature.GetComponent<Animation> ();
		// 600 frames of 1/60 s make ten seconds of game time, and a line is printed every 60th
		// frame, once per second; FirstOrDefault gives null, which prints as nothing, when none of
		// the three clips is playing.
		for (int frame = 1; frame <= 600; frame++) {
			Engine.Frame (1f / 60);
			if (frame % 60 == 0)
				Console.WriteLine ("t {0:F1}s: creature {1:F2} away, clip {2}; health {3}, bar {4:F2}, hitPoints {5}, end menu {6}; rifle facing {7}",
					Time.time, Vector3.Distance (Creature.transform.position, damage.transform.position),
					new[] { "run", "attack", "die" }.FirstOrDefault (animation.IsPlaying), damage.CurrentHealth,
					damage.HealthBar.value, damage.fps.hitPoints, gamePlay.GameEndMenu.activeSelf, Rifle.transform.forward);
		}

		var health = Creature.GetComponent<Dino_HealthManager> ();
		// Each pass deals 25. The tests show the creature dying once 100 in all has landed, so
		// this loop runs four times.
		while (!health.isdead) {
			health.Damage (25);
			Console.WriteLine ("weapon hits the creature: health {0}, dead {1}, coin message {2}",
				health.HealthValue, health.isdead, UIControl.Static.CoinAwardMessage.activeSelf);
		}
		// The creature leaves Engine.Level only when its delayed Destroy comes due at the end of a
		// frame, so frames are run until then.
		while (Engine.Level.Contains (Creature))
			Engine.Frame (1f / 60);
		Console.WriteLine ("t {0:F1}s: the creature is gone", Time.time);

		damage.RefilHealth ();
		Console.WriteLine ("refill: health {0}, bar {1:F2}, hitPoints {2}, CarIndex {3}", damage.CurrentHealth,
			damage.HealthBar.value, damage.fps.hitPoints, gamePlay.CarIndex);
	}
}
