/*
 * String helpers for the {name} placeholder syntax used in expressions: detecting a placeholder,
 * extracting its name, wrapping a name in braces, and checking whether the whole string is one
 * placeholder.
 */
namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class StringExtensions
    {
        public static bool ContainsCurlyBraces(this string expression)
        {
            return expression.Contains("{") && expression.Contains("}") &&
                   expression.IndexOf('{') < expression.IndexOf('}');
        }

        public static string GetStringBetweenCurlyBraces(this string expression)
        {
            // Only the first '{' and the first '}' are used, so "a{x}b{y}" yields "x".
            int indexOf1 = expression.IndexOf('{');
            int indexOf2 = expression.IndexOf('}');

            if (indexOf1 < 0 || indexOf2 < 0 || indexOf2 < indexOf1)
                return string.Empty;

            return expression.Substring(indexOf1 + 1, indexOf2 - indexOf1 - 1);
        }

        public static string WrappedWithCurlyBraces(this string expression)
        {
            return "{" + expression + "}";
        }

        public static bool JustParameterInCurlyBraces(this string expression)
        {
            // Checks only the first and last characters, so "{a} and {b}" also passes. An empty
            // string throws on indexing.
            return expression[0] == '{' && expression[expression.Length - 1] == '}';
        }
    }
}
