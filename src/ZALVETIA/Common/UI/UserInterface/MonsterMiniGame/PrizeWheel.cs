using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.MonsterMiniGame
{
    /// <summary>
    /// The prize ring of a mini game wheel: its node, and by sector (same order in each list) the wedge, the
    /// prize node and the action that turns the prize on.
    /// </summary>
    public class PrizeWheel
    {
        public ControlNode Node { get; set; }

        public IList<ControlNode> Wedges { get; } = new List<ControlNode>();

        public IList<ControlNode> PrizeNodes { get; } = new List<ControlNode>();

        public IList<Action> PrizeStates { get; } = new List<Action>();
    }
}
