/*
 * Converts objects to and from strings, generically or by runtime type.
 */
using System;

namespace Telrania.Serialization
{
    public interface IDtoFormatter
    {
        string Serialize(object value);
        T Deserialize<T>(string value);
        object Deserialize(Type type, string value);
    }
}
