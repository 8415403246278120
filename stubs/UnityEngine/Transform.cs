// Stand-in for Unity's Transform: parent and children, local position/scale/rotation, and the world position
// made from the parents' positions and scales (rotation is kept but not applied to positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
		/// <summary>
		/// World rotation here is only the local rotation, so the parents' rotations are ignored,
		/// unlike Unity, where rotation combines the rotations of every parent.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set { localPosition = m_Parent == null ? value : Vector3.Divide(value - m_Parent.position, m_Parent.lossyScale); }
		}

		/// <summary>Unity keeps the world position and scale when the parent changes.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			// Only position and scale are carried over and the local rotation stays as it was,
			// whereas Unity also keeps the world rotation.
			set
			{
				if (m_Parent == value) return;
				Vector3 world = position, scale = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = world;
				localScale = value == null ? scale : Vector3.Divide(scale, value.lossyScale);
				bool nowActive = gameObject.activeInHierarchy;
				if (wasActive != nowActive) Engine.ActivationChanged(gameObject, nowActive);
			}
		}
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		/// <summary>Finds a child by name or by a path "a/b", inactive children included.</summary>
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children) if (c.name == part && !c.m_Destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform Find(string name) { return FindChild(name); }
		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.m_Parent) if (t == other) return true;
			return false;
		}
	}
}
