using System.Diagnostics;

namespace Slots.Common.DeveloperTools.Dev
{
    /// <summary>
    /// One stopwatch for the whole app, timing it from the activity's creation on.
    /// </summary>
    public static class PerformanceMeasure
    {
        private static readonly Stopwatch Stopwatch = new Stopwatch();

        /// <summary>
        /// Starts timing again from zero.
        /// </summary>
        public static void Restart() => Stopwatch.Restart();

        public static void Stop() => Stopwatch.Stop();

        public static void Reset() => Stopwatch.Reset();
    }
}
