namespace Slots.Common.DeviceInfo
{
    /// <summary>
    /// Values kept on the device between runs, by key.
    /// </summary>
    public interface IKeyValueStorage
    {
        /// <summary>
        /// The stored value, or defaultValue when the key holds nothing.
        /// </summary>
        T Get<T>(string key, T defaultValue = default(T));

        void Put<T>(string key, T value);

        bool Contains(string key);

        void Remove(string key);

        void Clear();
    }
}
