// Stand-in for Unity's UI Image.
using System;

namespace UnityEngine.UI;

public class Image : Behaviour
{
	public Color color;
	float fill;

	public float fillAmount
	{
		get { return fill; }
		set { fill = Math.Clamp(value, 0f, 1f); }
	}
}
