using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.MonsterMiniGame
{
    /// <summary>
    /// The weapon ring of a mini game wheel: its node and its segments, by sector.
    /// </summary>
    public class WeaponWheel
    {
        public ControlNode Node { get; set; }

        public List<WeaponWheelSegmentNode> SegmentNodes { get; set; } = new List<WeaponWheelSegmentNode>();
    }
}
