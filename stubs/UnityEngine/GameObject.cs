// Stands in for the Unity engine: UnityEngine.GameObject (components, active state, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal RectTransform rectTransform;
        bool active = true;
        // The scene a root object belongs to; null for an asset (a prefab) that is not in any scene.
        internal string sceneName;
        // A blank placeholder for missing art: answers Find and GetComponent<T> by making what is asked for.
        internal bool placeholder;
        // For a placeholder: the asset path it was loaded from (EngineHost.DefineAsset names its parts).
        internal string assetPath;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, EngineHost.activeScene) { }

        internal GameObject(string name, string scene)
        {
            this.name = name;
            // Every object here gets a RectTransform, where Unity gives a new object a plain
            // Transform.
            rectTransform = new RectTransform();
            rectTransform.gameObject = this;
            components.Add(rectTransform);
            if (scene != null) EngineHost.AddRoot(this, scene);
        }

        public Transform transform => rectTransform;

        public GameObject gameObject => this;

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = rectTransform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        internal GameObject root => rectTransform.root.gameObject;

        // In a loaded scene and active: the engine sends its messages.
        internal bool live => !destroyed && activeInHierarchy && root.sceneName != null;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            RefreshActive();
        }

        // Sends Awake/OnEnable/OnDisable to the subtree after its active state or scene changed.
        internal void RefreshActive()
        {
            if (destroyed) return;
            bool isLive = live;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !c.destroyed) b.UpdateLive(isLive);
            foreach (Transform child in rectTransform.children.ToArray())
                child.gameObject.RefreshActive();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return rectTransform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) b.UpdateLive(live);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // The art's own parts (engine components, the framework's widgets); the game's scripts it adds itself.
            if (placeholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type)
                && type.Assembly.GetName().Name != "GameLogic")
            {
                // Unity's GetComponent never adds a component, but here a placeholder makes the
                // one asked for and keeps it.
                Component made = AddComponent(type);
                if (made is UI.Toggle toggle)
                {
                    if (EngineHost.IsOn(ArtPath())) toggle.m_IsOn = true;
                    if (EngineHost.IsGroup(transform.parent?.gameObject.ArtPath())) toggle.group = transform.parent.GetComponent<UI.ToggleGroup>();
                }
                return made;
            }
            return null;
        }

        // Where a placeholder stands in the art it was loaded from ("createroom/mode/jiabei"), or in its scene
        // ("room/UI/Canvas/ReadyPanel").
        internal string ArtPath()
        {
            string path = "";
            Transform t = transform;
            for (; t != null && t.gameObject.assetPath == null; t = t.parent) path = "/" + t.gameObject.name + path;
            if (t == null) return root.sceneName == null ? null : root.sceneName + path;
            return t.gameObject.assetPath + path;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in rectTransform.children)
                child.gameObject.CollectInChildren(found, includeInactive);
        }

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    received |= EngineHost.CallMessage(mb, methodName, value, 1);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.name != parts[0]) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(name.Trim('/').Substring(parts[0].Length + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // A deep copy of this object tree (not yet in a scene); map takes each original object and component to its copy.
        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(name, null);
            clone.active = active;
            clone.tag = tag;
            clone.layer = layer;
            clone.placeholder = placeholder;
            clone.assetPath = assetPath;
            rectTransform.CopyTo(clone.rectTransform);
            map[this] = clone;
            map[rectTransform] = clone.rectTransform;
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = clone;
                if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
                clone.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in rectTransform.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = child.gameObject.CloneTree(map);
                cc.rectTransform.parentT = clone.rectTransform;
                clone.rectTransform.children.Add(cc.rectTransform);
            }
            return clone;
        }
    }
}
