// Stand-in for the Unity engine's input: keys, mouse buttons and mouse axes, fed by the host
// between frames, and the GUI event that tells a key going down.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> pending = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly bool[] mouseDown = new bool[3];
		static readonly bool[] mousePending = new bool[3];
		static float mouseX, mouseY, pendingX, pendingY;

		/// <summary>The host holds a key down for that many frames from the next one.</summary>
		public static void Hold(KeyCode key, int frames) { pending[key] = frames; }
		/// <summary>The host clicks a mouse button on the next frame.</summary>
		public static void Click(int button) { mousePending[button] = true; }
		/// <summary>The host moves the mouse on the next frame.</summary>
		public static void Move(float dx, float dy) { pendingX = dx; pendingY = dy; }

		internal static void BeginFrame()
		{
			foreach (KeyValuePair<KeyCode, int> p in pending)
			{
				if (!held.ContainsKey(p.Key)) down.Add(p.Key);
				held[p.Key] = p.Value;
			}
			pending.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseDown[i] = mousePending[i];
				mousePending[i] = false;
			}
			mouseX = pendingX;
			mouseY = pendingY;
			pendingX = pendingY = 0f;
			Event.current = new Event();
			foreach (KeyCode key in down)
			{
				Event.current = new Event { isKey = true, keyCode = key };
				break;
			}
		}

		internal static void EndFrame()
		{
			foreach (KeyCode key in new List<KeyCode>(held.Keys))
			{
				if (--held[key] <= 0) held.Remove(key);
			}
			down.Clear();
		}

		internal static void Clear()
		{
			pending.Clear();
			held.Clear();
			down.Clear();
			mouseX = mouseY = pendingX = pendingY = 0f;
		}

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		// A click holds its button for its one frame.
		public static bool GetMouseButton(int button) { return mouseDown[button]; }
		public static bool anyKey { get { return held.Count > 0 || anyKeyDown; } }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown[0] || mouseDown[1] || mouseDown[2]; } }

		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return mouseX;
			if (axisName == "Mouse Y") return mouseY;
			return 0f;
		}
	}

	public class Event
	{
		public static Event current = new Event();
		public bool isKey;
		public KeyCode keyCode;
	}
}
