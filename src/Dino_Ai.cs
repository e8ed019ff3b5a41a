/*
 * Chooses each frame, from the distance to the tagged Player, whether the creature chases through
 * Dino_Follow or attacks through Dino_Attack, and plays its death clip once when
 * Dino_HealthManager reports isdead. Attacks repeat every fireRate seconds using AttackOnce and
 * nextfire, and each one sends 5 damage to the Player object.
 */
using UnityEngine;

public class Dino_Ai : MonoBehaviour 
{
	public Transform  Player;
	public float attackRange,ChaseRange;
	public float DistanceValue;
	public Dino_HealthManager _DinohealthScript;
	public Dino_Follow _DinochaseScript;
	public Dino_Attack _DinoattackScript;
	public DamageManager _playerhealthScript;
	public Animation Dino_Animation;
	
	public string deadAnimationName;
	public string IdleAnimationName;
	
	public bool DieOnce;
	
	public float nextfire;
	public float fireRate;
	public bool AttackOnce;
	
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.FindGameObjectWithTag ("Player").transform;
		_DinohealthScript = gameObject.GetComponent<Dino_HealthManager>();
		_DinochaseScript = gameObject.GetComponent<Dino_Follow>();
		_DinoattackScript = gameObject.GetComponent<Dino_Attack> ();
		_playerhealthScript = Player.GetComponent<DamageManager> ();
		Dino_Animation = gameObject.GetComponent<Animation> ();
		// Both branches use the attack clip length as fireRate, so one attack cycle lasts one
		// clip. An Animator-driven creature has no clip here and keeps the fireRate it was given.
		if (Dino_Animation == null) {
		} else if (this.gameObject.name == "4(Clone)") {
			fireRate = Dino_Animation [_DinoattackScript.AttackAnim_Name].length;
		} else if (this.gameObject.name != "4(Clone)") {

			fireRate = Dino_Animation [_DinoattackScript.AttackAnim_Name].length;
				} 
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		DistanceValue = Vector3.Distance(transform.position,Player.position);
		// Paused time (timeScale 0) or a dead player freezes all behaviour, including the death
		// branch.
		if (!_playerhealthScript.playerisdead && Time.timeScale != 0) {
						if (!_DinohealthScript.isdead) {
								if (DistanceValue > attackRange) {
								
										_DinochaseScript.FollowPlayer ();
										// RunSpeed is restored only after FollowPlayer has moved,
										// so the first chase frame after an attack moves with the
										// 0 left by that attack.
										_DinochaseScript.RunSpeed = 100;
			
								} else if (DistanceValue <= attackRange) {
										if (this.gameObject.name != "4(Clone)") {
												if (!AttackOnce) {

														AttackOnce = true;
														// The cycle rearms on the first frame after fireRate
														// has passed and attacks again on the next frame;
														// with fireRate 1.2 and an attack at 10 s, the reset
														// happens just after 11.2 s.
														nextfire = Time.time;
					
														_DinoattackScript.AttackMethod ();
														Player.SendMessage ("ApplyDamage", 5, SendMessageOptions.DontRequireReceiver);
														_DinochaseScript.RunSpeed = 0f;
												} else if (Time.time - nextfire > fireRate) {

														AttackOnce = false;
												}
										} else if (this.gameObject.name == "4(Clone)") {
					
												if (!AttackOnce) {

														AttackOnce = true;
														nextfire = Time.time;
														// This creature's damage lands halfway through the
														// attack cycle instead of at its start.
														Invoke ("Damage", fireRate / 2);
														_DinoattackScript.AttackMethod ();
														_DinochaseScript.RunSpeed = 0f;
												} else if (Time.time - nextfire > fireRate) {

														AttackOnce = false;
												}
										} 
			
								}
				
						} else if (_DinohealthScript.isdead && !DieOnce)
						{
								// DieOnce keeps the death clip from restarting every frame.
								DieOnce = true;
								if (Dino_Animation != null)
										Dino_Animation.Play (deadAnimationName);
						}
				}
	
	}

	public void Damage()
	{
		Player.SendMessage ("ApplyDamage", 5, SendMessageOptions.DontRequireReceiver);
	}
}
