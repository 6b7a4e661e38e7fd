// Stands in for UnityEngine.Transform: hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position { get => par == null ? lp : par.TransformPoint(lp); set => lp = par == null ? value : par.InverseTransformPoint(value); }
		public Quaternion rotation { get => par == null ? lr : par.rotation * lr; set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		public Vector3 TransformPoint(Vector3 p) { var v = lp + lr * Vector3.Scale(ls, p); return par == null ? v : par.TransformPoint(v); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(ls.x == 0 ? 0 : v.x / ls.x, ls.y == 0 ? 0 : v.y / ls.y, ls.z == 0 ? 0 : v.z / ls.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) => Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }

		public Transform parent { get => par; set => SetParent(value, true); }
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == (object)par) return;
			bool was = go.activeInHierarchy;
			Vector3 p = position, s = lossyScale; var r = rotation;
			par?.kids.Remove(this);
			par = parent;
			par?.kids.Add(this);
			if (worldPositionStays)
			{
				position = p; rotation = r;
				var q = par == null ? Vector3.one : par.lossyScale;
				ls = new Vector3(q.x == 0 ? s.x : s.x / q.x, q.y == 0 ? s.y : s.y / q.y, q.z == 0 ? s.z : s.z / q.z);
			}
			Engine.Changed(go, was);
		}

		public int childCount => kids.Count;
		/// <summary>
		/// An index outside 0 to childCount-1 throws ArgumentOutOfRangeException from the List
		/// here, unlike Unity, which throws a UnityException saying the transform child is out of
		/// bounds.
		/// </summary>
		public Transform GetChild(int index) => kids[index];
		public Transform root => par == null ? this : par.root;
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.par) if (t == (object)p) return true; return false; }
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				Transform hit = null;
				foreach (var k in t.kids) if (k.go.name == part) { hit = k; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}
}
