// Stands in for Java.Lang.Math: java.lang.Math.
namespace Java.Lang
{
    public static class Math
    {
        public static long Min(long a, long b) => System.Math.Min(a, b);

        public static int Min(int a, int b) => System.Math.Min(a, b);
    }
}
