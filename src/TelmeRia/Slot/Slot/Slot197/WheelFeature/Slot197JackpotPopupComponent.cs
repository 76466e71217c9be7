/*
 * Jackpot wheel item: triggering it sends CommonJackpotWin through the event aggregator and
 * completes at once. It has no run step of its own.
 */
namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    using System.Threading.Tasks;

    using Slots.Common;
    using Slots.Common.API.Model.Machine;

    using Core.ReelNetAPI;
    using Core.Extensions;
    using Events.BonusEndEvents;

    using RandomFeatureType = Slots.Common.API.Model.Machine.RandomFeatureType;

    internal class Slot197JackpotPopupComponent : Slot197WheelFeatureItemBase
    {
        public Slot197JackpotPopupComponent() : base(RandomFeatureType.JackpotPopup)
        {
        }

        public override Task TriggerAsync()
        {
            MachineEnvironment.EventAggregator.SendMessage<CommonJackpotWin>();

            return Task.FromResult(0);
        }
    }
}
