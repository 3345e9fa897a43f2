// Stand-in for Unity's UI (not Unity): the text and slider values that the scripts set, with no drawing.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
