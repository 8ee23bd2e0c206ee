// Stand-in for the car controller's mobile buttons, which no registry serves: holds the handbrake input.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
	public float handbrakeInput;

	public void callHB_fromOtherScirpt()
	{
		handbrakeInput = 1f;
	}

	public void callNoHB_fromOtherScirpt()
	{
		handbrakeInput = 0f;
	}
}
