// Stands in for Android.Content.ISharedPreferences: a named store of settings.
using System.Collections.Generic;

namespace Android.Content
{
    /// <summary>
    /// Lacks Android's GetStringSet and change-listener registration members.
    /// </summary>
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        IDictionary<string, object> All { get; }

        bool Contains(string key);

        string GetString(string key, string defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        float GetFloat(string key, float defValue);

        bool GetBoolean(string key, bool defValue);

        ISharedPreferencesEditor Edit();
    }
}
