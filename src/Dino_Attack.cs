/*
 * Plays one attack when Dino_Ai asks for it, through a legacy Animation clip or, when an Animator
 * is present, its Attack bool, and turns once to face the Player at start.
 */
using UnityEngine;

public class Dino_Attack : MonoBehaviour 
{
	public GameObject Player;
	Animation Dino_Animation;
	Animator DinoAnimator;
	public string AttackAnim_Name;
	public Transform AttackBody;
	public AudioSource AttackAudio;
	public AudioClip AttackClip;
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

		// Facing is set only here; later turning comes from Dino_Follow.
		transform.LookAt (Player.transform);
		AttackAudio = gameObject.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


	public void AttackMethod()
			{
				if (Dino_Animation != null) {
						Dino_Animation.Play (AttackAnim_Name);
				} else if (Dino_Animation == null) {
						DinoAnimator.SetBool ("Attack",true);
				}
						
				// Sound 0 while running leaves the AudioSource alone; any other case stops it.
				if(PlayerPrefs.GetInt("Sound")==0 && Time.timeScale !=0)
				{
				}
				else{
					AttackAudio.Stop();
				}
		}

}
