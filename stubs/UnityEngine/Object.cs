// Stand-in for the game engine's object model (Object, GameObject, Component, Transform, behaviours).
// The engine itself is not available here; this lets the scripts run the way the engine runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : ReferenceEquals(other, null) && m_Destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Copy(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Copy(original, parent);
        }

        /// <summary>
        /// Done at the end of the frame, children too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.s_PendingDestroy.Add(obj);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_Components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Asset;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            Engine.s_Objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_Active == value)
            {
                return;
            }
            m_Active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type);
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_Components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Self first, then the children depth first, active or not.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // The search goes into inactive children too, unlike Unity, whose
            // GetComponentInChildren without includeInactive returns a component only from an
            // active object.
            T c = GetComponent<T>();
            if (c != null)
            {
                return c;
            }
            foreach (Transform child in transform)
            {
                c = child.gameObject.GetComponentInChildren<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// A name or an a/b/c path, among all scene objects, active or not.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            // Inactive objects match as well, unlike Unity, whose GameObject.Find returns only
            // active objects.
            foreach (GameObject go in Engine.SceneObjects())
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!name.StartsWith("/") || t == null))
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Inactive objects are returned too, and a tag nobody uses just gives null, unlike
            // Unity, which returns only active objects and throws for a tag that is not defined in
            // the project.
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag);
        }

        /// <summary>
        /// Calls the method on every behaviour of this object that has it, as animation events and
        /// UI-wired calls do; a text argument is converted to the parameter's type.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                received |= Engine.Send(b, methodName, value);
            }
            if (!received)
            {
                // A missing receiver is only a warning here, whereas Unity's default
                // RequireReceiver option logs it as an error.
                Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_Live;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine, null);
        }

        public void StartCoroutine(string methodName)
        {
            var method = Engine.FindMethod(GetType(), methodName, 0);
            Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        /// <summary>
        /// Stops the coroutines started by this name, as the engine does.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Engine.s_Routines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.name == methodName);
        }
    }

    /// <summary>
    /// Position only: world position is the parent's plus the local one; no rotation or scale.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_EulerAngles;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as the engine does.
        /// </summary>
        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Refresh(gameObject);
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public void Rotate(Vector3 eulerAngles)
        {
            m_EulerAngles = m_EulerAngles + eulerAngles;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToList().GetEnumerator();
        }
    }
}
