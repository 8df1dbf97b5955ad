// Stand-in for the Unity engine (UnityEngine), which cannot be had here: the immediate-mode GUI.
// Nothing is rendered; each frame's drawing is recorded in GUI.drawn so the host can read the screen.
using System.Collections.Generic;

namespace UnityEngine {
	public enum FontStyle { Normal, Bold }
	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum ScaleMode { StretchToFill }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public int fontSize;
		public Font font;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other) {
			normal.textColor = other.normal.textColor;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			fontSize = other.fontSize;
			font = other.font;
		}
	}

	public static class GUI {
		public static List<(Rect rect, string text, Texture texture, GUIStyle style)> drawn = new List<(Rect, string, Texture, GUIStyle)>();

		public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, null, image, null)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add((position, text, null, style)); }

		public static bool Button(Rect position, string text, GUIStyle style) {
			Label(position, text, style);
			return Touched(position);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) {
			drawn.Add((position, null, image, style));
			return Touched(position);
		}

		// There is no mouse here, so a held press is never seen: held touches are the caller's to read.
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) {
			drawn.Add((position, null, image, style));
			return false;
		}

		// Touch y is bottom-up, GUI y top-down.
		static bool Touched(Rect position) {
			foreach (Touch t in Input.touches)
				if (position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
					return true;
			return false;
		}
	}
}
