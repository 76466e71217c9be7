/*
 * Base for UI controls that show a duration split across three text nodes. Subclasses supply the
 * hour, minute and second nodes, and SetTimer fills all three from one TimeSpan.
 */
using System;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CashbackLulu
{
    public abstract class UiControlWithTimerBase : UiControl
    {
        #region Properties

        protected abstract AbstractTextRendererNode TimerSeconds { get; }
        protected abstract AbstractTextRendererNode TimerMinutes { get; }
        protected abstract AbstractTextRendererNode TimerHours { get; }

        #endregion

        protected UiControlWithTimerBase(AbstractNode rootNode) : base(rootNode)
        {
        }


        #region Timer

        public void ResetTimer()
        {
            SetTimer(TimeSpan.Zero);
        }

        public void SetTimer(TimeSpan span)
        {
            // Hours come from truncated TotalHours rather than Hours, so whole days roll into the
            // hour field: 1 day 2:05:09 shows "26", "05", "09". D2 pads to two digits but never
            // truncates, so 100 hours shows "100".
            TimerHours.TextRenderer.Text = ((int)span.TotalHours).ToString("D2");
            TimerMinutes.TextRenderer.Text = span.Minutes.ToString("D2");
            TimerSeconds.TextRenderer.Text = span.Seconds.ToString("D2");
        }

        #endregion
    }
}
