/*
 * Loads a custom game config from a Json.NET JObject.
 */
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.Config
{
    public interface ICustomGameConfig
    {
        void Load(JObject json);
    }
}
