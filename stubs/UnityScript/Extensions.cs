// Stand-in for the UnityScript runtime (UnityScript.Lang.Extensions), written from how the converted game calls it.
using System;

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array a) => a.Length;
    }
}
