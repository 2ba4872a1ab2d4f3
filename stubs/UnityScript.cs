// Stand-in for the engine's script runtime (UnityScript.Lang): the dynamic array and the helpers
// that compiled UnityScript code calls.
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
}

