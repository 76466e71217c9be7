/*
 * Sector content facade that also plays a win animation chosen by the wheel level. TriggerWinAsync
 * posts the state machine event "anim_{level}" to the sector node.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Wheel.Facade;
using TelmeRia.Slot.Wheel.SectorContent;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    public class Slot221WheelSectorContentFacade : SectorContentFacade, IWheelSectorContentWithAnimation
    {
        private readonly int _level;
        
        public Slot221WheelSectorContentFacade(int level, IWheelSectorContent content, ControlNode sectorObject,
            AbstractTextRendererNode sectorTextObject, Func<long, string> format, string contentTypeStateTemplate = "sector_{0}")
            : base(content, sectorObject, sectorTextObject, format, contentTypeStateTemplate)
        {
            _level = level;
        }

        public Task TriggerWinAsync()
        {
            // At level 2 the event is "anim_2"; a null sector node yields an already completed
            // task.
            return SectorObject?.PostStateMachineEventAsync($"anim_{_level}") ?? Task.CompletedTask;
        }
    }
}
