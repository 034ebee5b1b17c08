// Stand-in for the UnityScript and Boo runtimes: UnityScript.Lang.Array, UnityBuiltins.parseInt and
// Boo.Lang.Runtime.RuntimeServices.op_Addition.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    /// <summary>A growable list of objects, as UnityScript's Array.</summary>
    public class Array
    {
        readonly List<object> items;
        public Array(params object[] items) { this.items = new List<object>(items); }
        public void push(object value) => items.Add(value);
        public int length => items.Count;
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public override string ToString() => string.Join(",", items);
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
