using System.Collections.Generic;

namespace Slots.Android.Utils
{
    /// <summary>
    /// Turns one launch-intent extra into deep-link parameters. True means the extra was handled
    /// and no other filler sees it.
    /// </summary>
    public interface IParamsFiller
    {
        bool Fill(string key, object value, Dictionary<string, string> dict);
    }
}
