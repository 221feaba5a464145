// Stand-in for the Unity engine's Transform: local position, rotation and scale under a parent, the
// world values derived from them, the child list and the usual move / turn / look helpers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// Setting the parent keeps the world position, rotation and (roughly) scale; an object moved under
		/// a prefab leaves the scene, one moved under a scene object joins it.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform || value == this)
				{
					return;
				}
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = pos;
				rotation = rot;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
				if (value != null && value.gameObject.inScene != gameObject.inScene)
				{
					Engine.SetInScene(gameObject, value.gameObject.inScene);
				}
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		/// <summary>
		/// Enumerates a copy of the children, so reparenting them inside a foreach still visits
		/// each one. In Unity the loop walks the live list and skips children moved out during it.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// The descendant at the path ("Child" or "Child/Grandchild"), active or not, or null.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.name == part && !child.destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
			{
				if (t == parent)
				{
					return true;
				}
			}
			return false;
		}

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// Moves along the object's own axes.
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

		/// Turns about the object's own axes.
		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f)
			{
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}

		internal void CopyLocal(Transform from, bool world)
		{
			localPos = world ? from.position : from.localPos;
			localRot = world ? from.rotation : from.localRot;
			localScl = world ? from.lossyScale : from.localScl;
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
	}
}
