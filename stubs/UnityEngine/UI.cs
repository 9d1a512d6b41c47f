/*
 * Stand-in for the Unity engine's UI: only the values that the HUD sets; nothing is drawn.
 */
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Slider : Component
	{
		public float value;
	}

	public class Image : Component
	{
		public Color color;
	}
}
