// Stands in for Android.Content.ContentValues: the column values of a row to insert.
using System.Collections.Generic;

namespace Android.Content
{
    public class ContentValues : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void Put(string key, string value) => _values[key] = value;

        public void Put(string key, int value) => _values[key] = value;

        public int Size() => _values.Count;
    }
}
