// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour). Nothing is drawn; objects, components and messages behave as the
// game's scripts rely on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // Gives the bare name, while Unity's ToString adds the type in brackets after the
            // name.
            return name;
        }

        /// <summary>
        /// Destroys at the end of the frame; null does nothing and a Transform is refused.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                go.transform.Root.gameObject.keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            return t;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a fresh tree from the prefab's layout, named "&lt;name&gt;(Clone)", runs Awake and
        /// OnEnable on it, and returns the same component on the clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (IsNull(source))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // Only a root built from a layout is accepted, whether it is a prefab from Resources
            // or a clone of one, and anything else throws; Unity can clone any object, including
            // ones made in code or placed in the scene.
            if (source.layout == null)
            {
                throw new NotSupportedException("Only prefabs loaded from Resources can be instantiated: " + source.name);
            }
            GameObject clone = source.layout.Build();
            clone.name = source.name + "(Clone)";
            Engine.Activate(clone);
            if (original is GameObject)
            {
                return clone as T;
            }
            int index = source.components.IndexOf((Component)(Object)original);
            return (T)(Object)clone.components[index];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool template;
        internal bool keepOnLoad;
        internal Layout layout;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        internal GameObject(string name, bool rect, bool template)
        {
            this.name = name;
            this.template = template;
            Transform t = rect ? new RectTransform() : new Transform();
            t.go = this;
            components.Add(t);
            if (!template)
            {
                Engine.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// This is internal here, while Unity exposes activeInHierarchy publicly.
        /// </summary>
        internal bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentTransform;
                return active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Activation runs Awake (the first time) and OnEnable; deactivation runs OnDisable and
        /// stops the coroutines of the objects that go inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            Engine.Sync(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && !template)
            {
                Engine.AddBehaviour(behaviour);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                transform.Collect(found);
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first active object with this name, kept ones included; null when none.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                // This matches the whole name only. Unity's GameObject.Find also takes a path such
                // as "Parent/Child", which matches nothing here unless an object's name itself
                // holds the slash.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        internal override string GetName()
        {
            return go.name;
        }

        internal override void SetName(string value)
        {
            go.name = value;
        }

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        /// <summary>
        /// The object itself first, then its active children.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// Active objects only, the root included, in hierarchy order.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>
        /// True while OnEnable has run and OnDisable has not.
        /// </summary>
        internal bool enabledState;
        internal bool awoken;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Engine.Sync(go);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.done = true;
            }
            coroutines.Clear();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 position3 = Vector3.zero;
        private Vector3 scale3 = Vector3.one;
        private Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition
        {
            get { return position3; }
            set { position3 = value; }
        }

        public Vector3 localScale
        {
            get { return scale3; }
            set { scale3 = value; }
        }

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        internal Vector3 LossyScale
        {
            get
            {
                Vector3 parentScale = parentTransform == null ? Vector3.one : parentTransform.LossyScale;
                return new Vector3(parentScale.x * scale3.x, parentScale.y * scale3.y, parentScale.z * scale3.z);
            }
        }

        internal Quaternion Rotation
        {
            get { return parentTransform == null ? rotation : Quaternion.Multiply(parentTransform.Rotation, rotation); }
        }

        /// <summary>
        /// World position: the parents' positions, scales and rotations applied in turn.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return position3;
                }
                return parentTransform.TransformPoint(position3);
            }
            set
            {
                position3 = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
            }
        }

        public Vector3 forward
        {
            get { return Quaternion.Rotate(Rotation, new Vector3(0, 0, 1)); }
        }

        internal Vector3 TransformPoint(Vector3 local)
        {
            Vector3 scale = LossyScale;
            return Vector3.Add(position, Quaternion.Rotate(Rotation, new Vector3(local.x * scale.x, local.y * scale.y, local.z * scale.z)));
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 scale = LossyScale;
            Vector3 p = Quaternion.Rotate(Quaternion.Inverse(Rotation), world - position);
            return new Vector3(Divide(p.x, scale.x, position3.x), Divide(p.y, scale.y, position3.y), Divide(p.z, scale.z, position3.z));
        }

        private static float Divide(float value, float by, float fallback)
        {
            return by == 0 ? fallback : value / by;
        }

        internal Transform Root
        {
            get { return parentTransform == null ? this : parentTransform.Root; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Keeps the world position and scale, as Unity's parent setter does.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (p == parentTransform)
            {
                return;
            }
            Vector3 worldPosition = position;
            Vector3 worldScale = LossyScale;
            Quaternion worldRotation = Rotation;
            Detach();
            parentTransform = p;
            if (p == null)
            {
                Engine.AddRoot(gameObject);
            }
            else
            {
                p.children.Add(this);
            }
            // Template nodes keep their local position, rotation and scale untouched. In Unity,
            // SetParent(p) always keeps the world values.
            if (!gameObject.template)
            {
                Vector3 parentScale = p == null ? Vector3.one : p.LossyScale;
                rotation = p == null ? worldRotation : Quaternion.Multiply(Quaternion.Inverse(p.Rotation), worldRotation);
                scale3 = new Vector3(Divide(worldScale.x, parentScale.x, scale3.x), Divide(worldScale.y, parentScale.y, scale3.y), Divide(worldScale.z, parentScale.z, scale3.z));
                position = worldPosition;
                Engine.Sync(gameObject);
            }
        }

        internal void Detach()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Engine.RemoveRoot(gameObject);
            }
            parentTransform = null;
        }

        /// <summary>
        /// Each segment of the path names a direct child; inactive children are found too.
        /// </summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string segment in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == segment)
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

        public void SetAsFirstSibling()
        {
            // On a root object nothing moves, while Unity reorders root objects within the scene.
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Insert(0, this);
            }
        }

        public void SetAsLastSibling()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }

        internal void Collect<T>(List<T> found)
        {
            if (!gameObject.active)
            {
                return;
            }
            foreach (Component c in gameObject.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in children)
            {
                child.Collect(found);
            }
        }
    }

    public class RectTransform : Transform
    {
        private Vector2 size;

        /// <summary>
        /// With centred anchors, the anchored position is the local position's x and y.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }
    }
}
