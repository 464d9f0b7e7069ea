// Engine stand-in: finds a script's message methods by name (any visibility) and calls them, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        /// <summary>The method of that name on the script's class or its bases, taking no argument or one.</summary>
        public static MethodInfo Find(Type type, string name, bool withArgument)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + withArgument;
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && (count == 0 || (withArgument && count == 1)))
                    {
                        if (found == null || count == (withArgument ? 1 : 0))
                        {
                            found = m;
                        }
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls the named method if the script has it; its exception is logged, as Unity logs it.</summary>
        public static bool Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, value != null) ?? Find(target.GetType(), name, true);
            if (m == null)
            {
                return false;
            }
            Run(target, m, value);
            return true;
        }

        public static object Invoke(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, value != null);
            if (m == null)
            {
                return null;
            }
            return Run(target, m, value);
        }

        /// <summary>Sends a lifecycle message; an IEnumerator it returns runs as a coroutine.</summary>
        public static void Send(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, false);
            if (m == null)
            {
                return;
            }
            object result = Run(target, m, null);
            System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
            if (routine != null)
            {
                Coroutines.Start(target, routine);
            }
        }

        private static object Run(MonoBehaviour target, MethodInfo m, object value)
        {
            ParameterInfo[] parameters = m.GetParameters();
            object[] args = parameters.Length == 0 ? null : new object[] { value ?? DefaultOf(parameters[0]) };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }

        private static object DefaultOf(ParameterInfo p)
        {
            if (p.HasDefaultValue)
            {
                return p.DefaultValue;
            }
            return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
        }
    }
}
