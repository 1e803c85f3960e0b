// Stand-in for the Unity engine (UnityEngine.Events: UnityEvent, UnityAction), written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Inspector (persistent) listeners: copied by Instantiate with the target retargeted.
        internal sealed class PersistentCall
        {
            public Object target; public string methodName; public object argument;
        }
        internal List<PersistentCall> persistent = new List<PersistentCall>();

        /// <summary>
        /// Unity's runtime event class has no such method; there, persistent listeners are added
        /// through the editor's UnityEventTools.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            persistent.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        public abstract void RemoveAllListeners();

        internal abstract UnityEventBase NewEmpty();
        internal UnityEventBase CloneFor(Func<Object, Object> retarget)
        {
            UnityEventBase copy = NewEmpty();
            copy.persistent = persistent.Select(p => new PersistentCall { target = retarget(p.target), methodName = p.methodName, argument = p.argument }).ToList();
            return copy;
        }

        // argCount = 1 when the event carries a value (UnityEvent<T0>).
        protected void InvokePersistent(int argCount, object value)
        {
            foreach (PersistentCall p in persistent.ToArray())
            {
                if (p.target == null) continue;
                MethodInfo m = FindMethod(p.target.GetType(), p.methodName, argCount == 1 ? value?.GetType() : null);
                if (m == null) { Debug.LogWarning($"UnityEvent: no method {p.methodName} on {p.target}"); continue; }
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? Array.Empty<object>()
                    : new[] { argCount == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)) ? value : Convert(p.argument, ps[0].ParameterType) };
                try { m.Invoke(p.target, args); }
                catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
            if (t.IsEnum) return Enum.ToObject(t, v);
            return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        static MethodInfo FindMethod(Type type, string name, Type valueType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo fallback = null;
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.GetParameters().Length > 1) continue;
                    var ps = m.GetParameters();
                    if (valueType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(valueType)) return m;
                    if (fallback == null || (valueType == null && ps.Length == 0)) fallback = m;
                }
            return fallback;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        /// <summary>
        /// Unity also offers RemoveListener for a single call; this stub can only clear all runtime
        /// listeners at once.
        /// </summary>
        public void AddListener(UnityAction call) => calls.Add(call);
        public override void RemoveAllListeners() => calls.Clear();
        internal override UnityEventBase NewEmpty() => (UnityEventBase)Activator.CreateInstance(GetType(), true);
        public void Invoke()
        {
            Engine.EnterDispatch();
            try
            {
                InvokePersistent(0, null);
                foreach (UnityAction c in calls.ToArray()) c();
            }
            finally { Engine.ExitDispatch(); }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public override void RemoveAllListeners() => calls.Clear();
        internal override UnityEventBase NewEmpty() => (UnityEventBase)Activator.CreateInstance(GetType(), true);
        public void Invoke(T0 arg0)
        {
            Engine.EnterDispatch();
            try
            {
                InvokePersistent(1, arg0);
                foreach (UnityAction<T0> c in calls.ToArray()) c(arg0);
            }
            finally { Engine.ExitDispatch(); }
        }
    }
}
