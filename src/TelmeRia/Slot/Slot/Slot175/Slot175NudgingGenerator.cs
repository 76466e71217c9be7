using System.Collections.Generic;
using Monosyne.Ext.Utils;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot175
{
    /// <summary>
    /// Nudges a reel by one icon, as Slot205's copy of this generator does: the reel's icons shift a row up or down at
    /// random, with a random new icon coming in on the side they leave, and Slot175NudgingEvent tells the nudging
    /// component which way the reel must move back.
    /// </summary>
    internal class Slot175NudgingGenerator
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly List<int> _directions = new List<int>
        {
            -1,
            1
        };

        /// <summary>
        /// This build's values (no file gives Slot175's): Slot205's copy's icons, none of them Slot175's feature icons.
        /// </summary>
        private readonly List<int> _possibleIcons = new List<int>
        {
            6,
            7,
            8,
            9,
            10,
            11
        };

        public Slot175NudgingGenerator(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public List<int> Generate(List<int> icons, int reel)
        {
            var direction = _directions.RandomElement();
            var nudgingIcons = new List<int>(icons);

            if (direction == -1)
            {
                nudgingIcons.Insert(0, _possibleIcons.RandomElement());
                nudgingIcons.RemoveAt(nudgingIcons.Count - 1);
            }
            else
            {
                nudgingIcons.Add(_possibleIcons.RandomElement());
                nudgingIcons.RemoveAt(0);
            }

            _eventAggregator.SendMessageAsync(new Slot175NudgingEvent(reel, direction));

            return nudgingIcons;
        }
    }
}
