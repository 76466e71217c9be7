using Monosyne.Ext;

namespace TelmeRia
{
    /// <summary>
    /// Both overloads delegate to the Monosyne.Ext ToCommaSeparatedString extension.
    /// </summary>
    public class StringFormater
    {
        public static string StringSeparatedByCommaFromNumber(int v)
        {
            return v.ToCommaSeparatedString();
        }

        public static string StringSeparatedByCommaFromNumber(double v)
        {
            return v.ToCommaSeparatedString();
        }
    }
}
