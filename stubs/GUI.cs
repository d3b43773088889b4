// Stand-in for the Unity engine's immediate-mode GUI. Each OnGUI pass records what it draws, in
// order: labels, buttons (marked when drawn while GUI.enabled is false), text fields and sliders
// with their values. The host clicks a button by the start of its text, types into the Nth text
// field or sets the Nth slider; the matching call returns that on the next pass, once. Layout,
// styles, skins and textures draw nothing else.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// GUI.BeginPass starts a fresh list, restarts field and slider numbering at 1 and resets
	/// enabled and color. The GUI and GUILayout calls then append to that list, and GUILayout's
	/// buttons, fields and sliders forward to GUI. GUI.EndPass publishes the list as Drawn and
	/// drops any click, typed text or slide that the pass did not take.
	/// </summary>
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();

		public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle box { get { return GetStyle("box"); } }

		/// <summary>
		/// An unknown name creates and keeps a new empty style here, where Unity's GetStyle logs an
		/// error and returns its error style.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style))
			{
				style = new GUIStyle { name = styleName };
				styles[styleName] = style;
			}
			return style;
		}
	}

	public class GUIContent
	{
		public string text;
		public string tooltip;
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin = defaultSkin;
		static List<string> drawing = new List<string>();
		static List<string> drawn = new List<string>();
		static string pendingClick;
		static bool clicked;
		static readonly Dictionary<int, string> pendingText = new Dictionary<int, string>();
		static readonly Dictionary<int, float> pendingSlide = new Dictionary<int, float>();
		static int fields, sliders;

		public static Color color = Color.white;
		public static int depth;
		public static bool enabled = true;

		public static GUISkin skin
		{
			get { return currentSkin; }
			set { currentSkin = value == null ? defaultSkin : value; }
		}

		/// <summary>What the last pass drew, one element a line.</summary>
		public static IReadOnlyList<string> Drawn { get { return drawn; } }
		/// <summary>The host clicks the first enabled button whose text starts with this, on the next pass.</summary>
		public static void Click(string textStart) { pendingClick = textStart; clicked = false; }
		/// <summary>True when the last pass found the button that the host clicked.</summary>
		public static bool Clicked { get { return clicked; } }
		public static void Type(int field, string text) { pendingText[field] = text; }
		public static void Slide(int slider, float value) { pendingSlide[slider] = value; }

		internal static void BeginPass()
		{
			drawing = new List<string>();
			fields = sliders = 0;
			enabled = true;
			color = Color.white;
		}

		internal static void EndPass()
		{
			drawn = drawing;
			pendingClick = null;
			pendingText.Clear();
			pendingSlide.Clear();
		}

		internal static void Clear()
		{
			drawing = new List<string>();
			drawn = new List<string>();
			pendingClick = null;
			clicked = false;
			pendingText.Clear();
			pendingSlide.Clear();
			currentSkin = defaultSkin;
		}

		internal static void Record(string element) { drawing.Add(element); }

		internal static bool Button(string text)
		{
			Record(enabled ? "button: " + text : "button (disabled): " + text);
			if (pendingClick == null || !enabled || !text.StartsWith(pendingClick, System.StringComparison.Ordinal)) return false;
			pendingClick = null;
			clicked = true;
			return true;
		}

		internal static string TextField(string text, int maxLength)
		{
			fields++;
			if (pendingText.TryGetValue(fields, out string typed))
			{
				pendingText.Remove(fields);
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			}
			Record("field " + fields + ": " + text);
			return text;
		}

		internal static float Slider(float value, float left, float right)
		{
			sliders++;
			if (pendingSlide.TryGetValue(sliders, out float set))
			{
				pendingSlide.Remove(sliders);
				value = Mathf.Clamp(set, Mathf.Min(left, right), Mathf.Max(left, right));
			}
			Record("slider " + sliders + ": " + value.ToString(CultureInfo.InvariantCulture));
			return value;
		}

		public static void Label(Rect position, string text) { Record("label: " + text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label: " + text); }

		public static void Box(Rect position, string text)
		{
			if (!string.IsNullOrEmpty(text)) Record("label: " + text);
		}

		public static void DrawTexture(Rect position, Texture image) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		static readonly GUILayoutOption option = new GUILayoutOption();

		/// <summary>
		/// The size is ignored and one shared option is returned, unlike Unity, which builds an
		/// option holding the value.
		/// </summary>
		public static GUILayoutOption Width(float width) { return option; }
		public static GUILayoutOption Height(float height) { return option; }
		public static GUILayoutOption MinWidth(float minWidth) { return option; }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label: " + text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label: " + text); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("image: " + (image == null ? string.Empty : image.name)); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(text); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Button(content.text); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.TextField(text, maxLength); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return GUI.Slider(value, leftValue, rightValue); }

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		/// <summary>
		/// Returns the position unchanged, as nothing scrolls here, where Unity returns the
		/// position after the user's scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
