// A stand-in of Unity's engine for running the UI scripts outside Unity: GameObject, its
// components, activation, waking (Awake) and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        readonly List<Component> m_Components = new List<Component>();
        bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Components that have not woken yet get Awake once the object is active in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            // Unity also calls OnEnable or OnDisable when the active state changes; this stub only
            // sets the flag and wakes.
            m_Active = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Unlike Unity, which also adds the classes named by RequireComponent and calls
            // OnEnable, this adds just the one component and runs at most Awake.
            Component component = Attach((Component)Activator.CreateInstance(componentType));
            Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                    return component;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component component in m_Components)
            {
                if (component is T)
                    list.Add((T)(object)component);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Calls methodName on every component that has it, when the object is active.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;

            // Unlike Unity, whose default logs an error when no component has the method, this
            // stub then does nothing.
            foreach (Component component in m_Components.ToArray())
            {
                if (!component.m_Destroyed)
                    Send(component, methodName, value);
            }
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            SendMessage(methodName, value);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.BroadcastMessage(methodName, value);
        }

        /// <summary>
        /// Finds the method on the component's class or a base class, public or not, and calls it
        /// with value when it takes one parameter. As in Unity, an exception is logged.
        /// </summary>
        static void Send(Component target, string methodName, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = method.GetParameters().Length;
                    if (method.Name != methodName || count > 1)
                        continue;

                    try
                    {
                        method.Invoke(target, count == 1 ? new object[] { value } : null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return;
                }
            }
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            m_Components.Add(component);
            return component;
        }

        /// <summary>
        /// As in Unity, Awake runs when the object is active in the hierarchy, in play mode or for
        /// a class with [ExecuteInEditMode].
        /// </summary>
        void Wake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour.m_Awoken || !activeInHierarchy)
                return;
            if (!Application.isPlaying && !behaviour.GetType().IsDefined(typeof(ExecuteInEditMode), true))
                return;

            behaviour.m_Awoken = true;
            Send(behaviour, "Awake", null);
        }

        internal void Wake()
        {
            if (!activeInHierarchy)
                return;

            foreach (Component component in m_Components.ToArray())
                Wake(component);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }

        internal GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.m_Active = m_Active;
            copy.transform.localPosition = transform.localPosition;
            copies[this] = copy;
            copies[transform] = copy.transform;

            foreach (Component component in m_Components)
            {
                if (!(component is Transform))
                    copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copies).transform.parent = copy.transform;
            return copy;
        }

        internal void RemoveComponent(Component component)
        {
            if (component is MonoBehaviour)
                Send(component, "OnDestroy", null);
            m_Components.Remove(component);
            component.m_Destroyed = true;
        }

        internal void Destroy()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Destroy();
            foreach (Component component in m_Components.ToArray())
                RemoveComponent(component);
            transform.parent = null;
            m_Destroyed = true;
        }
    }
}
