// Stands in for EasyTouch 3 (Hedgehog Team): static gesture events, raised when the host delivers a swipe or a pinch.
using UnityEngine;

public class Gesture
{
	public int fingerIndex;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaPinch;
}

public static class EasyTouch
{
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void SwipeStartHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);
	public delegate void TouchStart2FingersHandler(Gesture gesture);
	public delegate void PinchOutHandler(Gesture gesture);
	public delegate void PinchEndHandler(Gesture gesture);
	public delegate void Cancel2FingersHandler(Gesture gesture);

	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;
	public static event SwipeStartHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeEndHandler On_SwipeEnd;
	public static event TouchStart2FingersHandler On_TouchStart2Fingers;
	public static event PinchOutHandler On_PinchOut;
	public static event PinchEndHandler On_PinchEnd;
	public static event Cancel2FingersHandler On_Cancel2Fingers;

	static bool s_enablePinch = true;

	public static void SetEnablePinch(bool enable) { s_enablePinch = enable; }

	public static void SetEnableTwist(bool enable) { }

	static Vector2 Centre
	{
		get { return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f); }
	}

	/// <summary>One finger goes down at the screen centre, moves by delta on the next frame and lifts on the frame
	/// after, so the frame between sees the drag through Input.</summary>
	public static void RaiseSwipe(Vector2 delta)
	{
		Vector2 start = Centre;
		SetTouch(start, Vector2.zero, TouchPhase.Began);
		Gesture g = new Gesture { position = start };
		On_TouchDown?.Invoke(g);
		On_SwipeStart?.Invoke(g);
		EngineHost.Post(() =>
		{
			SetTouch(start + delta, delta, TouchPhase.Moved);
			On_Swipe?.Invoke(new Gesture { position = start + delta, deltaPosition = delta });
			EngineHost.Post(() =>
			{
				Gesture end = new Gesture { position = start + delta };
				On_SwipeEnd?.Invoke(end);
				On_TouchUp?.Invoke(end);
				Input.touches = new Touch[0];
			});
		});
	}

	static void SetTouch(Vector2 pos, Vector2 delta, TouchPhase phase)
	{
		Input.touches = new Touch[] { new Touch { position = pos, deltaPosition = delta, phase = phase } };
	}

	/// <summary>Two fingers touch and spread by delta pixels; they lift on the next frame.</summary>
	public static void RaisePinch(float delta)
	{
		Gesture g = new Gesture { position = Centre, deltaPinch = delta };
		On_TouchStart2Fingers?.Invoke(g);
		if (s_enablePinch && delta > 0f)
		{
			On_PinchOut?.Invoke(g);
		}
		// Posted twice so that one Update sees the spread before the fingers lift.
		EngineHost.Post(() => EngineHost.Post(() =>
		{
			if (s_enablePinch)
			{
				On_PinchEnd?.Invoke(g);
			}
			On_Cancel2Fingers?.Invoke(g);
		}));
	}
}
