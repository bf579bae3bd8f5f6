// Stand-in for the Unity engine (UnityEngine): Transform with local and world position, rotation and scale,
// parent and children, finds by name and path, and enumeration over the children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps only local position, rotation and scale plus the parent and child links, and works out
	/// every world value on demand by walking up the parents (positions go through TransformPoint
	/// and InverseTransformPoint); the parent setter rewrites the local values so that the world
	/// pose stays the same.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		Vector3 _localPosition = Vector3.zero;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return null == (object)_parent ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = null == (object)_parent ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return null == (object)_parent ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = null == (object)_parent ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		/// <summary>World scale, ignoring skew from rotated parents.</summary>
		public Vector3 lossyScale
		{
			get { return null == (object)_parent ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (value == (object)_parent)
					return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				if (null != (object)_parent)
					_parent._children.Remove(this);
				_parent = value;
				if (null != (object)value)
					value._children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = null == (object)value ? Vector3.one : value.lossyScale;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		static float Div(float a, float b) { return 0 == b ? a : a / b; }

		/// <summary>
		/// root is internal in this stub, whereas Unity's Transform.root is public.
		/// </summary>
		internal Transform root
		{
			get
			{
				Transform t = this;
				while (null != (object)t._parent)
					t = t._parent;
				return t;
			}
		}

		public int childCount { get { return _children.Count; } }
		public int GetChildCount() { return _children.Count; }
		public Transform GetChild(int index) { return _children[index]; }
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		/// <summary>A child by name, or a descendant by path "a/b/c" (inactive ones too).</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t._children)
				{
					if (c.name == part && !c._destroyed)
					{
						next = c;
						break;
					}
				}
				if (null == (object)next)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return null == (object)_parent ? v : _parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = null == (object)_parent ? p : _parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(_localRotation) * (v - _localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>Rotates by Euler angles (degrees) about the local axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			_localRotation = _localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>Turns so that the local z axis points at worldPosition (y up).</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}
}
