using TelmeRia.Shared.Slot;
using Slots.Common;

namespace TelmeRia.Shared.Managers
{
    /// <summary>
    /// A bet whose lines cannot be changed: every line of the machine is always played, and only
    /// the bet level moves.
    /// </summary>
    public class StaticLinesBetManager : GameFeatureManager
    {
        public StaticLinesBetManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession,
            IEventAggregator eventAggregator) : base(slotIdStorage, gameSession, eventAggregator)
        {
        }

        public override int MinLinesCount => MaxLinesCount;
    }
}
