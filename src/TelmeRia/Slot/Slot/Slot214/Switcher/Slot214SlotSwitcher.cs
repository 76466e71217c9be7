/*
 * Builds one activation controller per mode description, in list order, using the mode's SlotMode
 * value as the controller id. Modes without a scene get an engines-only controller. Modes with a
 * scene get a controller that also moves the scene node between the named active and inactive
 * states.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot214.Switcher
{
    public class Slot214SlotSwitcher : SlotSwitcherBase
    {
        private readonly IList<SlotModeInfo> _modeInfos;

        public Slot214SlotSwitcher(IList<SlotModeInfo> modeInfos)
        {
            _modeInfos = modeInfos;
        }

        public override void Initialize()
        {
            foreach (var modeInfo in _modeInfos)
            {
                var id = (int)modeInfo.SlotMode;
                // The as cast yields null for a list that isn't an IReadOnlyList; the List that
                // SlotModeInfo builds is one.
                var engines = modeInfo.ReelEngines as IReadOnlyList<ReelEngine>;

                ISlotActivationController controller;
                if (modeInfo.SlotScene == null)
                {
                    controller = new EnginesOnlyActivationController(id, modeInfo.ReelEngines);
                }
                else
                {
                    controller = new SlotActivationController(
                        id, modeInfo.SlotScene.GetArray(),
                        engines, modeInfo.ActiveState, modeInfo.InactiveState);
                }

                ActivationControllers.Add(controller);
            }
        }
    }
}
