/*
 * Overrides the inherited free-spin line-action factory so each build also receives the
 * respin-trigger icons found in the current spin response, plus the event aggregator. The injected
 * config supplies which icons count as respin triggers, and the machine environment supplies the
 * reel engine, line model, line renderer and free-spin win sound.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot238.Config;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot213.Components;
using Monosyne.Actions.Interval;
using SpinResponseExtensions = TelmeRia.Slot.SpinResponseExtensions;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238FreeSpinsAnimationComponent : Slot213FreeSpinsAnimationComponent
    {
        /// <summary>
        /// Kept only so each build can look up the respin-trigger landing icons.
        /// </summary>
        private readonly Slot238Config _customConfig;

        public Slot238FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators, Slot238Config customConfig) :
            base(landingAnimators)
        {
            _customConfig = customConfig;
        }

        /// <summary>
        /// Respin landing icons found in the response are passed on so the line action can decide
        /// whether to raise the sticky-icons event.
        /// </summary>
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            // Looked up on every call, so the icons passed on match the response being animated.
            var respinIcons = response.FindIcons(_customConfig.LandingIcons[LandingIconType.ReSpinTrigger]);

            return new Slot238FreeSpinLineAction(
                MachineEnvironment.ReelEngine, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                spinConfig, MachineEnvironment.FreeSpinSoundModel.GetWinSound(), respinIcons, MachineEnvironment.EventAggregator);
        }
    }
}
