/*
 * Holds one weapon-wheel segment's wedge control and shot-count text, plus actions keyed by
 * guardian type in a public, mutable dictionary.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.GuardianGame;

namespace ZALVETIA.Common.UI.UserInterface.MonsterMiniGame
{
    public class WeaponWheelSegmentNode
    {
        public ControlNode WedgeNode { get; set; }
        public MultilineBitmapTextNode ShotCounTextNode { get; set; }

        public IDictionary<GuardianNameType, Action> ShotTypeStates = new Dictionary<GuardianNameType, Action>();
    }
}
