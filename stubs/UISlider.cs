// Stand-in for the UI package's slider (UISlider), here the health bar: only its fill, from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value = 1;
}
