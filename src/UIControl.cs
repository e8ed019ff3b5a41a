/*
 * Publishes the instance that last ran Awake, so others can show the coin message.
 */
using UnityEngine;

public class UIControl : MonoBehaviour
{
	public static UIControl Static;
	public GameObject CoinAwardMessage;

	void Awake ()
	{
		Static = this;
	}

	public void showCoinAwardMessage ()
	{
		CoinAwardMessage.SetActive (true);
	}
}
