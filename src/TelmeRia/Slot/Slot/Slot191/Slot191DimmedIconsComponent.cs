/*
 * Dims icons during respins. It reuses the base dimming component but dims only when the response
 * carries a positive respin count. It also starts a dimming run whenever a Start message arrives
 * through the event aggregator, once Subscribe has registered it as a listener.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot190;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot191
{
    internal class Slot191DimmedIconsComponent : Slot190DimmedIconsComponent, IListener<Start>
    {
        public Slot191DimmedIconsComponent(IList<int> iconIds) : base(iconIds)
        {
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        protected override bool IsNeedDim(SpinResponse response)
        {
            // A zero respin count, as on an ordinary spin, leaves icons undimmed.
            return response.ReSpinCount > 0;
        }

        public void Handle(Start message)
        {
            Run(new Awaiter<bool>());
        }
    }
}
