// Stand-in for the network client's data API (outside code, not available here).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// This stub's interface holds only the getters and setters used here; the Sfs2X ISFSObject
    /// also has others, such as GetDouble and GetSFSObject.
    /// </summary>
    public interface ISFSObject
    {
        int GetInt(string key);
        long GetLong(string key);
        string GetUtfString(string key);
        bool GetBool(string key);
        float GetFloat(string key);
        int[] GetIntArray(string key);
        ISFSArray GetSFSArray(string key);
        bool ContainsKey(string key);
        void PutInt(string key, int value);
        void PutLong(string key, long value);
        void PutUtfString(string key, string value);
        void PutBool(string key, bool value);
        void PutFloat(string key, float value);
        void PutIntArray(string key, int[] value);
        void PutSFSArray(string key, ISFSArray value);
    }

    public interface ISFSArray
    {
        int Size();
        ISFSObject GetSFSObject(int index);
        void AddSFSObject(ISFSObject value);
    }

    public class SFSObject : ISFSObject
    {
        private readonly OrderedDictionary<string, object> values = new();

        /// <summary>Raw value, null when missing.</summary>
        internal object this[string key]
        {
            get { return values.TryGetValue(key, out object v) ? v : null; }
            set { values[key] = value; }
        }

        private T Get<T>(string key)
        {
            return this[key] is T t ? t : default;
        }

        public int GetInt(string key) => (int)GetLong(key);
        public long GetLong(string key) => this[key] switch { int i => i, long l => l, _ => 0L };
        public string GetUtfString(string key) => Get<string>(key);
        public bool GetBool(string key) => Get<bool>(key);
        public float GetFloat(string key) => Get<float>(key);
        public int[] GetIntArray(string key) => Get<int[]>(key);
        public ISFSArray GetSFSArray(string key) => Get<ISFSArray>(key);
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public void PutInt(string key, int value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutUtfString(string key, string value) => values[key] = value;
        public void PutBool(string key, bool value) => values[key] = value;
        public void PutFloat(string key, float value) => values[key] = value;
        public void PutIntArray(string key, int[] value) => values[key] = value;
        public void PutSFSArray(string key, ISFSArray value) => values[key] = value;

        public override string ToString()
        {
            return "{" + string.Join(", ", values.Select(p => p.Key + "=" + Show(p.Value))) + "}";
        }

        private static string Show(object v)
        {
            return v switch
            {
                int[] a => "[" + string.Join(",", a) + "]",
                ISFSArray a => "[" + a.Size() + " rows]",
                _ => System.Convert.ToString(v, CultureInfo.InvariantCulture),
            };
        }
    }

    public class SFSArray : ISFSArray
    {
        private readonly List<ISFSObject> items = new();

        public int Size() => items.Count;
        public ISFSObject GetSFSObject(int index) => items[index];
        public void AddSFSObject(ISFSObject value) => items.Add(value);
    }
}
