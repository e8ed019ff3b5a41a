// Stand-in for the first-person player package's player (FPSPlayer): only the hit points that
// DamageManager reads, sets and sends its damage to.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;

	public void ApplyDamage (float damage)
	{
		hitPoints -= damage;
	}
}
