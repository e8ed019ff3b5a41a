/*
 * Moves the creature toward the transform tagged Playerpos when Dino_Ai calls FollowPlayer each
 * frame it is out of attack range, and turns it to face that point first. Legacy-animated
 * creatures cross-fade into the run clip at 1.5 times speed, and walking audio starts when the
 * Sound setting is 0.
 */
using UnityEngine;

public class Dino_Follow : MonoBehaviour 
{
	public string RunAnimationName=string.Empty;
	public GameObject Player;
	public float RunSpeed;
	public Animation Dino_Animation;
	public Transform LookatPoint;
	Animator DinoAnimator;
	public AudioClip WalkingClip;
	public AudioSource WalkingAudio;
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.FindGameObjectWithTag ("Player");
		if (gameObject.GetComponent <Animator>() == null) 
		
		{
			Dino_Animation = gameObject.GetComponent <Animation> ();
			
			}
		
		else if (gameObject.GetComponent <Animator>() != null) {
			
			DinoAnimator = gameObject.GetComponent<Animator>();
			
		}
		LookatPoint = GameObject.FindGameObjectWithTag ("Playerpos").transform;
		WalkingAudio=gameObject.GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void FollowPlayer()
			{
						gameObject.transform.LookAt (LookatPoint);
		
			if (LookatPoint != null) {
								// MoveTowards never overshoots the target; RunSpeed 100 with a
								// 0.02 s frame moves at most 2 units.
								transform.position = Vector3.MoveTowards (transform.position, LookatPoint.position, RunSpeed * Time.deltaTime);
						} else if (LookatPoint == null) {
								// A lost target is looked up again by tag before moving.
								LookatPoint = GameObject.FindGameObjectWithTag ("Playerpos").transform;
								transform.position = Vector3.MoveTowards (transform.position, LookatPoint.position, RunSpeed * Time.deltaTime);
						}

						if (Dino_Animation != null) {
								Dino_Animation.CrossFade (RunAnimationName);
								// The speed is set on every call, after the cross-fade starts.
								Dino_Animation [RunAnimationName].speed = 1.5f;
						} else if (Dino_Animation == null) {
					
						}
				// With Sound 0 the walking clip is started again whenever it is not playing. Other
				// values play nothing.
				if(PlayerPrefs.GetInt("Sound")==0 && !WalkingAudio.isPlaying)
				{	
					WalkingAudio.clip=WalkingClip;
					WalkingAudio.Play();
				}
				else if(PlayerPrefs.GetInt("Sound")==1 )
				{
						return;
				}

		}

}
