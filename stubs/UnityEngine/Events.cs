// Stand-in for UnityEngine.Events: UnityAction and UnityEvent, the listener lists that widgets
// call when they are pressed or changed. Listeners wired in the Inspector (persistent) name a
// method of a scene object; Instantiate copies them onto the copied objects, as Unity does, and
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
        readonly List<KeyValuePair<Object, string>> persistentCalls = new List<KeyValuePair<Object, string>>();

        /// <summary>The Inspector's wiring: a public method of a scene object, given the event's argument if it takes one.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        protected void InvokePersistent(params object[] args)
        {
            foreach (KeyValuePair<Object, string> call in persistentCalls.ToArray())
            {
                if (call.Key == null)
                {
                    continue;
                }
                MethodInfo method = call.Key.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(m => m.Name == call.Value && (m.GetParameters().Length == 0 || m.GetParameters().Length == args.Length));
                try
                {
                    method.Invoke(call.Key, method.GetParameters().Length == 0 ? null : args);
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
            foreach (KeyValuePair<Object, string> call in persistentCalls)
            {
                copy.persistentCalls.Add(new KeyValuePair<Object, string>(map.TryGetValue(call.Key, out Object mapped) ? mapped : call.Key, call.Value));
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
