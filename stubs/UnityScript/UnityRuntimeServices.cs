// Stand-in for the UnityScript runtime (UnityScript.Lang.UnityRuntimeServices), written from how the converted game calls it.
using System;
using System.Collections;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj is IEnumerator e) return e;
            if (obj is IEnumerable en) return en.GetEnumerator();
            throw new ArgumentException("Cannot iterate over " + (obj == null ? "null" : obj.GetType().FullName) + ".");
        }

        // The write-back of `for (x in array)`: the game writes back the element it read, so nothing changes.
        public static void Update(IEnumerator e, object newValue) { }

        public static object GetProperty(object target, string name) => RuntimeServices.GetMember(target, name);

        // Calls method name on target; a coroutine returned by a script is started on it.
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            object result = RuntimeServices.InvokeMethod(target, name, args);
            if (result is IEnumerator e && target is UnityEngine.MonoBehaviour mb && (scriptBaseType == null || scriptBaseType.IsInstanceOfType(target)))
                return mb.StartCoroutine(e);
            return result;
        }
    }
}
