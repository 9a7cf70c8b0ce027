// Stand-in for Unity's events (UnityEngine.Events): listeners called in the order added.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();

        // A copy for Instantiate: a listener aimed at a component of the prefab is aimed at its copy.
        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(d => d.Target is Object o && map.TryGetValue(o, out Object c)
                ? Delegate.CreateDelegate(d.GetType(), c, d.Method) : d).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => listeners.ToList().ForEach(d => ((UnityAction)d)());
    }

    public class UnityEvent<T> : UnityEventBase
    {
        public void AddListener(UnityAction<T> call) => listeners.Add(call);
        public void Invoke(T arg) => listeners.ToList().ForEach(d => ((UnityAction<T>)d)(arg));
    }
}
