using UnityEngine;

public class DamageManager : MonoBehaviour
{
	public bool playerisdead = false;
	public float CurrentHealth;
	public UISlider HealthBar;
	GamePlayController GamePlayController;
	public FPSPlayer fps;
	public GameObject PlayerTarget;
	// Use this for initialization
	void Start () 
	{
		GamePlayController=GameObject.FindGameObjectWithTag ("GameController").GetComponent<GamePlayController> ();
		CurrentHealth = 100;
	}

	// Update is called once per frame
	void Update () 
	{
	}
	public void ApplyDamage(float Dmg)
	{
		CurrentHealth-=Dmg;
		// Example: 100 minus 5 leaves 95, so the slider shows 0.95.
		HealthBar.value = CurrentHealth /100;

		// The end menu opens based on the player's hit points, checked before this hit lands, not
		// on CurrentHealth. The bar then shows empty.
		if (fps.hitPoints <= 11)
		{
			HealthBar.value=0;
			Debug.Log("working on 6");
			GamePlayController.gameEndMenuActive ();

		}

		// The target always receives a fixed 5, whatever Dmg is.
		PlayerTarget.SendMessage("ApplyDamage",5, SendMessageOptions.DontRequireReceiver);
	}
	public void RefilHealth()
	{
		CurrentHealth=100;
		PlayerTarget.GetComponent<FPSPlayer>().hitPoints=100;
		
		HealthBar.value = CurrentHealth /100;
		GamePlayController.CarIndex = 0;
	}

}
