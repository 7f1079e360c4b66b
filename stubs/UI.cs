// Stand-in for Unity's UnityEngine.UI, not Unity itself: the UI members that src/ calls. Nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public ColorBlock colors;
	}

	public struct ColorBlock {
		public Color normalColor, highlightedColor;
	}
}
