// Stand-in for Unity's MonoBehaviour (UnityEngine): coroutines, Invoke, and the attributes scripts carry.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Array.Find(Engine.Methods(GetType(), methodName), x => x.GetParameters().Length == 0);
            if (m == null) { Engine.Tell("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r;
            try { r = m.Invoke(this, null); }
            catch (Exception e) { Engine.Fail(e); return null; }
            return r is IEnumerator e2 ? Coroutines.Start(this, e2, methodName) : null;
        }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.root == routine); }
        public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.method == methodName); }

        public void Invoke(string methodName, float time) { Coroutines.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Coroutines.CancelInvoke(this, methodName); }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public int order { get; private set; }
        public DefaultExecutionOrder(int order) { this.order = order; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
