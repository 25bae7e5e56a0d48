// Stand-in for the Unity engine's UnityEngine.Events (UnityEvent, UnityAction), the
// UnityEngine.Serialization attribute and the UnityEngine.Assertions namespace: only what src/ and
// the rest of the stand-in call. Only listeners added at run time are kept; they are not copied
// by Instantiate, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> calls;

        private List<UnityAction> Calls
        {
            get { return calls ?? (calls = new List<UnityAction>()); }
        }

        public void AddListener(UnityAction call)
        {
            Calls.Add(call);
        }

        /// <summary>Calls the listeners there are when it starts, in the order they were added.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in Calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> calls;

        private List<UnityAction<T0>> Calls
        {
            get { return calls ?? (calls = new List<UnityAction<T0>>()); }
        }

        public void AddListener(UnityAction<T0> call)
        {
            Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>Marks a field that was saved under another name; nothing reads it here.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        private readonly string name;

        public FormerlySerializedAsAttribute(string oldName)
        {
            name = oldName;
        }

        public string oldName
        {
            get { return name; }
        }
    }
}

namespace UnityEngine.Assertions
{
    // src/ names this namespace (TutorialPanel) but calls nothing in it; this placeholder only
    // lets `using UnityEngine.Assertions;` compile.
    internal static class AssertionsPlaceholder
    {
    }
}
