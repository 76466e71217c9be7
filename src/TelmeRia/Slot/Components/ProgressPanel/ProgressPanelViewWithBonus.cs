/*
 * Progress panel view with a bonus-finished hook that does nothing here; subclasses override
 * BonusFinished to animate the end of a bonus.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using Slots.Common;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    internal class ProgressPanelViewWithBonus : ProgressPanelView, IProgressPanelViewWithBonus
    {
        protected ProgressPanelViewWithBonus(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        public virtual void BonusFinished(int value, int size, double coins, List<IconIndex> icons) { }
    }
}
