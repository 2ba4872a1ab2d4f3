// Stand-in for the engine's script runtimes (UnityScript.Lang and Boo.Lang.Runtime): the dynamic
// array and the helpers that compiled UnityScript code calls.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public System.Array ToBuiltin(Type type) { return ToArray(type); }
    }

    public static class UnityBuiltins
    {
        public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
        public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }

        public static string op_Addition(object lhs, object rhs) { return lhs + "" + rhs; }
    }
}
