// Stands in for the Unity engine: UnityEngine.Transform and RectTransform (hierarchy, sibling order, local/world maths).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null) t = t.parentT;
                return t;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Enumerates a snapshot, so children added or removed inside the loop don't change what is
        /// visited, while Unity's enumerator reads childCount and GetChild live on each step.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
        }

        /// <summary>
        /// Scales per axis before rotating, so a child rotated under a non-uniformly scaled parent
        /// gets no skew, unlike Unity's chain of local-to-world matrices.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Translate(Vector3 translation) => localPos += parentT == null ? rotation * translation
            : parentT.InverseTransformPoint(position + rotation * translation) - localPos;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);

        /// <summary>
        /// The vector times angle is used as Euler angles, while Unity turns angle degrees about
        /// the axis itself; they agree only for a unit axis along x, y or z.
        /// </summary>
        public void Rotate(Vector3 eulers, float angle) => Rotate(eulers.x * angle, eulers.y * angle, eulers.z * angle);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT && p != null) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            string scene = root.gameObject.sceneName;
            if (parentT != null) parentT.children.Remove(this);
            else EngineHost.roots.Remove(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (scene != null) EngineHost.AddRoot(gameObject, scene);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            gameObject.RefreshActive();
        }

        public void SetAsFirstSibling() => MoveSibling(0);

        public void SetAsLastSibling() => MoveSibling(int.MaxValue);

        void MoveSibling(int index)
        {
            List<Transform> list = parentT != null ? parentT.children : null;
            if (list == null)
            {
                EngineHost.roots.Remove(gameObject);
                EngineHost.roots.Insert(index == 0 ? 0 : EngineHost.roots.Count, gameObject);
                return;
            }
            list.Remove(this);
            list.Insert(index == 0 ? 0 : list.Count, this);
        }

        // Finds a child by a relative path ("a/b"), inactive children included. A placeholder makes what is missing.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.name == part && !c.gameObject.destroyed) { next = c; break; }
                if (next == null && t.gameObject.placeholder)
                {
                    GameObject made = new GameObject(part, null);
                    made.placeholder = true;
                    made.rectTransform.parentT = t;
                    t.children.Add(made.rectTransform);
                    next = made.rectTransform;
                    if (EngineHost.IsHidden(made.ArtPath())) made.SetActive(false);
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        internal virtual void CopyTo(Transform other)
        {
            other.localPos = localPos;
            other.localRot = localRot;
            other.localScl = localScl;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        /// <summary>
        /// Equated with localPosition here; in Unity anchoredPosition is measured from the anchor
        /// reference point, so they agree only when that point lies at the parent's pivot, as with
        /// centred anchors under a centred parent.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y); }
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += new Vector2(d.x * (1 - pivot.x), d.y * (1 - pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + new Vector2(sizeDelta.x * (1 - pivot.x), sizeDelta.y * (1 - pivot.y)); }
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += new Vector2(d.x * pivot.x, d.y * pivot.y);
            }
        }

        // The size: sizeDelta plus the part of the parent's size that lies between the anchors.
        public Rect rect
        {
            get
            {
                Vector2 ps = parentT is RectTransform p ? new Vector2(p.rect.width, p.rect.height) : new Vector2(Screen.width, Screen.height);
                float w = sizeDelta.x + ps.x * (anchorMax.x - anchorMin.x), h = sizeDelta.y + ps.y * (anchorMax.y - anchorMin.y);
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        internal override void CopyTo(Transform other)
        {
            base.CopyTo(other);
            RectTransform r = (RectTransform)other;
            r.anchorMin = anchorMin;
            r.anchorMax = anchorMax;
            r.pivot = pivot;
            r.sizeDelta = sizeDelta;
        }
    }
}
