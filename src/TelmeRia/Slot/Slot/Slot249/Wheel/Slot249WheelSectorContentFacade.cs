/*
 * Sector content for this wheel that can play a win animation. TriggerWinAsync posts the anim
 * event to the sector node's state machine, or completes at once when there is no node.
 */
using TelmeRia.Shared.Slot.Wheel.Facade;
using TelmeRia.Slot.Wheel.SectorContent;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot249.Wheel
{
    public class Slot249WheelSectorContentFacade : SectorContentFacade, IWheelSectorContentWithAnimation
    {
        public Slot249WheelSectorContentFacade(IWheelSectorContent content, ControlNode sectorObject, AbstractTextRendererNode sectorTextObject, Func<long, string> format, string contentTypeStateTemplate = "sector_{0}") : base(content, sectorObject, sectorTextObject, format, contentTypeStateTemplate)
        {
        }

        public Task TriggerWinAsync()
        {
            if (this.SectorObject is {})
                return this.SectorObject.PostStateMachineEventAsync("anim");

            return Task.CompletedTask;
        }
    }
}
