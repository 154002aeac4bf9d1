// Stand-in for UnityEngine.Events: UnityAction and UnityEvent, the listener lists that widgets
// call when they are pressed or changed. Listeners wired in the Inspector (persistent) name a
// method of a scene object, with the string the Inspector gives it where it takes one; Instantiate copies them onto the copied objects, as Unity does, and
// RemoveAllListeners leaves them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        readonly List<(Object target, string method, string argument)> persistentCalls = new List<(Object, string, string)>();

        /// <summary>
        /// The Inspector's wiring: a public method of a scene object, given the string argument when
        /// one is set, else the event's argument if it takes one.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName, string argument = null)
        {
            persistentCalls.Add((target, methodName, argument));
        }

        protected void InvokePersistent(params object[] args)
        {
            foreach ((Object target, string name, string argument) in persistentCalls.ToArray())
            {
                if (target == null)
                {
                    continue;
                }
                object[] given = argument == null ? args : new object[] { argument };
                MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(m => m.Name == name && (m.GetParameters().Length == 0 || m.GetParameters().Length == given.Length));
                try
                {
                    method.Invoke(target, method.GetParameters().Length == 0 ? null : given);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)System.Activator.CreateInstance(GetType());
            foreach ((Object target, string name, string argument) in persistentCalls)
            {
                copy.persistentCalls.Add((map.TryGetValue(target, out Object mapped) ? mapped : target, name, argument));
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
        }
    }
}
