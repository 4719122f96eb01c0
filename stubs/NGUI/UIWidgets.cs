// Stand-in for NGUI's rects, widgets, sprites, textures, labels, panels and atlases (no rendering: they hold their values).
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float mAlpha = 1f;
	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
	public virtual float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	// Anchors only place art on screen; nothing is laid out here.
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top) { }
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public Vector2 localSize { get { return new Vector2(width, height); } }
	public override float alpha { get { return color.a; } set { Color c = color; c.a = Mathf.Clamp01(value); color = c; } }
}

public class UIBasicSprite : UIWidget
{
	float mFill = 1f;
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public int fontSize { get; set; } = 16;
	public Color effectColor { get; set; } = Color.black;
	public Color gradientTop { get; set; } = Color.white;
	public Color gradientBottom { get; set; } = Color.white;
}

public class UIAtlas : MonoBehaviour { }

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None }
}

public class UIPanel : UIRect
{
	public UIDrawCall.Clipping clipping { get; set; }
	public Vector4 baseClipRegion { get; set; }
	public Vector2 clipOffset { get; set; }

	// The clipped area's size, or the screen's when the panel does not clip.
	public Vector2 GetViewSize()
	{
		return clipping != UIDrawCall.Clipping.None ? new Vector2(baseClipRegion.z, baseClipRegion.w) : new Vector2(Screen.width, Screen.height);
	}

	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
	}

	// Bottom-left, top-left, top-right, bottom-right of the visible area in world space.
	public Vector3[] worldCorners
	{
		get
		{
			Vector2 s = GetViewSize() * 0.5f;
			float cx = baseClipRegion.x + clipOffset.x, cy = baseClipRegion.y + clipOffset.y;
			Transform t = transform;
			return new Vector3[] {
				t.TransformPoint(new Vector3(cx - s.x, cy - s.y)), t.TransformPoint(new Vector3(cx - s.x, cy + s.y)),
				t.TransformPoint(new Vector3(cx + s.x, cy + s.y)), t.TransformPoint(new Vector3(cx + s.x, cy - s.y)) };
		}
	}
}
