// Stand-in for Unity's UI components (UnityEngine.UI): only the values that the scripts set; the
// example prints them.
using System;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		float v;
		public float value { get { return v; } set { v = Math.Clamp(value, 0, 1); } }
	}

	public class Scrollbar : Behaviour
	{
		float v;
		public float value { get { return v; } set { v = Math.Clamp(value, 0, 1); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
