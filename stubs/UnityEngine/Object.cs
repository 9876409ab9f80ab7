// A stand-in of Unity's engine for running the UI scripts outside Unity: the base of every engine
// object, with Unity's null test for destroyed objects, Instantiate and DestroyImmediate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (!IsAlive(a) || !IsAlive(b))
                return !IsAlive(a) && !IsAlive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return IsAlive(o); }
        public override bool Equals(object other) { return this == (other as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// A GameObject is copied with its children and its components' serialized field values;
        /// references into the copied hierarchy point at the copies. For a Component the whole
        /// GameObject is copied and the copy's matching component returned.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (ReferenceEquals(source, null))
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = source.CopyTree(copies);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                CopyFields(pair.Key as Component, pair.Value, copies);
            clone.Wake();
            return component != null ? copies[component] : clone;
        }

        static void CopyFields(Component from, Object to, Dictionary<Object, Object> copies)
        {
            if (from == null || from is Transform)
                return;

            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                        continue;

                    object value = field.GetValue(from);
                    Object copy;
                    if (value is Object && copies.TryGetValue((Object)value, out copy))
                        value = copy;
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>
        /// A Component is removed from its GameObject; a GameObject is removed from its parent with
        /// its components and children. Each destroyed MonoBehaviour gets OnDestroy.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
                return;

            if (obj is GameObject)
                ((GameObject)obj).Destroy();
            else if (obj is Component)
                ((Component)obj).gameObject.RemoveComponent((Component)obj);
            else
                obj.m_Destroyed = true;
        }
    }
}
