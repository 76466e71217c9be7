using System;
using Newtonsoft.Json;

namespace Telrania.Serialization
{
    /// <summary>
    /// JSON formatter: public fields and properties keep their own names on the wire. Any failure,
    /// and an empty text, comes out as DtoFormatterException with the cause inside.
    /// </summary>
    public class JsonDtoFormatter : IDtoFormatter
    {
        public string Serialize(object value)
        {
            try
            {
                return JsonConvert.SerializeObject(value);
            }
            catch (Exception e)
            {
                throw new DtoFormatterException($"Failed to serialize {value?.GetType().Name}.", e);
            }
        }

        public T Deserialize<T>(string value)
        {
            return (T)Deserialize(typeof(T), value);
        }

        public object Deserialize(Type type, string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new DtoFormatterException($"No text to read {type.Name} from.");

            try
            {
                return JsonConvert.DeserializeObject(value, type);
            }
            catch (Exception e)
            {
                throw new DtoFormatterException($"Failed to read {type.Name}.", e);
            }
        }
    }
}
