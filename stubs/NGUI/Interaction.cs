// Stand-in for NGUI's input side: UICamera, buttons, event listener, scroll view, centering, grid, progress bar/slider, sound, NGUITools, NGUIMath.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Touch, Controller }
	public class MouseOrTouch { public Vector2 totalDelta; }

	public static Camera currentCamera;
	public static GameObject hoveredObject;
	public static ControlScheme currentScheme = ControlScheme.Touch;
	public static MouseOrTouch currentTouch;
	public static Vector2 lastTouchPosition;

	void Awake() { if (currentCamera == null) currentCamera = GetComponent<Camera>(); }
}

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor { get; set; } = Color.white;
	// The game's addition to NGUI: false keeps the button from recolouring its widget.
	public bool bUpdateColor = true;
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled { get; set; } = true;

	void OnClick() { if (isEnabled && enabled) EventDelegate.Execute(onClick); }
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

	void Send()
	{
		if (enabled && !string.IsNullOrEmpty(functionName))
			(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;
	float mValue = 1f;

	// A change calls onChange with current set; a change made inside it calls nothing more.
	public float value
	{
		get { return mValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (mValue == value) return;
			mValue = value;
			Changed();
		}
	}

	// At its start the bar reports its value once, as NGUI's does.
	void Start() { Changed(); }

	void Changed()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar { get; set; }
	public UIProgressBar verticalScrollBar { get; set; }
	public OnDragNotification onDragStarted, onDragFinished, onStoppedMoving;
	public Vector3 currentMomentum { get; set; }

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	// Without art there are no content bounds to scroll over.
	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public GameObject centeredObject { get; private set; }

	void Start() { if (centeredObject == null) foreach (Transform t in transform) if (t.gameObject.activeInHierarchy) { centeredObject = t.gameObject; break; } }

	// Springs the scroll view's panel so the target sits at the centre of its visible area.
	public void CenterOn(Transform target)
	{
		centeredObject = target != null ? target.gameObject : null;
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		UIPanel p = sv != null ? sv.panel : null;
		if (target == null || p == null) return;
		Vector3[] c = p.worldCorners;
		Transform pt = p.cachedTransform;
		Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint((c[0] + c[2]) * 0.5f);
		if (!sv.canMoveHorizontally) offset.x = 0f;
		if (!sv.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin(p.cachedGameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f, cellHeight = 200f;
	public bool repositionNow = false;

	void Start() { Reposition(); }
	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	// Active children in a row, cellWidth apart.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * i++, 0f, t.localPosition.z);
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	// No audio device: the clip is only held.
	public void Play() { }
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}

public static class NGUIMath
{
	// Momentum fading at the given strength over deltaTime: returns the distance it covers and leaves what remains.
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		float keep = Mathf.Exp(-strength * deltaTime);
		Vector3 offset = velocity * ((1f - keep) / strength);
		velocity = velocity * keep;
		return offset;
	}
}
