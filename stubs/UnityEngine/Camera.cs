// Stand-in for UnityEngine.Camera: holds its settings and projects with a real perspective camera placed by
// its transform, over its rect of the screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float Near = 0.3f;

		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		// Set only while a camera renders, and nothing renders here.
		public static Camera current => null;

		Rect PixelRect()
		{
			Rect r = rect;
			return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
		}
		// Half extents of the view at distance 1.
		Vector2 HalfView(Rect p)
		{
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(p.height > 0 ? h * p.width / p.height : h, h);
		}
		// The screen point as camera-space x, y at distance 1.
		Vector2 Local(Vector3 s)
		{
			Rect p = PixelRect();
			Vector2 h = HalfView(p);
			return new Vector2(((s.x - p.x) / p.width * 2f - 1f) * h.x, ((s.y - p.y) / p.height * 2f - 1f) * h.y);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 l = Local(position);
			Vector3 dir = transform.rotation * new Vector3(l.x, l.y, 1f);
			return new Ray(transform.position + dir * Near, dir);
		}

		// position.z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 l = Local(position);
			return transform.position + transform.rotation * new Vector3(l.x * position.z, l.y * position.z, position.z);
		}

		// The result's z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect p = PixelRect();
			Vector2 h = HalfView(p);
			float k = Math.Abs(l.z) < 1E-06f ? 1E-06f : l.z;
			return new Vector3(p.x + (l.x / (h.x * k) + 1f) * 0.5f * p.width, p.y + (l.y / (h.y * k) + 1f) * 0.5f * p.height, l.z);
		}
	}
}
