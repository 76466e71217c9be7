using Monosyne.Scene.V3;
using System;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    /// <summary>
    /// Holder for progressive feature
    /// </summary>
    public struct Slot119FlyTarget
    {
        /// <summary>
        /// Action target
        /// Jackpot prize value or special symbol
        /// </summary>
        public int Progress;
        /// <summary>
        /// Node for coins that will play fly action
        /// </summary>
        public ControlNode CoinsSlot;
        /// <summary>
        /// FlyObject that will fly to <see cref="CoinsSlot"/>
        /// </summary>
        public AbstractNode FlyObjectTarget;
    }
}
