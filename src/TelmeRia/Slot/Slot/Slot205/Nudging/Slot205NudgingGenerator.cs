/*
 * Builds a nudged icon column for one reel. Wild IDs are first collapsed to the single wild ID. A
 * random direction and a random filler icon from 6 to 11 are then picked, the column is shifted by
 * one place, and a Slot175NudgingEvent announces the reel and direction.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot175;
using Monosyne.Ext.Utils;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot205.Nudging
{
    internal class Slot205NudgingGenerator
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly List<int> _directions = new List<int>
        {
            -1,
            1
        };

        private readonly List<int> _possibleIcons = new List<int>
        {
            6,
            7,
            8,
            9,
            10,
            11
        };

        public Slot205NudgingGenerator(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public List<int> Generate(List<int> icons, int reel)
        {
            // This changes the caller's list in place, before the copy below is taken.
            SeparateHighWildIcon(icons);

            var direction = _directions.RandomElement();
            var iconId = _possibleIcons.RandomElement();

            var nudgingIcons = new List<int>(icons);

            // The length stays the same. With direction -1 and filler 9, [a,b,c,d] becomes
            // [9,a,b,c]; with direction 1 it becomes [b,c,d,9].
            if (direction == -1)
            {
                nudgingIcons.Insert(0, iconId);
                nudgingIcons.RemoveAt(nudgingIcons.Count - 1);
            }
            else
            {
                nudgingIcons.Add(iconId);
                nudgingIcons.RemoveAt(0);
            }

            // The message is sent without awaiting, so the column is returned before any listener
            // has finished.
            _eventAggregator.SendMessageAsync(new Slot175NudgingEvent(reel, direction));

            return nudgingIcons;
        }

        private void SeparateHighWildIcon(List<int> icons)
        {
            for (var i = 0; i < icons.Count; i++)
            {
                if (Slot205Constants.WildIconIds.Contains(icons[i]))
                {
                    icons[i] = Slot205Constants.SingleWildIconId;
                }
            }
        }
    }
}
