/*
 * Holds one animated item's scene nodes (free spins, wheel, two prize controls with their text
 * lists) together with its current state and prize amount.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot184
{
    internal class AnimItem
    {
        public ControlNode FreeSpins;
        public ControlNode Wheel;

        public ControlNode Prize0;
        public ControlNode Prize1;

        public List<BitmapTextNode> PrizeText0;
        public List<BitmapTextNode> PrizeText1;

        public ItemStates CurrentState;
        public long Prize;
    }
}
