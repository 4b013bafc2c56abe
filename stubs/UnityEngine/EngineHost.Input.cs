// Stands in for the Unity engine's player: the touch screen and keyboard. The host presses, moves and releases one
// pointer on objects and presses keys; the UI events go out like the EventSystem's: each to the first object from
// the one under the pointer up its parents that has a handler for it, to every enabled handler on that object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        const int DragSteps = 5;

        static PointerEventData pointerData;
        static GameObject pointerPress, pointerDrag;
        static bool dragging, eligibleForClick;
        static readonly List<GameObject> hovered = new List<GameObject>();

        internal static void ClearPointer()
        {
            pointerData = null;
            pointerPress = pointerDrag = null;
            dragging = eligibleForClick = false;
            hovered.Clear();
        }

        // Press and release on the object, one frame each.
        public static void Click(GameObject go)
        {
            PointerDown(go);
            Frame();
            PointerUp(go);
            Frame();
        }

        public static void Click(string path)
        {
            Click(FindForInput(path));
        }

        // Puts the pointer on the object (at its screen position) and presses it: enter, down and
        // initialize-potential-drag go out now, Input.GetMouseButtonDown(0) is true in the next frame.
        public static void PointerDown(GameObject go)
        {
            if (go == null) throw new ArgumentNullException(nameof(go), "PointerDown: the object is missing or destroyed.");
            StartNew(); // the press is read in a frame, after the Start of what the last frame made (as the player sees it)
            Vector3 p = go.transform.position;
            Input.pointer = new Vector3(p.x, p.y, 0f);
            Input.pointerOn = go;
            Input.Press();
            pointerData = new PointerEventData { button = PointerEventData.InputButton.Left, position = Input.pointer };
            foreach (GameObject h in Chain(go))
                if (!hovered.Contains(h))
                {
                    hovered.Add(h);
                    Execute<IPointerEnterHandler>(h, x => x.OnPointerEnter(pointerData));
                }
            eligibleForClick = true;
            dragging = false;
            pointerPress = ExecuteHierarchy<IPointerDownHandler>(go, x => x.OnPointerDown(pointerData)) ?? Handler<IPointerClickHandler>(go);
            pointerDrag = Handler<IDragHandler>(go);
            if (pointerDrag != null) Execute<IInitializePotentialDragHandler>(pointerDrag, x => x.OnInitializePotentialDrag(pointerData));
        }

        // Releases the pointer over the object: up goes to the pressed object, a click if the press is still there
        // and the object's click handler is the pressed one, end-drag after a drag, then the pointer leaves
        // (exit) as a finger does. Input.GetMouseButtonUp(0) is true in the next frame.
        public static void PointerUp(GameObject go)
        {
            if (go != Input.pointerOn)
            {
                Vector3 p = go.transform.position;
                Input.pointer = new Vector3(p.x, p.y, 0f);
                Input.pointerOn = go;
            }
            Input.Release();
            PointerEventData data = pointerData ?? new PointerEventData { button = PointerEventData.InputButton.Left };
            data.position = Input.pointer;
            if (pointerPress != null) Execute<IPointerUpHandler>(pointerPress, x => x.OnPointerUp(data));
            if (pointerPress != null && eligibleForClick && pointerPress == Handler<IPointerClickHandler>(go))
                Execute<IPointerClickHandler>(pointerPress, x => x.OnPointerClick(data));
            if (pointerDrag != null && dragging) Execute<IEndDragHandler>(pointerDrag, x => x.OnEndDrag(data));
            foreach (GameObject h in hovered.ToArray()) Execute<IPointerExitHandler>(h, x => x.OnPointerExit(data));
            ClearPointer();
        }

        // Presses the object, moves the pointer by (dx, dy) screen pixels over a few frames (begin-drag on the first
        // move, then a drag event each move) and releases it there.
        public static void Drag(GameObject go, float dx, float dy)
        {
            PointerDown(go);
            Frame();
            Vector3 start = Input.pointer;
            for (int i = 1; i <= DragSteps; i++)
            {
                MovePointer(start + new Vector3(dx * i / DragSteps, dy * i / DragSteps, 0f));
                Frame();
            }
            PointerUp(go);
            Frame();
        }

        static void MovePointer(Vector3 pos)
        {
            Input.pointer = pos;
            pointerData.position = pos;
            if (pointerDrag == null) return;
            if (!dragging)
            {
                Execute<IBeginDragHandler>(pointerDrag, x => x.OnBeginDrag(pointerData));
                dragging = true;
            }
            // A drag taken by another object than the pressed one ends the press: no click follows.
            if (pointerPress != pointerDrag)
            {
                if (pointerPress != null) Execute<IPointerUpHandler>(pointerPress, x => x.OnPointerUp(pointerData));
                eligibleForClick = false;
                pointerPress = null;
            }
            Execute<IDragHandler>(pointerDrag, x => x.OnDrag(pointerData));
        }

        // Input.GetKeyDown(key) is true in the next frame, Input.GetKeyUp(key) in the frame after.
        public static void Key(KeyCode key)
        {
            Input.Key(key);
        }

        // Sets the text of the InputField on the object at the path (on a Dropdown: picks the option of that index; on a
        // Slider: sets its value, as a drag of its handle ends).
        public static void Type(string path, string text)
        {
            GameObject go = FindForInput(path);
            Dropdown[] dropdowns = go.GetComponents<Dropdown>();
            if (dropdowns.Length > 0) { dropdowns[0].value = int.Parse(text); return; }
            Slider[] sliders = go.GetComponents<Slider>();
            if (sliders.Length > 0) { sliders[0].value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture); return; }
            InputField field = go.GetComponent<InputField>();
            if (field == null) throw new InvalidOperationException("Type: the object at '" + path + "' has no InputField.");
            field.text = text;
        }

        /// <summary>The active object at the path, among those that exist (a placeholder makes none); where a part is
        /// "NAME#N", the N-th (from 1) of the active objects of that name at that place, in tree order
        /// ("Content/item(Clone)#2/button").</summary>
        public static GameObject FindForInput(string path)
        {
            GameObject go = FindNth(path);
            if (go == null) throw new InvalidOperationException("No active object at '" + path + "'.");
            return go;
        }

        static GameObject FindNth(string path)
        {
            GameObject go = null;
            List<GameObject> at = LiveObjects();
            foreach (string part in path.Trim('/').Split('/'))
            {
                int mark = part.LastIndexOf('#');
                int n = mark > 0 && int.TryParse(part.Substring(mark + 1), out int k) ? k : 0;
                string name = n > 0 ? part.Substring(0, mark) : part;
                go = at.Where(o => o.name == name).Skip(Math.Max(n, 1) - 1).FirstOrDefault();
                if (go == null) return null;
                at = go.transform.children.Select(c => c.gameObject).Where(o => o.activeInHierarchy).ToList();
            }
            return go;
        }

        // The object and its parents, while active.
        static List<GameObject> Chain(GameObject go)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = go == null ? null : go.transform; t != null && t.gameObject.activeInHierarchy; t = t.parent) chain.Add(t.gameObject);
            return chain;
        }

        static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            List<T> found = new List<T>();
            if (go == null || !go.activeInHierarchy) return found;
            foreach (Component c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.enabled)) found.Add(h);
            return found;
        }

        static GameObject Handler<T>(GameObject go) where T : class, IEventSystemHandler
        {
            foreach (GameObject g in Chain(go))
                if (Handlers<T>(g).Count > 0) return g;
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            foreach (T h in Handlers<T>(go)) call(h);
        }

        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            GameObject target = Handler<T>(go);
            if (target != null) Execute(target, call);
            return target;
        }
    }
}
