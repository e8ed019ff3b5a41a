/*
 * Holds the end menu, which gameEndMenuActive switches on, and CarIndex.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour
{
	public GameObject GameEndMenu;
	public int CarIndex;

	public void gameEndMenuActive ()
	{
		GameEndMenu.SetActive (true);
	}
}
