namespace Slots.Common.DeviceInfo
{
    /// <summary>
    /// The player's settings kept on the device.
    /// </summary>
    public class UserSettings
    {
        private const string GuidKey = "Guid";

        private readonly IKeyValueStorage _storage;

        public UserSettings(IKeyValueStorage storage)
        {
            _storage = storage;
        }

        /// <summary>
        /// The id this installation made for itself; null until one is set.
        /// </summary>
        public string Guid
        {
            get { return _storage.Get<string>(GuidKey); }
            set { _storage.Put(GuidKey, value); }
        }
    }
}
