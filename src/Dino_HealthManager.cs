using UnityEngine;

public class Dino_HealthManager : MonoBehaviour 
{
	Animator DinoAnimator;
	public bool isdead;
	public float HealthValue;
	public Animation Dino_animation;
	public string Dino_DieHealthAnim;
	public AudioClip Deathclip;
	public AudioSource DeathAudiosource;
		// Use this for initialization
		void Start () 
		{
				// Every creature starts at 100 health.
				HealthValue = 100;
		if (gameObject.GetComponent <Animator>() == null) 

		{
			Dino_animation = gameObject.GetComponent <Animation> ();

		}

		else if (gameObject.GetComponent <Animator>() != null) {

			DinoAnimator = gameObject.GetComponent<Animator>();

		}

		DeathAudiosource=gameObject.GetComponent<AudioSource>();
		}
	
		// Update is called once per frame
		void Update () 
		{
	
		}

		public void Damage (float Damage)
		{
				// The hit that brings health to zero or below kills.
				if (HealthValue > 0) {
						HealthValue -= Damage;
				}
				if (HealthValue <= 0 && !isdead) {
						if (Dino_animation != null) {
								Dino_animation.Play (Dino_DieHealthAnim);
								Dino_animation.wrapMode = WrapMode.Clamp;

						}

						if (Dino_animation == null) {
							DinoAnimator.SetBool ("Dead",true);
						  }
						// for coin showing methods
						UIControl.Static.showCoinAwardMessage ();
						// The object is removed once the death clip has finished. An Animator-driven
						// creature has no clip length here and stays.
						if (Dino_animation != null)
								Destroy (this.gameObject, Dino_animation [Dino_DieHealthAnim].length);
						// isdead stops this sequence from repeating and tells Dino_Ai to play its
						// death animation.
						isdead = true;
			
					// Sound 0 plays the death clip. Any other value stays silent.
					if(PlayerPrefs.GetInt("Sound")==0)
					{
						DeathAudiosource.clip=Deathclip;
						DeathAudiosource.Play();
					}
					else if(PlayerPrefs.GetInt("Sound")==1 )
						{
							return;
						}
				}
		}
		

}
