// Stand-in for the UnityScript runtime: UnityScript.Lang.Array.
using System.Collections.Generic;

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
}
