// Stand-in for UnityEngine.Transform and Space (Unity engine, not rebuilt): hierarchy and local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_lp, m_ls = Vector3.one;
		internal Quaternion m_lr = Quaternion.identity;

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_parent)) return;
			if (!(p is null) && (ReferenceEquals(p, this) || p.IsChildOf(this))) { Debug.LogError("SetParent would make a loop"); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			m_parent?.m_children.Remove(this);
			m_parent = p;
			p?.m_children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				m_ls = p is null ? ws : Div(ws, p.lossyScale);
			}
			Engine.Sync(gameObject);
		}
		public Transform root => m_parent is null ? this : m_parent.root;
		public int childCount => m_children.Count;
		/// <summary>
		/// An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException here,
		/// where Unity throws its own "Transform child out of bounds" exception.
		/// </summary>
		public Transform GetChild(int index) => m_children[index];
		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; !(t is null); t = t.m_parent) if (ReferenceEquals(t, p)) return true;
			return false;
		}

		// A child by name or path "a/b"; on a placeholder a missing child is made as a placeholder.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.m_children.Find(c => !c.m_dead && c.name == part);
				if (next is null && t.gameObject.m_blank)
				{
					next = new GameObject(part) { m_blank = true }.transform;
					next.SetParent(t, false);
				}
				if (next is null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public Vector3 localPosition { get { return m_lp; } set { m_lp = value; } }
		public Quaternion localRotation { get { return m_lr; } set { m_lr = value; } }
		public Vector3 localScale { get { return m_ls; } set { m_ls = value; } }
		public Vector3 localEulerAngles { get { return m_lr.eulerAngles; } set { m_lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return m_parent is null ? m_lp : m_parent.TransformPoint(m_lp); }
			set { m_lp = m_parent is null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent is null ? m_lr : m_parent.rotation * m_lr; }
			set { m_lr = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// The parents' scales are multiplied axis by axis, whatever rotations lie between them.
		/// Under a parent scaled (2, 1, 1), a child turned 90 degrees about z gets (2, 1, 1) here,
		/// while Unity, working from the world matrix, gives about (1, 2, 1).
		/// </summary>
		public Vector3 lossyScale => m_parent is null ? m_ls : Vector3.Scale(m_parent.lossyScale, m_ls);
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_lp + m_lr * Vector3.Scale(m_ls, p);
			return m_parent is null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_parent is null ? p : m_parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(m_lr) * (v - m_lp), m_ls);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
		public void Rotate(Vector3 eulerAngles) => m_lr = m_lr * Quaternion.Euler(eulerAngles);
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		public void Rotate(Vector3 axis, float angle) => m_lr = m_lr * Quaternion.AngleAxis(angle, axis);
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
