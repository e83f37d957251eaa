// Stand-in for the Unity engine: the immediate-mode GUI, drawn as lines of text on the screen.
namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static Color color = Color.white;
		//The label of the button the player clicks, and the text the player types, for the next frame.
		internal static string click;
		internal static string typed;
		private static string indent = string.Empty;

		//The host's click on a shown button.
		public static void Click(string label)
		{
			click = label;
		}

		//The host's typing: it replaces the text of the shown text field.
		public static void Type(string text)
		{
			typed = text;
		}

		internal static void Show(string text)
		{
			Engine.gui.Append(indent).Append(text.Replace("\n", "\n" + indent)).Append('\n');
		}

		public static bool Button(Rect position, string text)
		{
			Show("[ " + text + " ]");
			if(click != text)
			{
				return false;
			}
			click = null;
			return true;
		}

		public static void Label(Rect position, string text)
		{
			Show(text);
		}

		public static string TextField(Rect position, string text)
		{
			if(typed != null)
			{
				text = typed;
				typed = null;
			}
			Show("Text field: " + text);
			return text;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Show("== " + text + " ==");
			indent += "  ";
			func(id);
			indent = indent.Substring(2);
			return clientRect;
		}

		public static void BringWindowToBack(int windowID) { }

		public static void FocusWindow(int windowID) { }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			Show("Image: " + (image != null ? image.name : "none") + " (" + color.Name() + ")");
		}
	}

	public class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options) { }

		public static void EndVertical() { }

		public static void Space(float pixels) { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Show("| " + text);
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}
}
