// Stand-in for Unity's immediate-mode GUI (Unity engine): nothing is laid out or drawn; a button returns true when its label is the first line queued by Engine.Press, text fields keep their text, a text area prints its text when it changes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8,
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyleState
	{
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public bool stretchHeight;
		public bool stretchWidth;
		public bool wordWrap;
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public class GUI
	{
		static GUISkin s_skin = new GUISkin();
		internal static MonoBehaviour s_current;
		static int s_areaIndex;
		static readonly Dictionary<string, string> s_printed = new Dictionary<string, string>();

		public static GUISkin skin
		{
			get { return s_skin; }
			set { s_skin = value ?? new GUISkin(); }
		}

		internal static void BeginFrame() { s_areaIndex = 0; }

		internal static void Forget()
		{
			s_skin = new GUISkin();
			s_printed.Clear();
			s_current = null;
		}

		// True when the first of the Engine.Press lines is this label (the lines are pressed in the order given); a label
		// on two lines is typed on one ("Load service properties").
		internal static bool Pressed(string label)
		{
			lock (Engine.Presses)
				if (label == null || Engine.Presses.Count == 0 || Engine.Presses[0] != string.Join(" ", label.Split(new char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries)))
					return false;
			Engine.LineTaken(null);
			return true;
		}

		public static bool Button(Rect position, string text) { return Pressed(text); }

		public static string TextField(Rect position, string text) { return text; }

		public static string TextArea(Rect position, string text)
		{
			string key = (s_current == null ? "" : s_current.GetInstanceID().ToString()) + "#" + (s_areaIndex++);
			string last;
			if (!s_printed.TryGetValue(key, out last) || last != text)
			{
				s_printed[key] = text;
				Console.Out.WriteLine(text);
			}
			return text;
		}

		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class GUILayout
	{
		static readonly GUILayoutOption s_option = new GUILayoutOption();

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static void Space(float pixels) { }

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Pressed(texts[i]))
					return i;
			return selected;
		}

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(string style, params GUILayoutOption[] options) { }
		public static void BeginVertical(string text, string style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static GUILayoutOption Width(float width) { return s_option; }
		public static GUILayoutOption Height(float height) { return s_option; }
		public static GUILayoutOption MinWidth(float minWidth) { return s_option; }
		public static GUILayoutOption MaxWidth(float maxWidth) { return s_option; }
		public static GUILayoutOption MinHeight(float minHeight) { return s_option; }
	}

	public class GUILayoutUtility
	{
		public static Rect GetRect(float width, float height) { return new Rect(0f, 0f, width, height); }
	}
}
