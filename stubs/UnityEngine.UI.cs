// Stand-in for Unity's UI package (UnityEngine.UI): images with their fill and colour, buttons and
// sliders with their interactable state. Nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float value;
	}
}
