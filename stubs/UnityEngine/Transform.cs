// Stand-in for the Unity engine's Transform: world = parent's position + parent's rotation x local;
// scale does not compose. Only the members that src/, the example and the tests call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[System.NonSerialized] Transform _parent;
		[System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public int childCount { get { return children.Count; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				Vector3 p = position;
				Quaternion r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				Engine.ActiveChanged(gameObject, was);
			}
		}

		public Vector3 position
		{
			get { return _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }
	}
}
