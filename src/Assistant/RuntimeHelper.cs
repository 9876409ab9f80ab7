/*
 * Reflection helpers over the assemblies loaded in the current AppDomain. The assembly list and
 * the combined type list are each filled on first use and kept, so assemblies loaded after that
 * are not seen. Name lookups resolve a class name to an assembly and then to a type or a new
 * instance. Create and clone helpers route ScriptableObject and other UnityEngine.Object types to
 * Unity's own factories. The remaining members find and call methods, fields and properties by
 * name, or find every subclass of a type and call one of its static methods after checking
 * argument types.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Assistant
{
    internal static class RuntimeHelper
    {
        /// <summary>
        /// Filled by the assemblies getter and then reused; nothing resets it.
        /// </summary>
        private static Assembly[] ms_Assemblies = null;
        private static Type[] ms_Types = null;
        
        public static Assembly[] assemblies
        {
            get
            {
                if (ms_Assemblies == null)
                {
                    ms_Assemblies = AppDomain.CurrentDomain.GetAssemblies();
                }
                return ms_Assemblies;
            }
        }

        /// <summary>
        /// Concatenates GetTypes() of every cached assembly once, in assembly order.
        /// </summary>
        public static Type[] types
        {
            get
            {
                if (ms_Types != null)
                {
                    return ms_Types;
                }

                List<Type> list = new List<Type>();
                foreach (Assembly t in assemblies)
                {
                    list.AddRange(t.GetTypes());
                }
                ms_Types = list.ToArray();
                return ms_Types;
            }
        }

        /// <summary>
        /// Tries three sources in turn and stops at the first non-null result: the assembly picked
        /// by GetAssembly, then the executing assembly, then every cached assembly. CreateInstance
        /// is called with ignoreCase true, so the later steps can match a name that differs only in
        /// letter case, even though GetAssembly itself matches case exactly.
        /// </summary>
        public static object Instance(string className)
        {
            Assembly assembly = GetAssembly(className);
            object obj = assembly == null ? null : assembly.CreateInstance(className, true);
            if (obj != null)
            {
                return obj;
            }

            assembly = Assembly.GetExecutingAssembly();
            obj = assembly.CreateInstance(className, true);
            if (obj != null)
            {
                return obj;
            }

            foreach (Assembly t in assemblies)
            {
                obj = t.CreateInstance(className, true);
                if (obj != null)
                {
                    return obj;
                }
            }
            return null;
        }

        //指定命名空间、类名得到一个程序集
        public static Assembly GetAssembly(string className)
        {
            // An empty name returns null at once, without scanning any assembly.
            if (className == string.Empty)
                return null;

            // For a dotted name, an assembly whose simple name is the first segment wins if it
            // defines the type; otherwise the first assembly that defines it is returned.
            string[] names = className.Split('.');
            if (names.Length == 1)
            {
                foreach (Assembly t in assemblies)
                {
                    if (t.GetType(className) != null)
                    {
                        return t;
                    }
                }
                return null;
            }

            // For "Assistant.RuntimeHelper", the assembly whose simple name is "Assistant" is
            // tried first, and only if it defines that exact full name.
            string assemblyName = names[0];
            foreach (Assembly t in assemblies)
            {
                AssemblyName name = t.GetName();
                if (name.Name == assemblyName && t.GetType(className) != null)
                {
                    return t;
                }
            }
            // Returns null when no cached assembly defines the name.
            return Array.Find(assemblies, t => t.GetType(className) != null);
        }

        /// <summary>
        /// Needs the full, case-exact type name; returns null when no cached assembly defines it.
        /// </summary>
        public static Type GetType(string className)
        {
            Assembly assembly = GetAssembly(className);
            if (assembly == null)
                return null;
            return assembly.GetType(className);
        }

        /// <summary>
        /// Searches only the assembly that declares sampleType.
        /// </summary>
        public static Type GetType(Type sampleType, string className)
        {
            return Assembly.GetAssembly(sampleType).GetType(className);
        }

        /// <summary>
        /// The executing assembly is the one that contains this helper.
        /// </summary>
        public static Type GetCurrentAssemblyType(string className)
        {
            return Assembly.GetExecutingAssembly().GetType(className);
        }

        /// <summary>
        /// ScriptableObject subclasses go through ScriptableObject.CreateInstance because Unity
        /// creates them itself; any other type goes through Activator, which needs a parameterless
        /// constructor.
        /// </summary>
        public static object CreateInstance(Type type)
        {
            if (type.IsSubclassOf(typeof(ScriptableObject)))
            {
                return ScriptableObject.CreateInstance(type);
            }
            else
            {
                return Activator.CreateInstance(type);
            }
        }

        /// <summary>
        /// Unlike the non-generic overload, other UnityEngine.Object types such as components are
        /// refused: the exception is logged and null is returned.
        /// </summary>
        public static T CreateInstance<T>() where T : class, new()
        {
            Type type = typeof(T);
            if (type.IsSubclassOf(typeof(ScriptableObject)))
            {
                return ScriptableObject.CreateInstance(type) as T;
            }
            else if (type.IsSubclassOf(typeof(UnityEngine.Object)))
            {
                Debug.LogException(new NotSupportedException("UnityEngine.Object not support create instance."));
                return null;
            }
            else
            {
                return Activator.CreateInstance(type) as T;
            }
        }

        /// <summary>
        /// Makes a shallow copy: each field value is assigned across, so reference fields end up
        /// shared between source and copy. Fields marked NonSerialized keep the value the new
        /// instance's constructor gave them.
        /// </summary>
        public static object CloneInstance(object src)
        {
            if (src == null)
                return null;

            object obj = null;
            Type type = src.GetType();

            if (type.IsSubclassOf(typeof(ScriptableObject)))
            {
                // Nothing is created here, so obj stays null and the null check below returns
                // null.
                Debug.LogException(new NotSupportedException("ScriptableObject not support clone instance."));
            }
            else if (type.IsSubclassOf(typeof(UnityEngine.Object)))
            {
                return UnityEngine.Object.Instantiate(src as UnityEngine.Object);
            }
            else
            {
                obj = Activator.CreateInstance(type);
            }

            if (obj == null)
                return null;

            // GetFields with these flags does not return private fields declared in base classes,
            // so those keep the constructor's values.
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (FieldInfo field in fields)
            {
                if (field.IsNotSerialized)
                    continue;

                field.SetValue(obj, field.GetValue(src));
            }

            return obj;
        }

        public static MethodInfo[] GetMethodInfos(Type type, string methodName)
        {
            // A paramCount of -1 means any parameter count.
            return GetMethodInfos(type, methodName, -1);
        }

        public static MethodInfo[] GetMethodInfos(Type type, string methodName, int paramCount)
        {
            List<MethodInfo> list = new List<MethodInfo>();
            // Only instance members are searched, so static methods with this name are not
            // returned. Every overload is returned.
            MemberInfo[] members = type.GetMember(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

            if (members.Length == 0)
                return list.ToArray();

            for (int i = 0; i < members.Length; i++)
            {
                MemberInfo member = members[i];
                // GetMember can also return fields or properties with the same name; they are
                // skipped.
                if (member.MemberType != MemberTypes.Method)
                    continue;

                MethodInfo info = member as MethodInfo;
                if (info == null)
                    continue;

                if (paramCount == -1 ||
                    info.GetParameters().Length == paramCount)
                {
                    list.Add(info);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Collects matches from each component's runtime type into one flat array. The result does
        /// not record which component a method came from, and two components of the same type add
        /// the same methods twice.
        /// </summary>
        public static MethodInfo[] GetMethodInfos(Component[] components, string methodName, int paramCount)
        {
            List<MethodInfo> list = new List<MethodInfo>();
            for (int i = 0; i < components.Length; i++)
            {
                Component comp = components[i];

                MethodInfo[] infos = GetMethodInfos(comp.GetType(), methodName, paramCount);
                if (infos.Length == 0)
                    continue;

                for (int j = 0; j < infos.Length; j++)
                {
                    MethodInfo info = infos[j];
                    if (paramCount == -1 ||
                        info.GetParameters().Length == paramCount)
                    {
                        list.Add(info);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException when the method is overloaded;
        /// the overload below takes parameter types instead. A null result means either no such
        /// method or a method that returned null or void.
        /// </summary>
        public static object Invoke(object obj, Type type, string method, params object[] objects)
        {
            MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (info == null)
                return null;
            return info.Invoke(obj, objects);
        }

        public static object Invoke(object obj, Type type, string method, Type[] types, params object[] objects)
        {
            MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, types, null);
            if (info == null)
                return null;
            return info.Invoke(obj, objects);
        }

        /// <summary>
        /// Only instance fields are found. Returns false when the field does not exist.
        /// </summary>
        public static bool FieldValue(object obj, string field, object val)
        {
            FieldInfo info = obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (info == null)
                return false;

            info.SetValue(obj, val);
            return true;
        }

        /// <summary>
        /// A null result cannot tell a missing field from a field that holds null.
        /// </summary>
        public static object FieldValue(object obj, string field)
        {
            FieldInfo info = obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (info == null)
                return null;
            return info.GetValue(obj);
        }

        /// <summary>
        /// The property is looked up on the given type, not on obj's type; pass a null obj for a
        /// static property.
        /// </summary>
        public static object PropertyValue(object obj, Type type, string prop)
        {
            PropertyInfo info = type.GetProperty(prop, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (info == null)
                return null;
            return info.GetValue(obj, null);
        }

        /// <summary>
        /// Scans every type of the cached assemblies, including indirect subclasses but not
        /// parentType itself. The static method must be declared on the subclass, because a static
        /// GetMethod without FlattenHierarchy does not return inherited static methods. Each method
        /// is recorded before it is invoked, so an exception thrown by one call stops the loop
        /// after the earlier calls have already run.
        /// </summary>
        public static List<MethodInfo> InvokeSubClassMethod(Type parentType, string staticMethod, params object[] args)
        {
            List<Type> subClasses = new List<Type>();

            foreach (Assembly assembly in assemblies)
            {
                Type[] ts = assembly.GetTypes();
                foreach (Type t in ts)
                {
                    if (t.IsSubclassOf(parentType))
                    {
                        subClasses.Add(t);
                    }
                }
            }

            List<MethodInfo> methodInfos = new List<MethodInfo>();
            foreach (Type type in subClasses)
            {
                MethodInfo mi = type.GetMethod(staticMethod, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (mi == null)
                    continue;

                if (!CheckArguments(mi, args))
                    continue;

                methodInfos.Add(mi);
                mi.Invoke(null, args);
            }
            return methodInfos;
        }

        public static bool IsList(Type type)
        {
            // True only for List<T>; other generic collections return false.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        public static bool IsArrayOrList(Type type)
        {
            return type.IsArray || IsList(type);
        }

        /// <summary>
        /// For example, int[] gives int, List&lt;string&gt; gives string, and any other type gives
        /// null.
        /// </summary>
        public static Type GetArrayOrListElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            else if (IsList(type))
            {
                return type.GetGenericArguments()[0];
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// Turns the actual arguments into their runtime types for CheckArgumentTypes.
		/// </summary>
		private static bool CheckArguments(MethodInfo method, object[] args)
		{
			Type[] types = new Type[args.Length];
			// A null argument has no type; it is left null and matches any reference parameter.
			for(int i = 0; i < args.Length; i++) types[i] = args[i] == null ? null : args[i].GetType();
			return CheckArgumentTypes(types, method);
		}
		
		/// <summary>
		/// Needs the same count, and at each position an exact type match; assignable types are not
		/// accepted. A mismatch logs a warning, and the method is then skipped rather than invoked.
		/// </summary>
		private static bool CheckArgumentTypes(Type[] types, MethodInfo method)
		{
			ParameterInfo[] parameters = method.GetParameters();
			if(types.Length != parameters.Length)
			{
				Debug.LogWarning("Parameter count did not match. Expected: " + types.Length + " Got: " + parameters.Length + " in " + method.DeclaringType + "." + method.Name);
				return false;
			}
			
			int i = 0;
			foreach(Type type in types)
			{
				ParameterInfo parameter = parameters[i];
				// For example, a string argument passed to an object parameter fails because
				// string is not object. A null argument passes for a string parameter but fails
				// for an int parameter.
				if(type == null ? parameter.ParameterType.IsValueType : type != parameter.ParameterType)
				{
					Debug.LogWarning("Parameter type mismatch at parameter " + i + ". Expected: " + type + " Got: " + parameter.ParameterType + " in " + method.DeclaringType + "." + method.Name);
					return false;
				}
				
				i++;
			}
			
			return true;
		}
    }
}
