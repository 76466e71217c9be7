/*
 * Free-spin line action whose build step first sends Slot238ShowStickyIconsEvent through the event
 * aggregator, but only when substitute icon indexes were supplied. It then returns the base action
 * unchanged, so playback itself is the same as the base line action.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.UI.Actions;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238FreeSpinLineAction : FreeSpinLineAction
    {
        /// <summary>
        /// Only the count of this list is read; an empty list means no event is sent.
        /// </summary>
        private readonly IList<IconIndex> _substituteIconIndexes;
        private readonly IEventAggregator _eventAggregator;

        public Slot238FreeSpinLineAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, 
            ISpinConfig config, ISoundPlayerWrapper winSound, IList<IconIndex> substituteIconIndexes, IEventAggregator eventAggregator) 
            : base(engine, winLines, lineModel, lineRenderer, config, winSound)
        {
            _substituteIconIndexes = substituteIconIndexes;
            _eventAggregator = eventAggregator;
        }

        protected override AbstractIntervalAction Build()
        {
            if (_substituteIconIndexes.Count > 0)
            {
                _eventAggregator.SendMessage(new Slot238ShowStickyIconsEvent());
            }

            // The event is sent before the base action is built, and on every call to Build.
            return base.Build();
        }
    }
}
