using Monosyne.Ext;

namespace TelmeRia
{
    /// <summary>
    /// Both overloads delegate to the Monosyne.Ext ToCommaSeparatedString extension.
    /// </summary>
    public static class StringFormater
    {
        public static string StringSeparatedByCommaFromNumber(this int v)
        {
            return v.ToCommaSeparatedString();
        }

        public static string StringSeparatedByCommaFromNumber(this double v)
        {
            return v.ToCommaSeparatedString();
        }
    }
}
