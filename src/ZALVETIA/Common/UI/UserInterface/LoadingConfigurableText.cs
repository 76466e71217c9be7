/*
 * Holds an immutable loading text together with a priority and a display duration.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface
{
    public class LoadingConfigurableText
    {
        public LoadingConfigurableText(int priority, int durationSeconds, string text)
        {
            Priority = priority;
            Text = text;
            // Whole seconds become a TimeSpan; for example, 5 gives 00:00:05.
            LoadingTextTimeSpan = TimeSpan.FromSeconds(durationSeconds);
        }

        public int Priority { get; }
        public string Text { get; }
        public TimeSpan LoadingTextTimeSpan { get; }
    }
}
