/*
 * Plain data record pairing a reel engine index and a holder position with a list of icons.
 */
using TelmeRia.Core.BaseGame;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot119
{
	internal class IconAnimationInfo
    {
        public int ReelEngineIndex;
        public Monosyne.Vector2D HolderPosition;
        public List<IconIndex> Icons;
    }
}
