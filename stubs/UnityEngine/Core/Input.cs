// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: the host sets the values; by default nothing is pressed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { Escape = 27, Home = 278, Mouse0 = 323, Mouse1, Mouse2 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
	}

	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 acceleration { get; set; }
		// Keys held, and pressed in this frame (cleared after each frame); mouse button n is KeyCode.Mouse0 + n.
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

		internal static void Clear()
		{
			touches = new Touch[0];
			acceleration = Vector3.zero;
			keysHeld.Clear();
			keysDown.Clear();
		}
	}
}
