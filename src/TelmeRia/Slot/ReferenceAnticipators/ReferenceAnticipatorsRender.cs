using System.Collections.Generic;
using Monosyne.Components;

namespace TelmeRia.Slot.ReferenceAnticipators
{
    /// <summary>
    /// The node that shows the anticipators the activators add: one anticipator object may stand
    /// on several reels at once, each entry drawn at its own position.
    /// </summary>
    public class ReferenceAnticipatorsRender : IReferenceAnticipatorsRender
    {
        public List<ReferenceAnticipator> Anticipators { get; } = new List<ReferenceAnticipator>();

        public GameComponent GameComponent { get; }

        public ReferenceAnticipatorsRender(GameComponent gameComponent)
        {
            GameComponent = gameComponent;
        }
    }
}
