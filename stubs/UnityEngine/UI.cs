// Stand-in for Unity's UI package (not Unity): the Text, Image, Button and InputField components with
// the members that the game's scripts use. Nothing is drawn; the start prints what is on screen.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour { }

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}
}
