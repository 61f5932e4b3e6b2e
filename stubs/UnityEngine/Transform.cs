// Stand-in for UnityEngine.Transform: position, rotation and scale of an object, and the parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World values compose simply: position = parent.position + parent.rotation * (parent.lossyScale * localPosition).
	/// </summary>
	public partial class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		internal Transform()
		{
		}

		public virtual Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 TransformPoint(Vector3 inPoint)
		{
			return position + rotation * Vector3.Scale(lossyScale, inPoint);
		}

		public Vector3 InverseTransformPoint(Vector3 inPoint)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (inPoint - position);
			Vector3 scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}

		private static float Divide(float inValue, float inScale)
		{
			return inScale == 0 ? 0 : inValue / inScale;
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(float inX, float inY, float inZ)
		{
			Translate(new Vector3(inX, inY, inZ));
		}

		public void Translate(Vector3 inTranslation)
		{
			position = position + rotation * inTranslation;
		}

		public Transform parent
		{
			get { return _parent; }
		}

		public void SetParent(Transform inParent)
		{
			SetParent(inParent, true);
		}

		/// <summary>
		/// A change of activeInHierarchy calls OnEnable/OnDisable on the moved objects.
		/// </summary>
		public void SetParent(Transform inParent, bool inWorldPositionStays)
		{
			if (inParent == _parent)
			{
				return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = _gameObject.activeInHierarchy;

			Attach(inParent);

			if (inWorldPositionStays)
			{
				rotation = worldRotation;
				Vector3 parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
				position = worldPosition;
			}
			if (_gameObject._live && wasActive != _gameObject.activeInHierarchy)
			{
				EngineLoop.ActiveChanged(_gameObject, !wasActive);
			}
		}

		/// <summary>
		/// Links this transform under inParent (last sibling), keeping local values.
		/// </summary>
		internal void Attach(Transform inParent)
		{
			_parent?._children.Remove(this);
			_parent = inParent;
			inParent?._children.Add(this);
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int inIndex)
		{
			return _children[inIndex];
		}

		/// <summary>
		/// A child by name, or a descendant by path "a/b"; inactive ones too.
		/// </summary>
		public Transform Find(string inName)
		{
			Transform current = this;
			foreach (string part in inName.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current._children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public void SetSiblingIndex(int inIndex)
		{
			// A root transform is left unchanged here; Unity reorders root objects in the scene.
			if (_parent == null)
			{
				return;
			}
			_parent._children.Remove(this);
			_parent._children.Insert(Mathf.Clamp(inIndex, 0, _parent._children.Count), this);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}
	}
}
